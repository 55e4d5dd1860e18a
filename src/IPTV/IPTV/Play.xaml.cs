/*
 * Plays a video through the bound VLCPlayer and shows interstitial ads every ten minutes from a
 * background thread. Disappearing cancels the shared ad token and disposes the player. Appearing
 * starts the ad loop again only if that token was cancelled, then starts playback. The navigation
 * bar is shown only in portrait.
 */
using IPTV.Models;
using MarcTron.Plugin;
using System;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace IPTV
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Play : ContentPage
    {
        Models.Video _objVideo;
        Thread thrSendAds;
        /// <summary>
        /// Cancelled when the page disappears and replaced in OnAppearing, so a stopped ad loop can
        /// start again.
        /// </summary>
        CancellationTokenSource ctsAds = new CancellationTokenSource();
        double width = 0;
        double height = 0;
        public Play(Models.Video objVideo)
        {
            try
            {
                InitializeComponent();
                page.Title = objVideo.Title;
                _objVideo = objVideo;

                thrSendAds = new Thread(new ThreadStart(showAds));
                thrSendAds.Start();
            }
            catch (Exception)
            {
            }
        }

        private void showAds()
        {
            // 600000 ms is ten minutes, and the first ad comes only after one full interval.
            var intAdsInterval = 600000;
            var ctAds = ctsAds.Token;
            // Waiting on the token's handle instead of sleeping lets a cancel end the wait at
            // once.
            ctAds.WaitHandle.WaitOne(intAdsInterval);
            while (!ctAds.IsCancellationRequested)
            {
                try
                {
                    // The ad calls are posted to the main thread because this loop runs on a
                    // background thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        CrossMTAdmob.Current.LoadInterstitial("ca-app-pub-0000000000000000/0000000000");
                        CrossMTAdmob.Current.ShowInterstitial();
                    });
                }
                catch
                {
                    break;
                }
                ctAds.WaitHandle.WaitOne(intAdsInterval);
            }
        }

        private void OnAppearing(object sender, EventArgs e)
        {
            try
            {
                base.OnAppearing();
                // The first appearance uses the thread started in the constructor, so a new loop
                // starts only after a disappear has cancelled the old one.
                if (ctsAds.IsCancellationRequested)
                {
                    ctsAds = new CancellationTokenSource();
                    thrSendAds = new Thread(new ThreadStart(showAds));
                    thrSendAds.Start();
                }
                ((VLCPlayer)BindingContext).OnAppearing(_objVideo.URL);
                ((VLCPlayer)BindingContext).EncounteredError += Play_EncounteredError;
            }
            catch (Exception)
            {
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            try
            {
                base.OnSizeAllocated(width, height);

                // For example, 400x800 shows the bar and 800x400 hides it.
                if (this.width != width || this.height != height)
                {
                    this.width = width;
                    this.height = height;

                    NavigationPage.SetHasNavigationBar(this, height > width);
                }
            }
            catch (Exception)
            {
            }
        }

        private void Play_EncounteredError(object sender, EventArgs e)
        {
            try
            {
                // Visibility is set on the main thread, whichever thread raises the event.
                Device.BeginInvokeOnMainThread(() =>
                {
                    VideoPlayer.IsVisible = false;
                    lblError.IsVisible = true;
                });
            }
            catch (Exception)
            {
            }
        }

        private void page_Disappearing(object sender, EventArgs e)
        {
            try
            {
                base.OnDisappearing();
                ctsAds.Cancel();
                ((VLCPlayer)BindingContext).Dispose();
            }
            catch (Exception)
            {
            }
        }
    }
}
