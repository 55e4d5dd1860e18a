/*
 * Wraps one LibVLC instance and its MediaPlayer. The constructor loads the native libraries and
 * re-raises player errors with this wrapper as sender. OnAppearing plays a URL, and Dispose stops
 * playback, then releases the player before the LibVLC it was built from.
 */
using System;
using LibVLCSharp.Shared;

namespace IPTV
{
    public class VLCPlayer : IDisposable
    {
        public LibVLC LibVLC { get; }
        public MediaPlayer MediaPlayer { get; }
        public event EventHandler EncounteredError;

        public VLCPlayer()
        {
            Core.Initialize();
            LibVLC = new LibVLC();
            MediaPlayer = new MediaPlayer(LibVLC);
            MediaPlayer.EncounteredError += (sender, e) => EncounteredError?.Invoke(this, e);
        }

        public void OnAppearing(string url)
        {
            // A URL that is not absolute makes new Uri throw before anything plays.
            using (var media = new Media(LibVLC, new Uri(url)))
            {
                MediaPlayer.Play(media);
            }
        }

        public void Dispose()
        {
            MediaPlayer.Stop();
            MediaPlayer.Dispose();
            LibVLC.Dispose();
        }
    }
}
