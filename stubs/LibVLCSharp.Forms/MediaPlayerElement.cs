// Stand-in for LibVLCSharp.Forms (not served here): the element that Play.xaml binds to the LibVLC and MediaPlayer
// of VLCPlayer. It draws nothing; the real LibVLCSharp plays what the MediaPlayer is given.
using LibVLCSharp.Shared;
using Xamarin.Forms;

namespace LibVLCSharp.Forms.Shared
{
    public class MediaPlayerElement : View
    {
        public LibVLC LibVLC { get; set; }
        public MediaPlayer MediaPlayer { get; set; }
    }
}
