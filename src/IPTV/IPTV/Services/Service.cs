/*
 * Fetches catalog data over HTTP GET from a base address and deserializes each JSON response body
 * into a list of Video. All three methods follow the same pattern: build a request from the base
 * plus an endpoint name, send it with a new HttpClient, and parse the body only on a 200 response.
 * Any other status, or any exception inside the try, yields an empty list. GetGroupList takes no
 * parameter, while SubGroups and GetVideoList pass a pid query value. The only state the methods
 * share is the base address, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using IPTV.Models;
using Newtonsoft.Json;

namespace IPTV.Services
{
    public class Service
    {
        /// <summary>
        /// Read once per instance, and the default is used when the variable is unset. Endpoint
        /// names are appended directly, so the base must end with a slash.
        /// </summary>
        private readonly string URL = Environment.GetEnvironmentVariable("IPTV_CATALOG_URL") ?? "https://media-catalog.example/AjaxCall.aspx/";

        public async Task<List<Video>> GetGroupList()
        {
            var httpClient = new HttpClient();
            // The request is built before the try, so a malformed base address throws to the
            // caller instead of returning an empty list.
            var httpRequestMessage = new HttpRequestMessage
            {
                RequestUri = new Uri(URL + "Groups"),
                Method = HttpMethod.Get,
            };

            var lst = new List<Video>();

            try
            {
                var response = await httpClient.SendAsync(httpRequestMessage);
                // Only status 200 is parsed, so other 2xx codes also fall through to the empty
                // list.
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var jsonData = await response.Content.ReadAsStringAsync();
                    // Deserialization runs on a thread-pool thread, and Wait blocks until it
                    // finishes. A body of JSON null leaves lst null.
                    Task.Run(() => { lst = JsonConvert.DeserializeObject<List<Video>>(jsonData); }).Wait();
                    return lst;
                }
                else
                {
                    return lst;
                }
            }
            catch
            {
                // Send, read and parse failures are all swallowed here, so callers cannot tell a
                // failure from an empty result.
                return lst;
            }
        }

        /// <summary>
        /// Same flow as GetGroupList, with pid inserted into the query string as given, without
        /// encoding.
        /// </summary>
        public async Task<List<Video>> SubGroups(string pid)
        {
            var httpClient = new HttpClient();
            var httpRequestMessage = new HttpRequestMessage
            {
                RequestUri = new Uri(URL + "SubGroups?pid=" + pid),
                Method = HttpMethod.Get,
            };

            var lst = new List<Video>();

            try
            {
                var response = await httpClient.SendAsync(httpRequestMessage);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var jsonData = await response.Content.ReadAsStringAsync();
                    Task.Run(() => { lst = JsonConvert.DeserializeObject<List<Video>>(jsonData); }).Wait();
                    return lst;
                }
                else
                {
                    return lst;
                }
            }
            catch
            {
                return lst;
            }
        }

        /// <summary>
        /// Same flow for the Videos endpoint; for example, pid "7" requests the base plus
        /// "Videos?pid=7".
        /// </summary>
        public async Task<List<Video>> GetVideoList(string pid)
        {
            var httpClient = new HttpClient();
            var httpRequestMessage = new HttpRequestMessage
            {
                RequestUri = new Uri(URL + "Videos?pid=" + pid),
                Method = HttpMethod.Get,
            };

            var lst = new List<Video>();

            try
            {

                var response = await httpClient.SendAsync(httpRequestMessage);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {

                    var jsonData = await response.Content.ReadAsStringAsync();
                    Task.Run(() => { lst = JsonConvert.DeserializeObject<List<Video>>(jsonData); }).Wait();
                    return lst;
                }
                else
                {
                    return lst;
                }
            }
            catch
            {
                return lst;
            }
        }
    }
}
