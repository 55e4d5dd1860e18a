// Stand-in for the Microsoft.Web.WebView2 package (a browser renderer that can't run under Mono):
// only the members that the IPTV desktop program calls. It draws nothing; a navigation sets Source and
// raises NavigationCompleted, failed where a mapped https://<host>/ page is missing from its folder;
// a script run is kept in ExecutedScripts.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.Core
{
    public enum CoreWebView2HostResourceAccessKind { Deny, Allow, DenyCors }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        public bool IsSuccess { get; internal set; }
    }

    public class CoreWebView2
    {
        internal readonly Dictionary<string, string> folders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string Source { get; internal set; } = "about:blank";

        public void SetVirtualHostNameToFolderMapping(string hostName, string folderPath, CoreWebView2HostResourceAccessKind accessKind)
        {
            folders[hostName] = folderPath;
        }
    }
}

namespace Microsoft.Web.WebView2.WinForms
{
    public class CoreWebView2CreationProperties { }

    public class WebView2 : Control, ISupportInitialize
    {
        private Uri source;

        public bool AllowExternalDrop { get; set; }
        public CoreWebView2CreationProperties CreationProperties { get; set; }
        public Color DefaultBackgroundColor { get; set; }
        public double ZoomFactor { get; set; }
        public CoreWebView2 CoreWebView2 { get; private set; }
        public List<string> ExecutedScripts { get; } = new List<string>();

        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        public Uri Source
        {
            get { return source; }
            set
            {
                EnsureCoreWebView2Async();
                source = value;
                CoreWebView2.Source = value.AbsoluteUri;
                string folder;
                bool success = !CoreWebView2.folders.TryGetValue(value.Host, out folder)
                    || File.Exists(Path.Combine(folder, Uri.UnescapeDataString(value.AbsolutePath).TrimStart('/')));
                // The stub raises the event at once inside the setter, unlike WebView2, which
                // raises NavigationCompleted later, after the page has loaded.
                NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs { IsSuccess = success });
            }
        }

        /// <summary>
        /// The stub completes at once, while WebView2 starts its browser process asynchronously.
        /// </summary>
        public Task EnsureCoreWebView2Async()
        {
            if (CoreWebView2 == null)
            {
                CoreWebView2 = new CoreWebView2();
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// The stub runs nothing and always returns "null", unlike WebView2, which runs the script
        /// in the page and returns its result as JSON.
        /// </summary>
        public Task<string> ExecuteScriptAsync(string javaScript)
        {
            ExecutedScripts.Add(javaScript);
            return Task.FromResult("null");
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
