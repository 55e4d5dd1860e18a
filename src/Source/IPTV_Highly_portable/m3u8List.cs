/*
 * Builds the per-channel playlist URLs used by the AUTO stream choice. At construction it
 * downloads a channel list page once, synchronously, and searches it for each station ID.
 * getStreamList then returns the found URLs, or the built-in defaults when the first station was
 * not found.
 */
using System;

namespace IPTV
{
    internal class m3u8List
    {
        #region フィールド
        public string[] m3u8URLDefault = new string[]
        {   "https://iptv-mirror.example/Nippon_TV/index.m3u8",
            "https://iptv-mirror.example/TV_Asahi/index.m3u8",
            "https://iptv-mirror.example/TBS/index.m3u8",
            "https://iptv-mirror.example/TV_Tokyo/index.m3u8",
            "https://iptv-mirror.example/Fuji_TV/index.m3u8",
            ""
        };
        /// <summary>
        /// Filled in the same order as strStationID and m3u8URLDefault; an entry stays empty when
        /// its station is not found in the page.
        /// </summary>
        public string[] m3u8URLGotten = new string[]
        {   "",
            "",
            "",
            "",
            "",
            ""
        };
        public string[] strStationID = new string[]
        {   "JOAXDTV.jp",
            "JOEXDTV.jp",
            "JORXDTV.jp",
            "JOTXDTV.jp",
            "JOCXDTV.jp",
            ""
        };
        private const string strGitHubIPTVListURL = "https://github.com/sample-maintainer/iptv-jp/blob/main/jp.m3u";
        #endregion
        #region Constructor(s)
        public m3u8List()
        {
            string strListPage;

            try
            {
                // Blocking on .Result makes the form wait for the download. The IPTV_LIST_URL
                // environment variable, when set, replaces the built-in list address.
                strListPage = _httpClient.GetStringAsync(Environment.GetEnvironmentVariable("IPTV_LIST_URL") ?? strGitHubIPTVListURL).Result.Trim(new char[] { '\r', '\n' });
            }
            catch (AggregateException)
            {
                strListPage = ""; // リストページが取れなければ既定のURLで再生
            }
            // The trailing empty entry in m3u8URLDefault ends the loop, so five stations are
            // looked up.
            for (int i = 0;m3u8URLDefault[i] != ""; i++)
            {
                m3u8URLGotten[i] = getStreamURLFromListPage(strListPage, strStationID[i]);
            }
        }
        #endregion
        #region プロパティ
        public string[] getStreamList()
        {
            // Only the first entry decides. A later station missing from the page is returned as
            // an empty URL.
            if (m3u8URLGotten[0] == "")
            {
                return m3u8URLDefault;
            } else
            {
                return m3u8URLGotten;
            }
        }
        #endregion
        #region プライベートメソッド
        private string getStreamURLFromListPage(string strListPage, string strStationID)
        {
            int i, j, k;

            i = strListPage.IndexOf(strStationID); // ストリーム情報を探す
            if (i < 0) return "";
            // The URL lies after the first comma-quote that follows the station ID and ends at the
            // next quote-comma. If no comma-quote exists, IndexOf gives -1, j becomes 1, and the j
            // < 2 check rejects it.
            j = strListPage.IndexOf(",\"", i) + 2; // ストリームURLの開始位置
            k = strListPage.IndexOf("\",", j);
            if (j < 2 || k < j + 2) return ""; // ページの形が違う
            return strListPage.Substring(j, k-j-2).Replace("http:", "https:"); // httpからhttpsに変換してくれるのでそれで再生
        }
        #endregion
        #region 静的フィールド
        private static readonly System.Net.Http.HttpClient _httpClient = new System.Net.Http.HttpClient();
        #endregion

    }
}
