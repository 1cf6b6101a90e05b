/*
 * Downloads a paged playlist listing, follows its continuation links and turns the gathered markup
 * into a sorted, de-duplicated list of ComparableRecord entries. FetchPlaylistAsync and
 * FetchPlaylist run the same loop, one awaiting and one blocking. Each fetched continuation is a
 * JSON object: its content markup is appended to the collected text, and its load-more markup is
 * searched for the next link. PlaylistParser.ParseEntries then scans the collected text once,
 * after every page is in. The JSON helpers wrap DataContractJsonSerializer over UTF-8, and
 * MakeUnique builds a name absent from a given set.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using YouViewer;

namespace App {
    internal static class PlaylistFetcher {

        /// <summary>
        /// Starts with the first page's full text as both the collected text and the text to
        /// search. Each later round searches only the newest load-more markup, so earlier pages are
        /// not searched again.
        /// </summary>
        internal static async Task<List<ComparableRecord>> FetchPlaylistAsync(string url) {
            string allText = await HttpText.GetStringAsync(url);
            string pageText = allText;
            while(true) {
                Match match;
                string pattern = StringConstants.Get(6085);
                string nextUrl = string.Empty;
                try {
                    // A regex timeout is swallowed and leaves nextUrl empty, so a slow match ends
                    // paging instead of failing the fetch.
                    match = Regex.Match(pageText, pattern, (RegexOptions)CodeMapper.GetInt(4936), TimeSpan.FromSeconds(CodeMapper.GetDouble(4940)));
                    if(match.Success) {
                        string found = match.Groups[CodeMapper.GetInt(4948)].Value;
                        // The captured link is HTML-decoded because it was taken from markup,
                        // where characters such as ampersands appear as entities.
                        nextUrl = WebUtility.HtmlDecode(found);
                    }
                }
                catch(RegexMatchTimeoutException) {
                }
                if(string.IsNullOrEmpty(nextUrl)) {
                    break;
                }
                // The extracted link is treated as a suffix of AppSettings.listNextUrl, which is
                // prepended to form the request address.
                nextUrl = string.Concat(AppSettings.listNextUrl, nextUrl);
                pageText = string.Empty;
                try {
                    string pageJson = await HttpText.GetStringAsync(nextUrl);
                    PlayListJsonObject page = DeserializeJson<PlayListJsonObject>(pageJson);
                    // The load-more markup becomes the only text searched in the next round, while
                    // content_html joins the collected text that is parsed at the end.
                    pageText = page.load_more_widget_html;
                    allText = string.Concat(allText, page.content_html);
                }
                catch(Exception) {
                    throw;
                }
            }
            // Parsing happens once, over the first page joined with every continuation's content.
            return PlaylistParser.ParseEntries(allText);
        }

        /// <summary>
        /// Blocking twin of FetchPlaylistAsync with the same loop and exit rules. It differs only
        /// in calling HttpText.GetString and in using its own regex option, timeout and group
        /// codes.
        /// </summary>
        internal static List<ComparableRecord> FetchPlaylist(string url) {
            string allText = HttpText.GetString(url);
            string pageText = allText;
            while(true) {
                Match match;
                string pattern = StringConstants.Get(6085);
                string nextUrl = string.Empty;
                try {
                    match = Regex.Match(pageText, pattern, (RegexOptions)CodeMapper.GetInt(1372), TimeSpan.FromSeconds(CodeMapper.GetDouble(1376)));
                    if(match.Success) {
                        nextUrl = WebUtility.HtmlDecode(match.Groups[CodeMapper.GetInt(1384)].Value);
                    }
                }
                catch(RegexMatchTimeoutException) {
                }
                if(string.IsNullOrEmpty(nextUrl)) {
                    break;
                }
                nextUrl = string.Concat(AppSettings.listNextUrl, nextUrl);
                pageText = string.Empty;
                try {
                    string pageJson = HttpText.GetString(nextUrl);
                    PlayListJsonObject page = DeserializeJson<PlayListJsonObject>(pageJson);
                    pageText = page.load_more_widget_html;
                    allText = string.Concat(allText, page.content_html);
                }
                catch(Exception) {
                    throw;
                }
            }
            return PlaylistParser.ParseEntries(allText);
        }

        internal static string SerializeToJson<T>(T value) {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
            MemoryStream stream = new MemoryStream();
            serializer.WriteObject(stream, value);
            // The stream's whole buffer is taken with ToArray and decoded as UTF-8, the encoding
            // DataContractJsonSerializer writes by default.
            string json = Encoding.UTF8.GetString(stream.ToArray());
            stream.Close();
            return json;
        }

        /// <summary>
        /// Inverse of SerializeToJson: it encodes the text as UTF-8 bytes and reads one object of
        /// type T from them.
        /// </summary>
        internal static T DeserializeJson<T>(string json) {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
            MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(json));
            T result = (T)serializer.ReadObject(stream);
            return result;
        }

        private static class PlaylistParser {
            /// <summary>
            /// Appended to a taken name to form a format string, whose placeholder FindFreeName
            /// fills with a counter.
            /// </summary>
            private static string CounterFormat = StringConstants.Get(4370);

            /// <summary>
            /// A row is kept only when it has a link and a caption that is neither empty nor one of
            /// three excluded values. Its link query must also pass the position and key checks.
            /// The first row for each key wins, and later duplicates are dropped.
            /// </summary>
            internal static List<ComparableRecord> ParseEntries(string html) {
                List<ComparableRecord> entries = new List<ComparableRecord>();
                Dictionary<string, string> seenKeys = new Dictionary<string, string>();
                MatchCollection rows = Regex.Matches(html, StringConstants.Get(6160), (RegexOptions)CodeMapper.GetInt(1388));
                string row;
                Match linkMatch;
                string href, caption;
                NameValueCollection parameters;
                int position;
                bool valid;
                string entryKey;
                ComparableRecord entry;
                foreach(Match rowMatch in rows) {
                    row = rowMatch.Groups[CodeMapper.GetInt(1392)].Value;
                    linkMatch = Regex.Match(row, StringConstants.Get(6191), (RegexOptions)CodeMapper.GetInt(1396));
                    href = string.Empty;
                    if(linkMatch.Success) {
                        href = linkMatch.Groups[CodeMapper.GetInt(1400)].Value;
                        href = WebUtility.HtmlDecode(href).Trim();
                        // The caption is the row with everything matching the strip pattern
                        // removed. It is decoded twice, here and on the next line, so that doubly
                        // escaped entities also come out as plain text.
                        caption = WebUtility.HtmlDecode(Regex.Replace(row, StringConstants.Get(6266), "", (RegexOptions)CodeMapper.GetInt(1404)));
                        caption = WebUtility.HtmlDecode(caption).Trim();
                        if(!string.IsNullOrEmpty(caption) && !string.Equals(caption, StringConstants.Get(6289))) {
                            if(!string.Equals(caption, StringConstants.Get(6306)) && !string.Equals(caption, StringConstants.Get(6333))) {
                                if(!string.IsNullOrEmpty(href)) {
                                    // Only the text after the first '?' is parsed as a query. When
                                    // there is no '?', IndexOf gives -1 and the whole href is
                                    // parsed.
                                    parameters = HttpUtility.ParseQueryString(href.Substring(href.IndexOf('?') + 1));
                                    position = CodeMapper.GetInt(1408);
                                    // If the position parameter is missing or not an integer,
                                    // TryParse sets position to zero and validity falls back to a
                                    // fixed code. Otherwise validity depends on whether the key
                                    // parameter is empty.
                                    if(!int.TryParse(parameters[StringConstants.Get(6360)], out position)) {
                                        valid = CodeMapper.GetInt(1416) != 0;
                                    }
                                    else {
                                        valid = (string.IsNullOrEmpty(parameters[StringConstants.Get(5317)]) ? 1 : 0) == CodeMapper.GetInt(1412);
                                    }
                                    if(valid && position > CodeMapper.GetInt(1420)) {
                                        entryKey = parameters[StringConstants.Get(5317)];
                                        // seenKeys serves only as a set of keys already emitted;
                                        // its values are always empty.
                                        if(!seenKeys.ContainsKey(entryKey)) {
                                            seenKeys.Add(entryKey, string.Empty);
                                            entry = default(ComparableRecord);
                                            entry.SortOrder = position;
                                            entry.Label = entryKey;
                                            entry.Detail = caption;
                                            entries.Add(entry);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Sorting uses ComparableRecord's own comparison and runs after all rows from all
                // pages are collected.
                entries.Sort();
                return entries;
            }

            /// <summary>
            /// Returns name unchanged when it is free. Otherwise it searches counter-suffixed forms
            /// built from CounterFormat.
            /// </summary>
            internal static string MakeUnique(string name, HashSet<string> taken) {
                if(!taken.Contains(name)) {
                    return name;
                }
                return FindFreeName(string.Concat(name, CounterFormat), taken);
            }

            private static string FindFreeName(string format, HashSet<string> taken) {
                string candidate = string.Format(format, CodeMapper.GetInt(1424));
                // If formatting changes nothing, the format has no placeholder, so a fixed suffix
                // is appended instead of counting.
                if(string.Equals(candidate, format)) {
                    return string.Concat(candidate, StringConstants.Get(4052));
                }
                if(!taken.Contains(candidate)) {
                    return candidate;
                }
                int low = CodeMapper.GetInt(1428);
                int high = CodeMapper.GetInt(1432);
                // Grows high by a fixed factor until it names a free candidate, moving low up to
                // each taken value it passes. This brackets the boundary without testing every
                // counter.
                while(taken.Contains(string.Format(format, high))) {
                    low = high;
                    high *= CodeMapper.GetInt(1436);
                }
                // Bisects between low and high. High is only ever set to a value whose formatted
                // name is not taken, so the name returned is always free. If the taken counters
                // have gaps, it is not necessarily the lowest free one.
                while(high != low + CodeMapper.GetInt(1444)) {
                    int middle = (high + low) / CodeMapper.GetInt(1440);
                    if(taken.Contains(string.Format(format, middle))) {
                        low = middle;
                    }
                    else {
                        high = middle;
                    }
                }
                return string.Format(format, high);
            }

        }

    }
}
