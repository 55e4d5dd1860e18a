/*
 * Holds the display constants and ViewControl, which owns the browser's layout and navigation for
 * Form1. The constant classes supply the combo-box captions and the local page addresses, and the
 * SetURL pages load from the program folder once the browser core is ready. ViewControl remembers
 * the normal position and size so it can switch between a full-window view and the original
 * layout. It also reports size changes, so Form1 knows when to reload the player.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;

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
    internal class ViewControl
    {
        #region フィールド
        private Form1 myForm;
        private WebView2 myWebView;
        private Point pointNormal;
        private Size sizeNormal;
        private Size sizeLastChecked;
        #endregion
        #region Constructor(s)
        public ViewControl(Form1 form, WebView2 webView)
        {
            myForm = form;
            myWebView = webView;
            // Captured before any maximize, so changeViewScreenNormal can restore the designer
            // layout. sizeLastChecked starts equal to the current size, so a check with no change
            // returns false.
            pointNormal = webView.Location;
            sizeNormal = webView.Size;
            sizeLastChecked = webView.Size;
            // Because this is async void, the constructor returns before the browser core is ready
            // and before the host mapping exists.
            initializeWebView();
        }
        #endregion
        #region public メソッド
        public void setStartURL(string url)
        {
            myWebView.Source = new Uri(url);
        }
        public void setStopURL()
        {
            myWebView.Source = new Uri(SetURL.STOP);
        }
        public async void executeInitialScripts(WebView2 webView)
        {
            // Must finish before the second script runs, because both start scripts read the
            // stream URL from the m3u8URLSave element.
            await webView.ExecuteScriptAsync("document.getElementById('m3u8URLSave').value = '" + myForm.getTargetURL() + "';");
            await webView.ExecuteScriptAsync(myForm.getScriptString());
        }
        public void changeViewScreenMaximize()
        {
            myWebView.Location = new Point(0, 0);
            myWebView.Size = myForm.ClientSize;
        }
        public void changeViewScreenNormal()
        {
            myForm.WindowState = FormWindowState.Normal;
            myWebView.Location = pointNormal;
            myWebView.Size = sizeNormal;
        }
        public bool isDisplayChangeDetected()
        {
            // Returns true only on the first call after a size change. For example, going from
            // 640x368 to the full client area returns true once, then false until the size changes
            // again.
            bool bChanged = myWebView.Size != sizeLastChecked;
            sizeLastChecked = myWebView.Size;
            return bChanged;
        }
        #endregion
        #region プライベートメソッド
        private async void initializeWebView()
        {
            await myWebView.EnsureCoreWebView2Async();
            // プレーヤーのページはプログラムのフォルダから https://localhost/ で配信する
            string strFolder = Path.GetDirectoryName(typeof(ViewControl).Assembly.Location);
            myWebView.CoreWebView2.SetVirtualHostNameToFolderMapping("localhost", strFolder, CoreWebView2HostResourceAccessKind.Allow);
        }
        #endregion
    }
}
