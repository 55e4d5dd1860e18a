/*
 * Runs a small stream player window. Three combo boxes choose a channel, a stream source and a
 * player script, and a toggle button starts or stops playback in the embedded browser. These
 * choices become two shared static values: the active playlist URL and the local player page URL.
 * Playing navigates the browser to that page, and the navigation-completed handler hands control
 * to ViewControl, which injects the playlist URL and runs the chosen start script. Maximizing
 * fills the window with the browser, and Escape restores it; in both cases the player reloads only
 * when the view size actually changed.
 */
using System;
using System.Windows.Forms;

namespace IPTV
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
            // The channel list must exist before InitializeComboBox. Selecting the first channel
            // there raises the change handler, which reads myList while the stream box is still
            // empty.
            myList = new m3u8List();
            InitializeComboBox();
            // Created after the combo boxes are filled. While they fill, bNowPlaying is false, so
            // no handler reaches myView while it is still null.
            myView = new ViewControl(this, this.webView21);
            // Lets Form1_KeyDown see key presses before the focused child control does.
            this.KeyPreview = true;
        }
        #region public メソッド
        public string getTargetURL()
        {
            return m3u8URLActive;
        }
        public string getScriptString()
        {
            // Index 0 is the HLS.JS item and index 1 is VIDEO.JS, matching the insert order in
            // InitializeComboBox and the order of setURLArray.
            if (this.comboBox_JSType.SelectedIndex == 0)
            {
                return HLSStart;
            } else
            {
                return VIDEOStart;
            }
        }
        public string getDefaultURL()
        {
            return defaultURL;
        }
        public Boolean isNowPlaying()
        {
            return bNowPlaying;
        }
        public void m3u8VideoPlay()
        {
            // Only navigates to the local player page; the stream itself starts later, when
            // webView21_NavigationCompleted runs the injected scripts. Maximizing is allowed only
            // while playing.
            myView.setStartURL(defaultURL);
            this.MaximizeBox = true;
        }
        public void m3u8VideoStop()
        {
            myView.setStopURL();
            this.MaximizeBox = false;
        }
        #endregion
        private void InitializeComboBox()
        {
            comboBox_Select.Items.Insert(0, Channel.NTV);
            comboBox_Select.Items.Insert(1, Channel.TVAsahi);
            comboBox_Select.Items.Insert(2, Channel.TBS);
            comboBox_Select.Items.Insert(3, Channel.TVTokyo);
            comboBox_Select.Items.Insert(4, Channel.FujiTV);
            comboBox_Select.SelectedIndex = 0;
            // Index 0 (AUTO) uses the downloaded or default list from myList; indexes 1 to 3
            // select the fixed arrays in pickupSuitableStreamURL.
            comboBox_Stream.Items.Insert(0, Stream.STREAM0);
            comboBox_Stream.Items.Insert(1, Stream.STREAM1);
            comboBox_Stream.Items.Insert(2, Stream.STREAM2);
            comboBox_Stream.Items.Insert(3, Stream.STREAM3);
            comboBox_Stream.SelectedIndex = 0;
            pickupSuitableStreamURL(comboBox_Stream.SelectedIndex);
            comboBox_JSType.Items.Insert(0, JSType.HLS);
            comboBox_JSType.Items.Insert(1, JSType.VIDEOJS);
            comboBox_JSType.SelectedIndex = 0;
            // Setting SelectedIndex has already raised comboBox_JSType_SelectedIndexChanged, which
            // makes this same assignment.
            defaultURL = setURLArray[comboBox_JSType.SelectedIndex];
        }
        private void pickupSuitableStreamURL(int index)
        {
            // The stream index picks the array and the channel index picks the entry; each array
            // holds five channel URLs followed by an empty entry. During startup the stream box
            // can still be empty (index -1), which also falls through to the else branch.
            if (index == 1)
            {
                m3u8URLActive = m3u8URLArray1[comboBox_Select.SelectedIndex];
            } else if (index == 2)
            {
                m3u8URLActive = m3u8URLArray2[comboBox_Select.SelectedIndex];
            } else if (index == 3)
            {
                m3u8URLActive = m3u8URLArray3[comboBox_Select.SelectedIndex];
            } else
            {
                m3u8URLActive = myList.getStreamList()[comboBox_Select.SelectedIndex];
            }
        }
        private void comboBox_Select_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            pickupSuitableStreamURL(comboBox_Stream.SelectedIndex);
            // Reloads only while playing; an empty URL leaves the current playback untouched.
            if (bNowPlaying && m3u8URLActive != "")
            {
                m3u8VideoPlay();
            }
        }

        private void comboBox_Stream_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            comboBox_Select_SelectedIndexChanged(sender, e);
        }

        private void comboBox_JSType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            defaultURL = setURLArray[comboBox_JSType.SelectedIndex];
            if (bNowPlaying && m3u8URLActive != "")
            {
                m3u8VideoPlay();
            }
        }
        private void button_PlayToggle_Click(object sender, System.EventArgs e)
        {
            // The flag is cleared before stopping and set only after a play from a non-empty URL.
            // Clicking with no URL therefore changes neither the flag nor the button text.
            if (bNowPlaying)
            {
                bNowPlaying = false;
                m3u8VideoStop();
                button_PlayToggle.Text = Properties.Resources.PlayOnTitle;
            }
            else
            {
                if (m3u8URLActive != "") {
                    button_PlayToggle.Text = Properties.Resources.PlayOffTitle;
                    m3u8VideoPlay();
                    bNowPlaying = true;
                }
            }
        }
        private void Form1_SizeChanged(object sender, System.EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                // changeViewScreenMaximize
                myView.changeViewScreenMaximize();
                // A playing stream restarts only if the size differs from the last check, so the
                // player page lays out at the new size. When nothing is playing, the stop page is
                // loaded instead.
                if (bNowPlaying)
                {
                    if (myView.isDisplayChangeDetected())
                    {
                        m3u8VideoPlay();
                    }
                }
                else
                {
                    m3u8VideoStop();
                }
            }
        }

        private void webView21_NavigationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs e)
        {
            // The stop page needs no scripts. Any other completed navigation is the player page,
            // so the playlist URL and start script are injected.
            if (this.webView21.CoreWebView2.Source != SetURL.STOP)
            {
                System.Console.WriteLine("Target = 1stDisplay, NavigationCompleted");
                myView.executeInitialScripts(webView21);
            }
        }

        private void webView21_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // changeViewScreenNormal sets WindowState back to Normal itself, so Escape also
                // leaves the maximized state.
                myView.changeViewScreenNormal();
                if (bNowPlaying)
                {
                    if (myView.isDisplayChangeDetected())
                    {
                        m3u8VideoPlay();
                    }
                }
                else
                {
                    m3u8VideoStop();
                }
            }
        }

        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            // Routes keys seen at form level through the same Escape handling as keys pressed
            // inside the browser.
            webView21_KeyDown(sender, e);
        }
    }
}
