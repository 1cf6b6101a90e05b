using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using YouViewer;

namespace App {
    internal static class PlaylistFetcher {

        internal static async Task<List<ComparableRecord>> FetchPlaylistAsync(string url) {
            string allText = string.Empty;
            allText = await HttpText.GetStringAsync(url);
            string pageText = allText;
            while(true) {
                Match match;
                string pattern = StringConstants.Get(6085);
                string nextUrl = string.Empty;
                try {
                    match = Holder13.Invoke(pageText, pattern, (RegexOptions)CodeMapper.GetInt(4936), Holder562.Invoke(CodeMapper.GetDouble(4940)));
                    if(SharedHolder085.Invoke(match)) {
                        string found = SharedHolder57.Invoke(Holder19.Invoke(Holder58.Invoke(match), CodeMapper.GetInt(4948)));
                        nextUrl = SharedHolder058.Invoke(found);
                    }
                }
                catch(RegexMatchTimeoutException) {
                }
                if(DefaultHolder086.Invoke(nextUrl)) {
                    break;
                }
                nextUrl = Holder152.Invoke(AppSettings.listNextUrl, nextUrl);
                pageText = string.Empty;
                try {
                    string pageJson = await HttpText.GetStringAsync(nextUrl);
                    PlayListJsonObject page = DeserializeJson<PlayListJsonObject>(pageJson);
                    pageText = SharedHolder42.Invoke(page);
                    allText = Holder152.Invoke(allText, SharedHolder20.Invoke(page));
                }
                catch(Exception) {
                    throw;
                }
            }
            return PlaylistParser.ParseEntries(allText);
        }

        internal static List<ComparableRecord> FetchPlaylist(string url) {
            string allText = string.Empty;
            allText = HttpText.GetString(url);
            string pageText = allText;
            while(true) {
                Match match;
                string pattern = StringConstants.Get(6085);
                string nextUrl = string.Empty;
                try {
                    match = Holder13.Invoke(pageText, pattern, (RegexOptions)CodeMapper.GetInt(1372), Holder562.Invoke(CodeMapper.GetDouble(1376)));
                    if(SharedHolder085.Invoke(match)) {
                        nextUrl = SharedHolder058.Invoke(SharedHolder57.Invoke(Holder19.Invoke(Holder58.Invoke(match), CodeMapper.GetInt(1384))));
                    }
                }
                catch(RegexMatchTimeoutException) {
                }
                if(DefaultHolder086.Invoke(nextUrl)) {
                    break;
                }
                nextUrl = Holder152.Invoke(AppSettings.listNextUrl, nextUrl);
                pageText = string.Empty;
                try {
                    string pageJson = HttpText.GetString(nextUrl);
                    PlayListJsonObject page = DeserializeJson<PlayListJsonObject>(pageJson);
                    pageText = SharedHolder42.Invoke(page);
                    allText = Holder152.Invoke(allText, SharedHolder20.Invoke(page));
                }
                catch(Exception) {
                    throw;
                }
            }
            return PlaylistParser.ParseEntries(allText);
        }

        internal static string SerializeToJson<T>(T value) {
            DataContractJsonSerializer serializer = InstanceHolder38.Invoke(typeof(T));
            MemoryStream stream = Holder136.Invoke();
            Holder130.Invoke(serializer, stream, value);
            string json = Holder134.Invoke(DefaultHolder033.Invoke(), SharedHolder016.Invoke(stream));
            Holder392.Invoke(stream);
            return json;
        }

        internal static T DeserializeJson<T>(string json) {
            DataContractJsonSerializer serializer = InstanceHolder38.Invoke(typeof(T));
            MemoryStream stream = Holder64.Invoke(SharedHolder071.Invoke(DefaultHolder033.Invoke(), json));
            T result = (T)Holder232.Invoke(serializer, stream);
            return result;
        }

        private static class PlaylistParser {
            private static string CounterFormat = StringConstants.Get(4370);

