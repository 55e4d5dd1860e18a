/*
 * Shows a Xamarin.Forms VideoPlayer element on Android as a VideoView with a centered spinner,
 * both inside a RelativeLayout. Events raised by the element call the renderer's methods. AutoPlay
 * passes the URL as the sender, and Init gives it to the VideoView. The VideoView's Prepared event
 * then starts playback from a saved position, and AtualizarPosicao copies position, duration and
 * progress back to the element. Two listener objects hold the spinner or the renderer:
 * OnInfoListener shows or hides the spinner while buffering, and OnErrorListener marks the element
 * as not playing.
 */
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using IPTV.Componente;
using System;
using System.IO;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.Resource;

[assembly: ExportRenderer(typeof(VideoPlayer), typeof(IPTV.Droid.Rendereres.VideoPlayerRenderer))]
namespace IPTV.Droid.Rendereres {


    public class VideoPlayerRenderer : ViewRenderer<VideoPlayer, Android.Widget.RelativeLayout> 
    {
        VideoView _video;
        /// <summary>
        /// Public so that OnInfoListener and OnErrorListener can set IsPlaying on the element
        /// through the renderer.
        /// </summary>
        public VideoPlayer _videoPlay;
        Android.Widget.ProgressBar _progressBar;
        /// <summary>
        /// Set by Init once a URI is given to the VideoView. Play, Pause and Stop return early
        /// while it is false, and a null AutoPlay sender clears it.
        /// </summary>
        bool _prepared;
        bool _videoCompletion = false;//impede o evento OnIsPlayingChanged começar com valor negativo
        Context _context;
        Aplicativo.Droid.Renderers.Dialog _dialog;
        string _url;
        /// <summary>
        /// Resume point in milliseconds, the unit of VideoView.CurrentPosition. It starts from the
        /// element's Posicao and is refreshed by AtualizarPosicao.
        /// </summary>
        int _position;

        public VideoPlayerRenderer(Context context) : base(context)
        {
            _context = context;            
            _dialog = new Aplicativo.Droid.Renderers.Dialog();
        }


        protected override void OnElementChanged(ElementChangedEventArgs<VideoPlayer> args)
        {               
            
            base.OnElementChanged(args);

            if (args.NewElement != null)
            {
                // The native views are built only the first time, so a later element reuses the
                // same VideoView, spinner and listeners.
                if (Control == null)
                {
                    _video = new VideoView(Context);
                    _video.SetFitsSystemWindows(true);//ajusta o tamanho do video


                    _progressBar = new Android.Widget.ProgressBar(base.Context);
                    _progressBar.IndeterminateDrawable.SetColorFilter(Android.Graphics.Color.ParseColor("#e68a00"), PorterDuff.Mode.Multiply);
                    // The listener gets the renderer so it can reach _videoPlay when it handles
                    // the network bandwidth code.
                    var onInfo = new OnInfoListener(_progressBar, this);
                    _video.SetOnInfoListener(onInfo);

                    var onError = new OnErrorListener(this);
                    _video.SetOnErrorListener(onError);
                    _video.Error += _video_Error;
                    _video.Prepared += _video_Prepared;
                    _video.Completion += _video_Completion;

                    Android.Widget.RelativeLayout relativeLayout = new Android.Widget.RelativeLayout(Context);
                    relativeLayout.AddView(_video);
                    relativeLayout.AddView(_progressBar);

                    Android.Widget.RelativeLayout.LayoutParams videoLayoutParams = new Android.Widget.RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                    videoLayoutParams.AddRule(LayoutRules.CenterInParent);
                    _video.LayoutParameters = videoLayoutParams;

                    // Size is given in raw pixels, because LayoutParams takes pixels and not dp.
                    Android.Widget.RelativeLayout.LayoutParams progressBarLayoutParams = new Android.Widget.RelativeLayout.LayoutParams(100, 100);
                    progressBarLayoutParams.AddRule(LayoutRules.CenterInParent);
                    _progressBar.LayoutParameters = progressBarLayoutParams;

                    SetNativeControl(relativeLayout);
                  
                }
                // Each element event is mapped to a renderer method, so the shared code drives
                // playback without touching Android types.
                args.NewElement.AutoPlay += OnPlayRequested;
                args.NewElement.Play += (s, r) => Play();
                args.NewElement.Pause += (s, r) => Pause();
                args.NewElement.Stop += (s, r) => Stop();
                args.NewElement.AtualizarPosicao += (s, r) => AtualizarPosicao();
                args.NewElement.Init += (s, r) => Init();
                args.NewElement.GetIsPlayng += (s, r) => GetIsPlayng();

                // Read before any playback, so the first StartVideo can seek to where the element
                // left off.
                _position = args.NewElement.Posicao;
                _videoPlay = args.NewElement;
            }
            if (args.OldElement != null)
            {
                args.OldElement.AutoPlay -= OnPlayRequested;
                args.OldElement.Play -= (s, r) => Play();
                args.OldElement.Pause -= (s, r) => Pause();
                args.OldElement.Stop -= (s, r) => Stop();

                args.OldElement.AtualizarPosicao -= (s, r) => AtualizarPosicao();
                args.OldElement.Init -= (s, r) => Init();
                args.OldElement.GetIsPlayng -= (s, r) => GetIsPlayng();
            }
        }

       

        private void AtualizarPosicao()
        {
            // The guard keeps the saved position when CurrentPosition reports 0, such as before
            // playback has begun.
            if (_video.CurrentPosition > 0)
            {
                _position = _video.CurrentPosition;
                _videoPlay.Posicao = _video.CurrentPosition;
                _videoPlay.Duracao = _video.Duration;
                // For example, Posicao 30000 and Duracao 120000 give 0.25. A duration of zero or
                // less gives a fixed 0.99.
                _videoPlay.Progresso = _videoPlay.Duracao <= 0 ? 0.99 : _videoPlay.Posicao / (double)_videoPlay.Duracao;
               
            }
        }

