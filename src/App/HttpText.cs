namespace App
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Text;
    using System.Threading.Tasks;

    internal static class HttpText
    {
        internal static bool IsUrl(string text)
        {
            Uri uri;
            return Uri.TryCreate(EnsureScheme(text), UriKind.Absolute, out uri);
        }

        internal static string EnsureScheme(string url)
        {
            return url.Contains("://") ? url : "http://" + url;
        }

        internal static string Normalize(string url)
        {
            return WebUtility.HtmlDecode(url).Trim();
        }

        internal static Dictionary<string, string> ParseQuery(string query)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string pair in query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split(new[] { '=' }, 2);
                values[WebUtility.UrlDecode(parts[0])] = parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : string.Empty;
            }

            return values;
        }

        internal static string GetString(string url)
        {
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                return client.DownloadString(url);
            }
        }

        internal static async Task<string> GetStringAsync(string url)
        {
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                return await client.DownloadStringTaskAsync(url);
            }
        }
    }
}
