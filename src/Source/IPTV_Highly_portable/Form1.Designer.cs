using System;
using Microsoft.Web.WebView2.WinForms;

namespace IPTV
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button button_PlayToggle;
        private System.Windows.Forms.Label label_ChannelSelect;
        private System.Windows.Forms.ComboBox comboBox_Select;
        private Microsoft.Web.WebView2.WinForms.WebView2 webView21;
        private System.Windows.Forms.Label label_JSType;
        private System.Windows.Forms.ComboBox comboBox_JSType;
        private System.Windows.Forms.ComboBox comboBox_Stream;
        private System.Windows.Forms.Label label_Stream;
        public static string[] m3u8URLArray1 = new string[]
        {   "https://stream01.tvrelay.example/live_playlist.m3u8?cid=BS294&r=FHD&ccode=JP&m=MAC_ADDRESS_PLACEHOLDER&t=TOKEN_PLACEHOLDER",
            "https://stream01.tvrelay.example/live_playlist.m3u8?cid=BS295&r=FHD&ccode=JP&m=MAC_ADDRESS_PLACEHOLDER&t=TOKEN_PLACEHOLDER",
            "https://stream01.tvrelay.example/live_playlist.m3u8?cid=BS296&r=FHD&ccode=JP&m=MAC_ADDRESS_PLACEHOLDER&t=TOKEN_PLACEHOLDER",
            "https://stream01.tvrelay.example/live_playlist.m3u8?cid=BS297&r=FHD&ccode=JP&m=MAC_ADDRESS_PLACEHOLDER&t=TOKEN_PLACEHOLDER",
            "https://stream01.tvrelay.example/live_playlist.m3u8?cid=BS298&r=FHD&ccode=JP&m=MAC_ADDRESS_PLACEHOLDER&t=TOKEN_PLACEHOLDER",
            ""
        };
        public static string[] m3u8URLArray2 = new string[]
        {   "https://stream02.tvrelay.example/live_playlist.m3u8?cid=BS294&r=FHD&ccode=JP&m=MAC_ADDRESS_PLACEHOLDER&t=TOKEN_PLACEHOLDER",
            "https://stream02.tvrelay.example/live_playlist.m3u8?cid=BS295&r=FHD&ccode=JP&m=MAC_ADDRESS_PLACEHOLDER&t=TOKEN_PLACEHOLDER",
            "https://stream02.tvrelay.example/live_playlist.m3u8?cid=BS296&r=FHD&ccode=JP&m=MAC_ADDRESS_PLACEHOLDER&t=TOKEN_PLACEHOLDER",
            "https://stream02.tvrelay.example/live_playlist.m3u8?cid=BS297&r=FHD&ccode=JP&m=MAC_ADDRESS_PLACEHOLDER&t=TOKEN_PLACEHOLDER",
            "https://stream02.tvrelay.example/live_playlist.m3u8?cid=BS298&r=FHD&ccode=JP&m=MAC_ADDRESS_PLACEHOLDER&t=TOKEN_PLACEHOLDER",
            ""
        };
        public static string[] m3u8URLArray3 = new string[]
        {   "https://stream08.tvrelay.example/live_playlist.m3u8?cid=BS294&r=FHD&ccode=JP&m=MAC_ADDRESS_PLACEHOLDER&t=TOKEN_PLACEHOLDER",
            "https://stream02.tvrelay.example/live_playlist.m3u8?cid=BS295&r=FHD&ccode=JP&m=MAC_ADDRESS_PLACEHOLDER&t=TOKEN_PLACEHOLDER",
            "https://stream08.tvrelay.example/live_playlist.m3u8?cid=BS296&r=FHD&ccode=JP&m=MAC_ADDRESS_PLACEHOLDER&t=TOKEN_PLACEHOLDER",
            "https://stream08.tvrelay.example/live_playlist.m3u8?cid=BS297&r=FHD&ccode=JP&m=MAC_ADDRESS_PLACEHOLDER&t=TOKEN_PLACEHOLDER",
            "https://stream08.tvrelay.example/live_playlist.m3u8?cid=BS298&r=FHD&ccode=JP&m=MAC_ADDRESS_PLACEHOLDER&t=TOKEN_PLACEHOLDER",
            ""
        };
        public static string[] setURLArray = new string[]
        {   SetURL.HLS,
            SetURL.VIDEOJS,
            ""
        };

        private static Boolean bNowPlaying = false;
        private static string m3u8URLActive = "";
        private static string defaultURL = "";
        private static ViewControl myView;
        private static m3u8List myList;
        private string HLSStart = "" +
            "if (Hls.isSupported()) {\n" +
            "  startHls('m3u8URLSave', 'oVideo');\n" +
            "}";
        private string VIDEOStart = "" +
            "$(\"#oVideo\").html(\"<source src='\" + $(\"#m3u8URLSave\").val() + \"' type='application/x-mpegURL'>\");\n" +
            "let player = videojs('oVideo');\n" +
            "player.ready(function(){\n" +
            "  player.muted(false);\n" +
            "  player.play();\n" +
            "});";

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.button_PlayToggle = new System.Windows.Forms.Button();
            this.label_ChannelSelect = new System.Windows.Forms.Label();
            this.comboBox_Select = new System.Windows.Forms.ComboBox();
            this.webView21 = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.label_JSType = new System.Windows.Forms.Label();
            this.comboBox_JSType = new System.Windows.Forms.ComboBox();
            this.comboBox_Stream = new System.Windows.Forms.ComboBox();
            this.label_Stream = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.webView21)).BeginInit();
            this.SuspendLayout();
            // 
            // button_PlayToggle
            // 
            this.button_PlayToggle.Location = new System.Drawing.Point(570, 29);
            this.button_PlayToggle.Name = "button_PlayToggle";
            this.button_PlayToggle.Size = new System.Drawing.Size(100, 35);
            this.button_PlayToggle.TabIndex = 8;
            this.button_PlayToggle.Text = "再生ON";
            this.button_PlayToggle.UseVisualStyleBackColor = true;
            this.button_PlayToggle.Click += new System.EventHandler(this.button_PlayToggle_Click);
            // 
            // label_ChannelSelect
            // 
            this.label_ChannelSelect.AutoSize = true;
            this.label_ChannelSelect.Location = new System.Drawing.Point(30, 37);
            this.label_ChannelSelect.Name = "label_ChannelSelect";
            this.label_ChannelSelect.Size = new System.Drawing.Size(72, 19);
            this.label_ChannelSelect.TabIndex = 11;
            this.label_ChannelSelect.Text = "チャンネル:";
            // 
            // comboBox_Select
            // 
            this.comboBox_Select.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Select.FormattingEnabled = true;
            this.comboBox_Select.Location = new System.Drawing.Point(107, 34);
            this.comboBox_Select.Name = "comboBox_Select";
            this.comboBox_Select.Size = new System.Drawing.Size(100, 27);
            this.comboBox_Select.TabIndex = 12;
            this.comboBox_Select.SelectedIndexChanged += new System.EventHandler(this.comboBox_Select_SelectedIndexChanged);
            // 
            // webView21
            // 
            this.webView21.AllowExternalDrop = true;
            this.webView21.BackColor = System.Drawing.Color.Black;
            this.webView21.CreationProperties = null;
            this.webView21.DefaultBackgroundColor = System.Drawing.Color.Black;
            this.webView21.Location = new System.Drawing.Point(30, 80);
            this.webView21.Name = "webView21";
            this.webView21.Size = new System.Drawing.Size(640, 368);
            this.webView21.TabIndex = 14;
            this.webView21.ZoomFactor = 1D;
            this.webView21.NavigationCompleted += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs>(this.webView21_NavigationCompleted);
            this.webView21.KeyDown += new System.Windows.Forms.KeyEventHandler(this.webView21_KeyDown);
            // 
            // label_JSType
            // 
            this.label_JSType.AutoSize = true;
            this.label_JSType.Location = new System.Drawing.Point(220, 37);
            this.label_JSType.Name = "label_JSType";
            this.label_JSType.Size = new System.Drawing.Size(67, 19);
            this.label_JSType.TabIndex = 15;
            this.label_JSType.Text = "スクリプト:";
            // 
            // comboBox_JSType
            // 
            this.comboBox_JSType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_JSType.FormattingEnabled = true;
            this.comboBox_JSType.Location = new System.Drawing.Point(292, 34);
            this.comboBox_JSType.Name = "comboBox_JSType";
            this.comboBox_JSType.Size = new System.Drawing.Size(100, 27);
            this.comboBox_JSType.TabIndex = 16;
            this.comboBox_JSType.SelectedIndexChanged += new System.EventHandler(this.comboBox_JSType_SelectedIndexChanged);
            // 
            // comboBox_Stream
            // 
            this.comboBox_Stream.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Stream.FormattingEnabled = true;
            this.comboBox_Stream.Location = new System.Drawing.Point(480, 34);
            this.comboBox_Stream.Name = "comboBox_Stream";
            this.comboBox_Stream.Size = new System.Drawing.Size(75, 27);
            this.comboBox_Stream.TabIndex = 18;
            this.comboBox_Stream.Visible = false;
            this.comboBox_Stream.SelectedIndexChanged += new System.EventHandler(this.comboBox_Stream_SelectedIndexChanged);
            // 
            // label_Stream
            // 
            this.label_Stream.AutoSize = true;
            this.label_Stream.Location = new System.Drawing.Point(405, 37);
            this.label_Stream.Name = "label_Stream";
            this.label_Stream.Size = new System.Drawing.Size(70, 19);
            this.label_Stream.TabIndex = 17;
            this.label_Stream.Text = "ストリーム:";
            this.label_Stream.Visible = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(698, 479);
            this.Controls.Add(this.webView21);
            this.Controls.Add(this.comboBox_Stream);
            this.Controls.Add(this.label_Stream);
            this.Controls.Add(this.label_ChannelSelect);
            this.Controls.Add(this.comboBox_Select);
            this.Controls.Add(this.label_JSType);
            this.Controls.Add(this.comboBox_JSType);
            this.Controls.Add(this.button_PlayToggle);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "IPTV v1.07";
            this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.webView21)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
