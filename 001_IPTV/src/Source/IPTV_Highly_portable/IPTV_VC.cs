using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;

namespace IPTV
{
    internal class Channel
    {
        public const string NTV = "日本テレビ";
        public const string TVAsahi = "テレビ朝日";
        public const string TBS = "TBSテレビ";
        public const string TVTokyo = "テレビ東京";
        public const string FujiTV = "フジテレビ";
    }
    internal class JSType
    {
        public const string HLS = "HLS.JS";
        public const string VIDEOJS = "VIDEO.JS";
    }
    internal class Stream
    {
        public const string STREAM0 = "AUTO";
        public const string STREAM1 = "1";
        public const string STREAM2 = "2";
        public const string STREAM3 = "3";
    }
    internal class SetURL
    {
        public const string HLS = "https://localhost/index.html";
        public const string VIDEOJS = "https://localhost/videojs.html";
        public const string STOP = "https://localhost/stop.html";
    }
}
