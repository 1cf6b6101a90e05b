namespace App
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using System.Web.Script.Serialization;

    internal static class ItemQuery
    {
        internal static bool TryGetVideoId(string url, out string videoId)
        {
            Uri uri;
            videoId = null;
            if (!Uri.TryCreate(HttpText.EnsureScheme(HttpText.Normalize(url)), UriKind.Absolute, out uri))
            {
                return false;
            }

            if (uri.Host.EndsWith("youtu.be"))
            {
                videoId = uri.AbsolutePath.Trim('/');
            }
            else
            {
                HttpText.ParseQuery(uri.Query).TryGetValue("v", out videoId);
            }

            return !string.IsNullOrEmpty(videoId);
        }

        internal static Task<string> GetPageAsync(string url)
        {
            return HttpText.GetStringAsync(url);
        }

        internal static string GetTitle(string html)
        {
            return (string)GetArgs(html)["title"];
        }

        internal static IEnumerable<DownloadItem> Fetch(string url, bool decryptSignature)
        {
            IDictionary<string, object> args = GetArgs(HttpText.GetString(url));
            object adaptive;
            string streams = (string)args["url_encoded_fmt_stream_map"];
            if (args.TryGetValue("adaptive_fmts", out adaptive))
            {
                streams = streams + "," + adaptive;
            }

            List<DownloadItem> items = new List<DownloadItem>();
            foreach (string stream in streams.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Dictionary<string, string> values = HttpText.ParseQuery(stream);
                string quality;
                DownloadItem item = Describe(int.Parse(values["itag"]));
                item.Title = (string)args["title"];
                item.Url = values["url"];
                item.Info = values["type"];
                item.ExtraInfo = values.TryGetValue("quality", out quality) ? quality : null;
                items.Add(item);
            }

            return items;
        }

        internal static string Combine(string first, string second)
        {
            return first + ", " + second;
        }

        private static IDictionary<string, object> GetArgs(string html)
        {
            string config = Regex.Match(html, @"ytplayer\.config\s*=\s*(\{.+?\});", RegexOptions.Singleline).Groups[1].Value;
            return (IDictionary<string, object>)new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(config)["args"];
        }

        private static DownloadItem Describe(int itag)
        {
            switch (itag)
            {
                case 5: return Item(".flv", 240, StreamKind.AudioVideo, ".mp3", 64);
                case 6: return Item(".flv", 270, StreamKind.AudioVideo, ".mp3", 64);
                case 34: return Item(".flv", 360, StreamKind.AudioVideo, ".aac", 128);
                case 35: return Item(".flv", 480, StreamKind.AudioVideo, ".aac", 128);
                case 18: return Item(".mp4", 360, StreamKind.AudioVideo, ".aac", 96);
                case 22: return Item(".mp4", 720, StreamKind.AudioVideo, ".aac", 192);
                case 37: return Item(".mp4", 1080, StreamKind.AudioVideo, ".aac", 192);
                case 38: return Item(".mp4", 3072, StreamKind.AudioVideo, ".aac", 192);
                case 43: return Item(".webm", 360, StreamKind.AudioVideo, ".ogg", 128);
                case 44: return Item(".webm", 480, StreamKind.AudioVideo, ".ogg", 128);
                case 45: return Item(".webm", 720, StreamKind.AudioVideo, ".ogg", 192);
                case 46: return Item(".webm", 1080, StreamKind.AudioVideo, ".ogg", 192);
                case 17: return Item(".3gp", 144, StreamKind.AudioVideo, ".aac", 24);
                case 36: return Item(".3gp", 240, StreamKind.AudioVideo, ".aac", 38);
                case 133: return Item(".mp4", 240, StreamKind.Video, null, 0);
                case 134: return Item(".mp4", 360, StreamKind.Video, null, 0);
                case 135: return Item(".mp4", 480, StreamKind.Video, null, 0);
                case 136: return Item(".mp4", 720, StreamKind.Video, null, 0);
                case 137: return Item(".mp4", 1080, StreamKind.Video, null, 0);
                case 140: return Item(".mp4", 0, StreamKind.Audio, ".aac", 128);
                case 171: return Item(".webm", 0, StreamKind.Audio, ".ogg", 128);
                default: return new DownloadItem();
            }
        }

        private static DownloadItem Item(string extension, int resolution, StreamKind kind, string audioExtension, int audioBitrate)
        {
            return new DownloadItem { Extension = extension, Resolution = resolution, Kind = kind, IsAdaptive = kind != StreamKind.AudioVideo, SecondaryExtension = audioExtension, AudioBitrate = audioBitrate };
        }
    }
}
