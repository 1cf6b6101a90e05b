// Stands in for the servers the program talks to, on 127.0.0.1 at a free port; every answer is computed from the request:
// - YouTube: /watch?v=ID (a watch page whose ytplayer.config holds the title and url_encoded_fmt_stream_map/adaptive_fmts),
//   /stream?v=ID&itag=N (the stream, answering Range requests; flv itags hold real MP3 or AAC audio from FlvBuilder),
//   /list_ajax?...&list=LIST (the first playlist page as HTML) and /list_ajax?style=json&continuation=P_LIST (later pages
//   as JSON with content_html and load_more_widget_html). A list has 1 + LIST.Length % 3 pages of four rows (indexes
//   4(P-1)+1..4P), the third row of a page deleted (odd pages) or private (even pages), then a repeat of its first row.
// - the update server: /NAME.xml (<version><V1/><V2/><V3/></version> naming today's date as the version and a setup URL),
//   /setup/NAME (the setup file, sent with Content-Disposition: filename=NAME).
// - the date server: /GetDate (one line whose space-separated fields 3, 2, 5 are today's year, month and day).
namespace WebStandIn {
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

public sealed class WebServer : IDisposable {
    // itag, type, quality ("" for the adaptive streams, listed in adaptive_fmts)
    private static readonly string[][] Streams = {
        new[] { "37", "video/mp4", "hd1080" }, new[] { "22", "video/mp4", "hd720" }, new[] { "18", "video/mp4", "medium" },
        new[] { "45", "video/webm", "hd720" }, new[] { "43", "video/webm", "medium" },
        new[] { "35", "video/x-flv", "large" }, new[] { "34", "video/x-flv", "medium" }, new[] { "5", "video/x-flv", "small" },
        new[] { "36", "video/3gpp", "small" }, new[] { "17", "video/3gpp", "small" },
        new[] { "137", "video/mp4", "" }, new[] { "140", "audio/mp4", "" },
    };

    private readonly HttpListener listener = new HttpListener();
    private string baseUrl;

    public static string TitleOf(string id) {
        return "Video \"" + id + "\" & <" + id.Length + ">";
    }

    public string Start() {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        baseUrl = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(baseUrl);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
        return baseUrl;
    }

    public void Dispose() {
        listener.Close();
    }

    private void Serve() {
        while (true) {
            HttpListenerContext context;
            try {
                context = listener.GetContext();
            }
            catch (Exception) {
                return;
            }
            ThreadPool.QueueUserWorkItem(state => Answer(context));
        }
    }

    private void Answer(HttpListenerContext context) {
        var query = context.Request.QueryString;
        var path = context.Request.Url.AbsolutePath;
        var response = context.Response;
        try {
            if (path == "/watch") {
                Send(context, Encoding.UTF8.GetBytes(WatchPage(query["v"])), "text/html; charset=utf-8");
            }
            else if (path == "/stream") {
                Send(context, StreamBytes(query["v"], int.Parse(query["itag"])), Streams.First(s => s[0] == query["itag"])[1]);
            }
            else if (path == "/list_ajax" && query["continuation"] != null) {
                var token = query["continuation"];
                var page = int.Parse(token.Substring(0, token.IndexOf('_')));
                var list = token.Substring(token.IndexOf('_') + 1);
                var json = "{\"content_html\":" + HttpUtility.JavaScriptStringEncode(Rows(list, page), true)
                    + ",\"load_more_widget_html\":" + HttpUtility.JavaScriptStringEncode(LoadMore(list, page), true) + "}";
                Send(context, Encoding.UTF8.GetBytes(json), "application/json; charset=utf-8");
            }
            else if (path == "/list_ajax") {
                var list = query["list"];
                var html = "<html><body><table id=\"pl-video-table\"><tbody>" + Rows(list, 1) + "</tbody></table>" + LoadMore(list, 1) + "</body></html>";
                Send(context, Encoding.UTF8.GetBytes(html), "text/html; charset=utf-8");
            }
            else if (path.EndsWith(".xml")) {
                var version = DateTime.Now.ToString("yyyy.M.d", CultureInfo.InvariantCulture) + ".0";
                var xml = "<?xml version=\"1.0\"?><version><V1>" + version + "</V1><V2>YouTube Downloader Free " + version
                    + "</V2><V3>" + baseUrl + "setup/YoutubeDownloaderFreeSetup-" + version + ".exe</V3></version>";
                Send(context, Encoding.UTF8.GetBytes(xml), "text/xml");
            }
            else if (path.StartsWith("/setup/")) {
                var name = path.Substring("/setup/".Length);
                response.AddHeader("Content-Disposition", "attachment; filename=\"" + name + "\"");
                Send(context, Pattern(name, 5000 + name.Length * 37), "application/octet-stream");
            }
            else if (path == "/GetDate") {
                var line = string.Format(CultureInfo.InvariantCulture, "Date: {0:HH:mm:ss} {0:%M} {0:yyyy} day {0:%d}", DateTime.Now);
                Send(context, Encoding.ASCII.GetBytes(line), "text/plain");
            }
            else {
                response.StatusCode = 404;
                response.Close();
            }
        }
        catch (Exception) {
            response.Abort();
        }
    }

