// Stand-in for the two servers that the programs read and that can't be had here:
// - the IPTV list page (a repository's blob page of jp.m3u) that the desktop program's m3u8List parses:
//   GET /<name>.m3u renders data/<name>.m3u as a page holding the file's lines, each ending in CR, as a JSON string array;
// - the media catalog (AjaxCall.aspx) that the mobile app's Service reads: GET /AjaxCall.aspx/Groups,
//   /AjaxCall.aspx/SubGroups?pid= and /AjaxCall.aspx/Videos?pid= answer the lists of data/catalog.json, filtered by pid,
//   with each URL that starts with "/" made absolute on this server; GET /media/<file> serves data/media/<file>.
// Usage: StubServer [prefix], default http://localhost:8080/
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class StubServer
{
    private static readonly string dataFolder = Path.Combine(Path.GetDirectoryName(typeof(StubServer).Assembly.Location), "data");

    public static void Main(string[] args)
    {
        string prefix = args.Length > 0 ? args[0] : "http://localhost:8080/";
        Start(prefix);
        Console.WriteLine("Stub server listening on " + prefix);
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(string prefix)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = listener.GetContext();
                Task.Run(() => Serve(context));
            }
        });
        return listener;
    }

    private static void Serve(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
        string name = Path.GetFileName(path);
        try
        {
            string catalogList;
            if (path.EndsWith(".m3u") && File.Exists(Path.Combine(dataFolder, name)))
            {
                Reply(context, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(ListPage(File.ReadAllLines(Path.Combine(dataFolder, name)))));
            }
            else if (path.StartsWith("/AjaxCall.aspx/") && (catalogList = CatalogList(request, name)) != null)
            {
                Reply(context, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(catalogList));
            }
            else if (path.StartsWith("/media/") && File.Exists(Path.Combine(dataFolder, "media", name)))
            {
                Reply(context, "video/mp4", File.ReadAllBytes(Path.Combine(dataFolder, "media", name)));
            }
            else
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
            }
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex);
            context.Response.Abort();
        }
    }

    // The catalog's list of that name, filtered by the request's pid; null where the catalog has no such list
    private static string CatalogList(HttpListenerRequest request, string name)
    {
        var list = (JArray)JObject.Parse(File.ReadAllText(Path.Combine(dataFolder, "catalog.json")))[name];
        if (list == null)
        {
            return null;
        }
        string pid = request.QueryString["pid"];
        var result = new JArray(list.Where(item => pid == null || (string)item["Pid"] == pid));
        foreach (var item in result.Where(item => ((string)item["URL"] ?? "").StartsWith("/")))
        {
            item["URL"] = new Uri(request.Url, (string)item["URL"]).AbsoluteUri;
        }
        return result.ToString(Formatting.None);
    }

    private static string ListPage(string[] lines)
    {
        string rawLines = string.Join(",", lines.Select(line => JsonConvert.ToString(line + "\r")));
        return "<!DOCTYPE html>\n<html>\n<body>\n<script type=\"application/json\" data-target=\"react-app.embeddedData\">"
            + "{\"payload\":{\"blob\":{\"rawLines\":[" + rawLines + "],\"stylingDirectives\":null}}}</script>\n</body>\n</html>\n";
    }

    private static void Reply(HttpListenerContext context, string contentType, byte[] data)
    {
        context.Response.ContentType = contentType;
        context.Response.ContentLength64 = data.Length;
        context.Response.OutputStream.Write(data, 0, data.Length);
        context.Response.Close();
    }
}
