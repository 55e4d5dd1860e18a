/*
 * Each test runs a new App on the console platform in a background thread, types row numbers into
 * its keyboard queue, and polls the rendered screen and the current page until the expected state
 * appears. The last test calls Service directly against catalog addresses that fail.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using IPTV.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform;
using Xunit;

namespace IPTV.Tests
{
    // The mobile app's jobs, through App and its pages on the console platform, as the head runs them, against the stub catalog.
    public class MobileTests : IDisposable
    {
        private readonly App app = new App();
        private readonly BlockingCollection<string> typed = new BlockingCollection<string>();
        private readonly StringWriter screen = new StringWriter();
        private readonly TextWriter output;
        private readonly ConsolePlatform platform;

        public MobileTests()
        {
            Assert.NotNull(StubServerFixture.Prefix);
            // Shown locks on this wrapper too, so it never reads a page while the platform thread
            // is halfway through writing it.
            output = TextWriter.Synchronized(screen);
            platform = new ConsolePlatform(app, output);
            // A background thread so a platform still waiting for input cannot keep the test
            // process alive.
            new Thread(() => platform.Run(new Keyboard(typed))) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            // ReadLine then returns null, ending the input the platform thread reads.
            typed.Add(null);
        }

        private Page Current => ((NavigationPage)app.MainPage).CurrentPage;

        private string Shown
        {
            get
            {
                lock (output)
                {
                    // Pages are separated by blank lines, so the last non-empty piece is the page
                    // now on screen.
                    string[] pages = screen.ToString().Replace("\r", "").Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries);
                    return pages.Length == 0 ? "" : pages.Last();
                }
            }
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Polls up to 200 times at 50 ms, about ten seconds, then asserts once more so a
            // timeout fails the test.
            for (int i = 0; i < 200 && !condition(); i++)
            {
                Thread.Sleep(50);
            }
            Assert.True(condition());
        }

        private void WaitForPage(string page)
        {
            WaitFor(() => Shown == page);
        }

        private void Tap(params string[] rows)
        {
            foreach (string row in rows)
            {
                // Rows render as two spaces, the number, a dot and a space, so waiting for that
                // text makes sure the row exists before it is typed.
                WaitFor(() => Shown.Contains("  " + row + ". "));
                Page tapped = Current;
                typed.Add(row);
                // Waiting for the page to change keeps the next row from being typed into the page
                // that was just tapped.
                WaitFor(() => Current != tapped);
            }
        }

        [Fact]
        public void GroupListFillsWhenListGroupAppears()
        {
            WaitForPage("== Mobile TV ==\n  1. News\n  2. Music");
        }

        [Fact]
        public void TappingAGroupOpensItsSubGroupsOrItsVideos()
        {
            Tap("1");
            WaitForPage("== News ==\n  1. Local News >\n  2. World News >");
            Assert.IsType<SubGroup>(Current);
            // An empty line goes back; the next Tap waits until the group list offers row 2 again.
            typed.Add("");
            Tap("2");
            WaitForPage("== Music ==\n  1. Test Tone");
            Assert.IsType<ListVideo>(Current);
        }

        [Fact]
        public void TappingASubGroupOpensItsVideos()
        {
            Tap("1", "1");
            WaitForPage("== Local News ==\n  1. City Report\n  2. Off Air");
        }

        [Fact]
        public void TappingAVideoPlaysItAndLeavingDisposesThePlayerAndEndsTheAds()
        {
            Tap("1", "1", "1");
            WaitFor(() => Current is Play);
            var player = (VLCPlayer)Current.BindingContext;
            // Reads the private ad thread by reflection so the test can check later that it ends
            // once the page is left.
            var ads = (Thread)typeof(Play).GetField("thrSendAds", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Current);
            WaitFor(() => player.MediaPlayer.IsPlaying);
            Assert.EndsWith("/media/sample.mp4", player.MediaPlayer.Media.Mrl);
            WaitForPage("== City Report ==");

            typed.Add("");
            WaitFor(() => Current is ListVideo);
            // A zero native reference shows that the player was disposed.
            WaitFor(() => player.MediaPlayer.NativeReference == IntPtr.Zero);
            Assert.True(ads.Join(5000));

            Tap("2");
            WaitForPage("== Off Air ==\nPlease Try Again");
            Assert.False(((ContentPage)Current).FindByName<View>("VideoPlayer").IsVisible);
        }

        [Fact]
        public void LandscapeHidesTheNavigationBarAndPortraitShowsIt()
        {
            Tap("2", "1");
            WaitForPage("== Test Tone ==");
            Page play = Current;
            // Layout runs on the platform thread; a frame wider than it is tall counts as
            // landscape.
            platform.Post(() => play.Layout(new Rectangle(0, 0, 640, 360)));
            WaitFor(() => !NavigationPage.GetHasNavigationBar(play));
            platform.Post(() => play.Layout(new Rectangle(0, 0, 360, 640)));
            WaitFor(() => NavigationPage.GetHasNavigationBar(play));
        }

        [Fact]
        public async Task ServiceGivesAnEmptyListWhenTheCatalogFailsOrDoesNotAnswer()
        {
            // Port 0 lets the system pick a free port, and stopping the listener leaves an address
            // where nothing answers.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            string silent = "http://localhost:" + ((IPEndPoint)closed.LocalEndpoint).Port + "/";
            closed.Stop();
            try
            {
                foreach (string url in new[] { StubServerFixture.Prefix + "Missing.aspx/", silent })
                {
                    Environment.SetEnvironmentVariable("IPTV_CATALOG_URL", url);
                    var service = new Service();
                    Assert.Empty(await service.GetGroupList());
                    Assert.Empty(await service.SubGroups("1"));
                    Assert.Empty(await service.GetVideoList("1"));
                }
            }
            finally
            {
                // Restores the stub address for later tests, which run one at a time under the
                // assembly setting.
                Environment.SetEnvironmentVariable("IPTV_CATALOG_URL", StubServerFixture.Prefix + "AjaxCall.aspx/");
            }
        }

        // The console's input, typed line by line; null ends it.
        private class Keyboard : TextReader
        {
            private readonly BlockingCollection<string> lines;

            public Keyboard(BlockingCollection<string> lines) { this.lines = lines; }

            public override string ReadLine() { return lines.Take(); }
        }
    }
}