    private string WatchPage(string id) {
        Func<bool, string> map = adaptive => string.Join(",", Streams.Where(s => (s[2] == "") == adaptive).Select(s =>
            "itag=" + s[0] + "&url=" + Uri.EscapeDataString(baseUrl + "stream?v=" + id + "&itag=" + s[0])
            + "&type=" + Uri.EscapeDataString(s[1]) + (adaptive ? "" : "&quality=" + s[2])));
        var args = "{\"video_id\":" + HttpUtility.JavaScriptStringEncode(id, true) + ",\"title\":" + HttpUtility.JavaScriptStringEncode(TitleOf(id), true)
            + ",\"url_encoded_fmt_stream_map\":\"" + map(false) + "\",\"adaptive_fmts\":\"" + map(true) + "\"}";
        return "<html><head><title>" + HttpUtility.HtmlEncode(TitleOf(id)) + " - YouTube</title></head><body><div id=\"player\"></div>"
            + "<script>var ytplayer = ytplayer || {};ytplayer.config = {\"args\":" + args + "};ytplayer.load = function() {};</script></body></html>";
    }

    private static byte[] StreamBytes(string id, int itag) {
        switch (itag) {
            case 5:
                return FlvBuilder.Mp3(20 + id.Length);
            case 34:
                return FlvBuilder.Aac(2, 44100, 2, 20 + id.Length);
            case 35:
                return FlvBuilder.Aac(1 + id.Length % 2, 22050, 1, 20 + id.Length);
            default:
                return Pattern(id + "/" + itag, 4096 + itag * 97 + id.Length * 31);
        }
    }

    private static byte[] Pattern(string seed, int length) {
        return Enumerable.Range(0, length).Select(i => (byte)(i * 13 + seed[i % seed.Length])).ToArray();
    }

    private static string Rows(string list, int page) {
        var rows = new StringBuilder();
        for (var n = 4 * page - 3; n <= 4 * page + 1; n++) {
            var index = n > 4 * page ? 4 * page - 3 : n;
            var id = list + "_" + index;
            var title = index % 4 != 3 ? TitleOf(id) : page % 2 == 1 ? "[Deleted video]" : "[Private video]";
            rows.Append("<tr class=\"pl-video yt-uix-tile \" data-video-id=\"" + id + "\" data-title=\"" + HttpUtility.HtmlAttributeEncode(title)
                + "\"><td class=\"pl-video-title\"><a class=\"pl-video-title-link\" href=\"/watch?v=" + id + "&amp;list=" + list + "&amp;index=" + index
                + "\">" + HttpUtility.HtmlEncode(title) + "</a></td></tr>");
        }
        return rows.ToString();
    }

    private static string LoadMore(string list, int page) {
        if (page >= 1 + list.Length % 3) {
            return "";
        }
        return "<button class=\"load-more-button\" data-uix-load-more-href=\"/list_ajax?style=json&amp;continuation=" + (page + 1) + "_" + list + "\">Load more</button>";
    }

    private static void Send(HttpListenerContext context, byte[] body, string type) {
        var response = context.Response;
        var from = 0;
        var to = body.Length - 1;
        var range = context.Request.Headers["Range"];
        response.ContentType = type;
        response.AddHeader("Accept-Ranges", "bytes");
        if (range != null && range.StartsWith("bytes=")) {
            var parts = range.Substring(6).Split('-');
            from = int.Parse(parts[0]);
            to = parts[1].Length > 0 ? Math.Min(to, int.Parse(parts[1])) : to;
            if (from > to) {
                response.StatusCode = 416;
                response.AddHeader("Content-Range", "bytes */" + body.Length);
                response.Close();
                return;
            }
            response.StatusCode = 206;
            response.AddHeader("Content-Range", "bytes " + from + "-" + to + "/" + body.Length);
        }
        response.ContentLength64 = to - from + 1;
        response.OutputStream.Write(body, from, to - from + 1);
        response.Close();
    }
}
}
