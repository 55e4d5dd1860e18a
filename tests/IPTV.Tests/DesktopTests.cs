using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Xunit;

namespace IPTV.Tests
{
    // The desktop program's jobs, through Form1 as Program starts it, against the stub list page.
    public class DesktopTests : IDisposable
    {
        /// <summary>
        /// A new form is built for each test, because xUnit creates a new instance of this class
        /// per test.
        /// </summary>
        private readonly Form1 form;
        private readonly WebView2 webView;
        private readonly List<string> failedPages = new List<string>();

        public DesktopTests()
        {
            // Every test needs the stub server's prefix.
            Assert.NotNull(StubServerFixture.Prefix);
            form = new Form1();
            // Controls are found by their designer names; a missing name gives null, and the
            // subscription below then throws.
            webView = (WebView2)form.Controls["webView21"];
            // Subscribed before any press, so that every player page and stop page is checked.
            webView.NavigationCompleted += (sender, e) =>
            {
                if (!e.IsSuccess) failedPages.Add(webView.Source.AbsoluteUri);
            };
        }

        public void Dispose()
        {
            // Pressing while playing stops playback, as PlayToggleStartsAndStopsThePlayer shows,
            // so each form is stopped before it closes.
            if (form.isNowPlaying()) Press();
            form.Close();
            // Checked after Close, so a failed stop page is counted too.
            Assert.Empty(failedPages);
        }

        /// <summary>
        /// Looked up again at each use, by designer name, like the two lists below.
        /// </summary>
        private Button Button => (Button)form.Controls["button_PlayToggle"];
        private ComboBox Channels => (ComboBox)form.Controls["comboBox_Select"];
        private ComboBox Scripts => (ComboBox)form.Controls["comboBox_JSType"];

        [Fact]
        public void StartShowsTheChannelsWithTheirURLsFromTheListPage()
        {
            // The lists are checked only after Show, which raises the form's Load event.
            form.Show();
            Assert.Equal(new[] { "日本テレビ", "テレビ朝日", "TBSテレビ", "テレビ東京", "フジテレビ" }, Channels.Items.Cast<string>());
            Assert.Equal(new[] { "HLS.JS", "VIDEO.JS" }, Scripts.Items.Cast<string>());
            Assert.False(form.Controls["comboBox_Stream"].Visible);
            var urls = new List<string>();
            // Selecting each index in turn and reading getTargetURL pairs each channel with its
            // stream, in list order.
            for (int i = 0; i < Channels.Items.Count; i++)
            {
                Channels.SelectedIndex = i;
                urls.Add(form.getTargetURL());
            }
            // Each expected URL is built from a station key; for example, index 2 gives the tbs
            // URL.
            Assert.Equal(new[] { "ntv", "tv-asahi", "tbs", "tv-tokyo", "fuji" }.Select(n => "https://jp-relay.example/" + n + "/index.m3u8"), urls);
        }

        [Fact]
        public void AListPageWithoutTheStationsOrNoPageLeavesTheDefaultStreams()
        {
            // The finally block puts back jp.m3u even when an assertion fails, so that forms built
            // later read the usual list.
            try
            {
                // One page exists but lacks the stations; the other is not found, so the stub
                // answers with a 404.
                foreach (string page in new[] { "nhk.m3u", "missing.m3u" })
                {
                    Environment.SetEnvironmentVariable("IPTV_LIST_URL", StubServerFixture.Prefix + page);
                    using (var other = new Form1())
                    {
                        // Both cases must fall back to the default stream of the first channel.
                        Assert.Equal("https://iptv-mirror.example/Nippon_TV/index.m3u8", other.getTargetURL());
                    }
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("IPTV_LIST_URL", StubServerFixture.Prefix + "jp.m3u");
            }
        }

        [Fact]
        public void PlayToggleStartsAndStopsThePlayer()
        {
            // Index 2 is the third channel, whose URL the first script must carry.
            Channels.SelectedIndex = 2;
            Press();
            // Starting playback loads the local player page and runs two scripts: one holding the
            // URL, then one starting hls.js on the video element.
            Assert.Equal("https://localhost/index.html", webView.Source.AbsoluteUri);
            Assert.Equal(2, webView.ExecutedScripts.Count);
            Assert.Contains("'https://jp-relay.example/tbs/index.m3u8'", webView.ExecutedScripts[0]);
            Assert.Contains("startHls('m3u8URLSave', 'oVideo')", webView.ExecutedScripts[1]);
            // The caption now reads the PlayOffTitle text.
            Assert.Equal("再生OFF", Button.Text);

            // Stopping loads the stop page and runs no further script, so the count stays at 2.
            Press();
            Assert.Equal("https://localhost/stop.html", webView.Source.AbsoluteUri);
            Assert.Equal(2, webView.ExecutedScripts.Count);
            Assert.Equal("再生ON", Button.Text);
        }

        [Fact]
        public void AnotherChannelWhilePlayingReloadsThePlayer()
        {
            Press();
            // Cleared so that index 0 holds the first script of the reload alone.
            webView.ExecutedScripts.Clear();
            // Changing the channel while playing must load the player page again with the new URL,
            // without any press.
            Channels.SelectedIndex = 4;
            Assert.Equal("https://localhost/index.html", webView.Source.AbsoluteUri);
            Assert.Contains("'https://jp-relay.example/fuji/index.m3u8'", webView.ExecutedScripts[0]);
        }

        [Fact]
        public void VideoJSSwitchesThePlayerPage()
        {
            Press();
            webView.ExecutedScripts.Clear();
            // Index 1 is VIDEO.JS; its page's second script starts video.js on the same element.
            Scripts.SelectedIndex = 1;
            Assert.Equal("https://localhost/videojs.html", webView.Source.AbsoluteUri);
            Assert.Contains("videojs('oVideo')", webView.ExecutedScripts[1]);
        }

        [Fact]
        public void MaximizeFillsTheWindowAndEscapeBringsTheViewBack()
        {
            // Mono reads a shown window's state from the window manager and misses its maximize, so this form
            // stays unshown, where Mono keeps the state that is set, and is resized here as a window manager would.
            Point location = webView.Location;
            // Saved before maximizing, to compare with the bounds after Escape.
            Size size = webView.Size;
            Press();
            webView.ExecutedScripts.Clear();

            form.WindowState = FormWindowState.Maximized;
            // Resizes the form as a window manager would for a maximized window.
            form.Size = Screen.PrimaryScreen.WorkingArea.Size;
            // The view must cover the whole client area.
            Assert.Equal(new Rectangle(Point.Empty, form.ClientSize), webView.Bounds);
            Assert.Equal(2, webView.ExecutedScripts.Count);

            // Escape reaches the form through its protected OnKeyDown, with no real key press.
            Raise(form, "OnKeyDown", new KeyEventArgs(Keys.Escape));
            Assert.Equal(FormWindowState.Normal, form.WindowState);
            Assert.Equal(new Rectangle(location, size), webView.Bounds);
            // Escape runs two more scripts, on top of the two run by the resize.
            Assert.Equal(4, webView.ExecutedScripts.Count);
            Press();
        }

        /// <summary>
        /// Calls the protected OnClick directly, so the click works on a form that was never shown.
        /// </summary>
        private void Press()
        {
            Raise(Button, "OnClick", EventArgs.Empty);
        }

        private static void Raise(Control control, string method, EventArgs e)
        {
            // Invoking the MethodInfo of a virtual method on Control dispatches to the override in
            // Form or Button, so that override's code runs too.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }
    }
}