        /// <summary>
        /// Retorna se o video esta em reprodução
        /// Se o método Completion e Preparado foram executados
        /// </summary>
        public void GetIsPlayng()
        {
            // IsPlaying is copied only after StartVideo has run at least once.
            if (_videoCompletion)
            {
                _videoPlay.IsPlaying = _video.IsPlaying;
            }
        }

        private void _video_Completion(object sender, EventArgs e)
        {                    
            // Rewinds to the start after the end of the media but does not call Start again.
            _video.SeekTo(0);
        }

        private void _video_Prepared(object sender, EventArgs e)
        {           
            // Prepared fires after SetVideoURI. A null AutoPlay sender that cleared _prepared in
            // the meantime stops the automatic start.
            if (_prepared)
            {
                StartVideo();     
                _dialog.ManterTelaAtiva(true);
            }
        }

        private void StartVideo()
        {
            // Seeks only when both the saved position and the duration are positive. With
            // _position 45000 and Duration 120000 it seeks to 45000, while a Duration of -1 skips
            // the seek.
            if (_position > 0 && _video.Duration > 0)
            {
                _video.SeekTo(_position);
                System.Diagnostics.Debug.WriteLine("Posição atualizada");                
            }
            _video.Start();
            
            // Marks that playback has begun, which lets GetIsPlayng copy the state.
            _videoCompletion = true;
        }

        private void _video_Error(object sender, Android.Media.MediaPlayer.ErrorEventArgs e)
        {            
            _dialog.ManterTelaAtiva(false);
            //Tratamento de erro de video no android
            
            Android.Widget.Toast.MakeText(Context, e.What.ToString(), ToastLength.Short).Show();
            _videoPlay.IsPlaying = _video.IsPlaying;
        }

        private Android.Net.Uri GetUri(string mediaName)
        {
            return Android.Net.Uri.Parse(mediaName);
        }

        //Play by Video url
        private void OnPlayRequested(object sender, EventArgs args)
        {                 
            if (sender != null)
            {
                // The sender object carries the URL, and its ToString value is used as that URL.
                _url = sender.ToString();
                Init();
            }
            else
            {
                _prepared = false;
            }
        }

        public void Init()
        {

            // A blank URL returns without loading anything, and _prepared keeps its earlier value.
            if (string.IsNullOrWhiteSpace(_url))
            {                
                return;
            }

            // Loading is asynchronous: _video_Prepared later calls StartVideo.
            _video.SetVideoURI(GetUri(_url));      
            _prepared = true;
        }

        public void Play()
        {            
            if (!_prepared)
            {
                return;
            }
            _video.RequestFocus();
            // StartVideo seeks to _position again, so playback resumes at the last point stored by
            // AtualizarPosicao or taken from the element.
            StartVideo();                    
        }

        public void Pause()
        {
            if (!_prepared)
            {
                return;
            }
           
           // Some sources report that they cannot pause, and then the call does nothing.
           if (_video.CanPause())
           {
              _video.Pause();
           }      
        }

        public void Stop()
        {
            if (!_prepared)
            {
                return;
            }
            _video.StopPlayback();
        }

    }



    public class OnInfoListener : Java.Lang.Object, MediaPlayer.IOnInfoListener
    {
        /// <summary>
        /// The code is cast to MediaInfo so that it can be used as a switch case label.
        /// </summary>
        const MediaInfo MediaInfoNetworkBandwidth = (MediaInfo)703;

        Android.Widget.ProgressBar _progressBar;
        VideoPlayerRenderer _videoPlayerRenderer;
       
        public OnInfoListener(Android.Widget.ProgressBar progressBar, VideoPlayerRenderer videoPlayerRenderer)
        {
            _videoPlayerRenderer = videoPlayerRenderer;
            _progressBar = progressBar;
        }
        
        public bool OnInfo(MediaPlayer mp, [GeneratedEnum] MediaInfo what, int extra)
        {
            // Returns true for the buffering and render-start codes it handles, and false for
            // every other code.
            switch (what)
            {
                case MediaInfo.BufferingStart:
                    _progressBar.Visibility = ViewStates.Visible;
                    return true;
                case MediaInfo.BufferingEnd:
                    _progressBar.Visibility = ViewStates.Gone;
                    return true;
                case MediaInfo.VideoRenderingStart:
                    _progressBar.Visibility = ViewStates.Gone; 
                    return true;
                // Marks the element as not playing but returns false, which reports the info as
                // not handled.
                case MediaInfoNetworkBandwidth:  
                    _videoPlayerRenderer._videoPlay.IsPlaying = false;                    
                    return false;
                default:
                    return false;
            }
        }
    }


    public class OnErrorListener : Java.Lang.Object, MediaPlayer.IOnErrorListener
    {
        VideoPlayerRenderer _videoPlayerRenderer;  
        
        public OnErrorListener(VideoPlayerRenderer videoPlayerRenderer)
        {            
            _videoPlayerRenderer = videoPlayerRenderer;
        }

        /// <summary>
        /// Logs the error kind, marks the element as not playing, and returns true to report the
        /// error as handled.
        /// </summary>
        public bool OnError(MediaPlayer mp, [GeneratedEnum] MediaError what, int extra)
        {
            Console.WriteLine(what.ToString());
            _videoPlayerRenderer._videoPlay.IsPlaying = false;
            return true;
        }
    }
}