            internal static List<ComparableRecord> ParseEntries(string html) {
                List<ComparableRecord> entries = InstanceHolder63.Invoke();
                Dictionary<string, string> seenKeys = Holder87.Invoke();
                MatchCollection rows = Holder872.Invoke(html, StringConstants.Get(6160), (RegexOptions)CodeMapper.GetInt(1388));
                string row;
                Match linkMatch;
                string href, caption;
                NameValueCollection parameters;
                int position;
                bool valid;
                string entryKey;
                ComparableRecord entry;
                foreach(Match rowMatch in rows) {
                    row = Holder115.Invoke(Holder19.Invoke(Holder58.Invoke(rowMatch), CodeMapper.GetInt(1392)));
                    linkMatch = InstanceHolder98.Invoke(row, StringConstants.Get(6191), (RegexOptions)CodeMapper.GetInt(1396));
                    href = string.Empty;
                    if(SharedHolder085.Invoke(linkMatch)) {
                        href = Holder115.Invoke(Holder19.Invoke(Holder58.Invoke(linkMatch), CodeMapper.GetInt(1400)));
                        href = Holder132.Invoke(SharedHolder058.Invoke(href));
                        caption = SharedHolder058.Invoke(Holder532.Invoke(row, StringConstants.Get(6266), "", (RegexOptions)CodeMapper.GetInt(1404)));
                        caption = Holder132.Invoke(SharedHolder058.Invoke(caption));
                        if(!DefaultHolder086.Invoke(caption) && !SharedHolder034.Invoke(caption, StringConstants.Get(6289))) {
                            if(!SharedHolder034.Invoke(caption, StringConstants.Get(6306)) && !SharedHolder034.Invoke(caption, StringConstants.Get(6333))) {
                                if(!DefaultHolder086.Invoke(href)) {
                                    parameters = DefaultHolder025.Invoke(href);
                                    position = CodeMapper.GetInt(1408);
                                    if(!DefaultHolder137.Invoke(SharedHolder45.Invoke(parameters, StringConstants.Get(6360)), ref position)) {
                                        valid = CodeMapper.GetInt(1416) != 0;
                                    }
                                    else {
                                        valid = (DefaultHolder086.Invoke(SharedHolder45.Invoke(parameters, StringConstants.Get(5317))) ? 1 : 0) == CodeMapper.GetInt(1412);
                                    }
                                    if(valid && position > CodeMapper.GetInt(1420)) {
                                        entryKey = SharedHolder45.Invoke(parameters, StringConstants.Get(5317));
                                        if(!SharedHolder87.Invoke(seenKeys, entryKey)) {
                                            SharedHolder88.Invoke(seenKeys, entryKey, string.Empty);
                                            entry = default(ComparableRecord);
                                            entry.SortOrder = position;
                                            entry.Label = entryKey;
                                            entry.Detail = caption;
                                            SharedHolder07.Invoke(entries, entry);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                Holder116.Invoke(entries);
                return entries;
            }

            internal static string MakeUnique(string name, HashSet<string> taken) {
                if(!SharedHolder056.Invoke(taken, name)) {
                    return name;
                }
                return FindFreeName(Holder152.Invoke(name, CounterFormat), taken);
            }

            private static string FindFreeName(string format, HashSet<string> taken) {
                string candidate = DefaultHolder069.Invoke(format, CodeMapper.GetInt(1424));
                if(DefaultHolder108.Invoke(candidate, format)) {
                    return Holder152.Invoke(candidate, StringConstants.Get(4052));
                }
                if(!SharedHolder056.Invoke(taken, candidate)) {
                    return candidate;
                }
                int low = CodeMapper.GetInt(1428);
                int high = CodeMapper.GetInt(1432);
                while(SharedHolder056.Invoke(taken, DefaultHolder069.Invoke(format, high))) {
                    low = high;
                    high *= CodeMapper.GetInt(1436);
                }
                while(high != low + CodeMapper.GetInt(1444)) {
                    int middle = (high + low) / CodeMapper.GetInt(1440);
                    if(SharedHolder056.Invoke(taken, DefaultHolder069.Invoke(format, middle))) {
                        low = middle;
                    }
                    else {
                        high = middle;
                    }
                }
                return DefaultHolder069.Invoke(format, high);
            }

        }

    }
}
