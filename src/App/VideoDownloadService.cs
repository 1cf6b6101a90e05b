/*
 * Runs a download worker loop. Each pass waits a random delay, then claims one video from the main
 * view model under a static lock, choosing only videos whose status is accepted. It resolves the
 * video's stream and output path, then streams the bytes to disk with resume, progress and speed
 * updates. PrepareDownloadAsync sets the currentVideo fields (DownloadUrl, FilePath, StreamInfo)
 * that the download step reads afterwards. Failures set a retry status, which later passes pick up
 * until RetryCount reaches the limit. Helpers clean titles and find a free numbered file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Net;
using System.IO;
using YouViewer;

namespace App {
    internal sealed class VideoDownloadService {

        /// <summary>
        /// The video claimed by the current pass. It is shared by DownloadVideoAsync,
        /// PrepareDownloadAsync and IsVideoItem, so two concurrent runs of DownloadVideoAsync on
        /// one instance would overwrite each other's value.
        /// </summary>
        private VideoInfoViewModel currentVideo;

        public VideoDownloadService() {

        }

        private static MainViewModel mainViewModel = MainViewModel.GetInstance();

        /// <summary>
        /// Static, so claims from every instance of this service serialize on the same object.
        /// </summary>
        private static readonly object syncRoot = new object();

        private static Random random = new Random();

        /// <summary>
        /// A format pattern that GetAvailablePath inserts into a path. NextFreeFileName fills it
        /// with a number through string.Format.
        /// </summary>
        private static string copySuffixPattern = StringConstants.Get(4370);

        private static int GetRandomDelay() {
            // random.Next(n) returns 0 to n−1, so each wait is shorter than the mapped maximum in
            // milliseconds.
            return random.Next(CodeMapper.GetInt(920));
        }

        /// <summary>
        /// Fills Title, DownloadUrl, StreamInfo and, when empty, FilePath of currentVideo. Any
        /// exception here (no titled item, no candidate, unparsable quality) propagates to
        /// DownloadVideoAsync, which marks the video failed.
        /// </summary>
        private async Task PrepareDownloadAsync() {
            IEnumerable<DownloadItem> items = ItemQuery.Fetch(AppSettings.youtubeUrl + currentVideo.VideoId, CodeMapper.GetInt(4736) != 0);
            // First throws when no item has a usable title, which ends preparation through the
            // caller's catch.
            DownloadItem first = items.First(HasUsableTitle);
            currentVideo.Title = first.Title;
            // The path is built as folder, then the Get(3980) string, then an optional prefix
            // joined by Get(18294), then the cleaned title, then an extension part chosen by
            // quality.
            string path = currentVideo.OutputFolder + StringConstants.Get(3980);
            if (string.IsNullOrEmpty(currentVideo.FilePrefix)) {
                path = path + CleanTitle(currentVideo.Title);
            }
            else {
                path = string.Concat(path, currentVideo.FilePrefix, StringConstants.Get(18294), CleanTitle(currentVideo.Title));
            }
            // Where is lazy. IsVideoItem reads currentVideo.Extension only when the sequence is
            // enumerated below, still within this call.
            IEnumerable<DownloadItem> candidates;
            if (currentVideo.Quality.Equals(StringConstants.Get(4704))) {
                path = path + StringConstants.Get(4358);
                candidates = items.Where(IsAudioItem);
            }
            else {
                path = string.Concat(path, StringConstants.Get(4367), currentVideo.Extension);
                candidates = items.Where(IsVideoItem);
            }
            // An existing FilePath is kept, so a retry or a resumed download writes to the same
            // file rather than to a new numbered copy.
            if (string.IsNullOrEmpty(currentVideo.FilePath)) {
                currentVideo.FilePath = GetAvailablePath(path);
            }
            DownloadItem chosen = null;
            if (currentVideo.Quality.Equals(StringConstants.Get(4516))) {
                // OrderBy is stable, so among equal top resolutions Last takes the one listed
                // last.
                chosen = candidates.OrderBy(x => x.Resolution).Last();
            }
            else {
                IEnumerable<int> resolutions = candidates.OrderBy(x => x.Resolution).Select(x => x.Resolution);
                string quality = currentVideo.Quality;
                int offset = CodeMapper.GetInt(4740);
                if (!quality.Equals(StringConstants.Get(4704))) {
                    // int.Parse throws on non-numeric text, and the caller treats that as a
                    // failure.
                    offset = int.Parse(quality.Substring(CodeMapper.GetInt(4744), quality.Length - CodeMapper.GetInt(4748)));
                }
                // Keeps the resolution closest to offset, and on a tie takes b, the later and not
                // lower value. Example: 360, 720 and 1080 with offset 800 keeps 720 (distance 80
                // against 280). With 700 and 900 it keeps 900. Aggregate throws on an empty
                // sequence.
                int target = resolutions.Aggregate((a, b) => Math.Abs(a - offset) >= Math.Abs(b - offset) ? b : a);
                // FirstOrDefault takes the earliest candidate at that resolution.
                chosen = candidates.FirstOrDefault(x => x.Resolution == target);
            }
            currentVideo.DownloadUrl = chosen.Url;
            if (chosen.HasExtraInfo) {
                currentVideo.StreamInfo = ItemQuery.Combine(chosen.ExtraInfo, chosen.Info);
            }
            else {
                currentVideo.StreamInfo = chosen.Info;
            }
        }

        /// <summary>
        /// Loops until cancellation. Each pass claims at most one video and handles it fully before
        /// the next delay.
        /// </summary>
        internal async Task DownloadVideoAsync() {
            do {
                await Task.Delay(GetRandomDelay());
                // shouldRetry is reassigned only when a video is claimed. The pass goes past the
                // check below only when it is true.
                bool shouldRetry = CodeMapper.GetInt(4776) != 0;
                lock (syncRoot) {
                    if (!DownloadScheduler.CancelSource.Token.IsCancellationRequested) {
                        foreach (VideoInfoViewModel video in mainViewModel.Videos) {
                            // The first video in Videos order that matches wins. The failure
                            // status qualifies only below AppSettings.GLOBAL_RETRY_LIMIT, and each
                            // such claim increments RetryCount, so the video stops being picked at
                            // the limit.
                            if (video.Status.Equals(StringConstants.Get(6374))
                                || video.Status.Equals(StringConstants.Get(17991))
                                || (video.Status.Equals(StringConstants.Get(18299)) && video.RetryCount < AppSettings.GLOBAL_RETRY_LIMIT)) {
                                currentVideo = video;
                                if (video.Status.Equals(StringConstants.Get(18299))) {
                                    video.RetryCount = video.RetryCount + CodeMapper.GetInt(4784);
                                }
                                currentVideo.CanDelete = CodeMapper.GetInt(4788) != 0;
                                // The status changes before the lock is released, so the next scan
                                // sees the claim.
                                currentVideo.Status = StringConstants.Get(2760);
                                shouldRetry = CodeMapper.GetInt(4792) != 0;
                                break;
                            }
                        }
                    }
                }
                if (!shouldRetry || DownloadScheduler.CancelSource.Token.IsCancellationRequested) {
                    continue;
                }
                try {
                    await PrepareDownloadAsync();
                }
                catch (Exception) {
                    // The retry status lets a later pass claim this video again while it is under
                    // the limit.
                    currentVideo.Status = StringConstants.Get(18299);
                    currentVideo.CanDelete = CodeMapper.GetInt(4812) != 0;
                    continue;
                }
                // The transfer runs only when the status is neither the value set after a
                // completed transfer nor the failure value.
                if (!currentVideo.Status.Equals(StringConstants.Get(18312))) {
                    if (!currentVideo.Status.Equals(StringConstants.Get(18299))) {
                        try {
                            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(currentVideo.DownloadUrl);
                            // To resume, the length of an existing file becomes the start
                            // position, and a Range request from that byte asks for the rest.
                            long position = CodeMapper.GetInt(4816);
                            if (File.Exists(currentVideo.FilePath)) {
                                FileInfo existing = new FileInfo(currentVideo.FilePath);
                                position = existing.Length;
                                if (position > CodeMapper.GetInt(4820)) {
                                    request.AddRange(position);
                                }
                            }
                            using (WebResponse response = request.GetResponse())
                            using (Stream input = response.GetResponseStream()) {
                                // The file is positioned at the resume offset so that new bytes
                                // follow those already on disk.
                                using (FileStream output = new FileStream(currentVideo.FilePath, (FileMode)CodeMapper.GetInt(4824), (FileAccess)CodeMapper.GetInt(4828))) {
                                    if (position > CodeMapper.GetInt(4832)) {
                                        output.Seek(position, (SeekOrigin)CodeMapper.GetInt(4836));
                                    }
                                    byte[] buffer = new byte[CodeMapper.GetInt(4840)];
                                    if (currentVideo.TotalSize <= CodeMapper.GetInt(4844)) {
                                        // For a range request, ContentLength counts only the
                                        // remaining bytes, so adding position gives the full size:
                                        // 4,000,000 bytes on disk plus 6,000,000 remaining gives
                                        // 10,000,000. This is done only while TotalSize is at or
                                        // below the mapped threshold.
                                        currentVideo.TotalSize = position + response.ContentLength;
                                    }
                                    int bytesSinceTick = CodeMapper.GetInt(4848);
                                    DateTime tickStart = DateTime.Now;
                                    int read;
                                    // Cancellation is checked before each read, so it takes effect
                                    // after the current buffer has been written.
                                    while (!DownloadScheduler.CancelSource.Token.IsCancellationRequested
                                           && (read = input.Read(buffer, CodeMapper.GetInt(4884), buffer.Length)) > CodeMapper.GetInt(4888)) {
                                        output.Write(buffer, CodeMapper.GetInt(4852), read);
                                        position += read;
                                        bytesSinceTick += read;
                                        currentVideo.Progress = (int)(position * CodeMapper.GetDouble(4856) / currentVideo.TotalSize * CodeMapper.GetDouble(4864));
                                        TimeSpan elapsed = DateTime.Now - tickStart;
                                        int elapsedMs = (int)elapsed.TotalMilliseconds;
                                        // Speed is recomputed only after more than
                                        // AppSettings.TIME_INTERVAL_QUEQUE_MANAGER_SCAN
                                        // milliseconds. It comes from the bytes since the last
                                        // update, divided by a mapped factor and the elapsed
                                        // milliseconds; then the counter and the clock restart.
                                        if (elapsedMs > AppSettings.TIME_INTERVAL_QUEQUE_MANAGER_SCAN) {
                                            currentVideo.Speed = (int)(bytesSinceTick / CodeMapper.GetDouble(4872) / elapsedMs);
                                            bytesSinceTick = CodeMapper.GetInt(4880);
                                            tickStart = DateTime.Now;
                                        }
                                    }
                                    // A cancelled download gets a status that the claim loop
                                    // accepts, so a later run resumes from the partial file. The
                                    // return leaves the whole loop.
                                    if (DownloadScheduler.CancelSource.Token.IsCancellationRequested) {
                                        currentVideo.Status = StringConstants.Get(6374);
                                        currentVideo.CanDelete = CodeMapper.GetInt(4892) != 0;
                                        return;
                                    }
                                    currentVideo.Status = StringConstants.Get(18312);
                                    currentVideo.CanDelete = CodeMapper.GetInt(4896) != 0;
                                }
                                // Conversion runs after the output FileStream is disposed, so the
                                // written file is closed before SaveJob uses it.
                                if (currentVideo.Extension.Equals(StringConstants.Get(4697))) {
                                    if (currentVideo.Quality.Equals(StringConstants.Get(4704))) {
                                        string sourcePath = currentVideo.FilePath;
                                        // The target path is the source path cut by a mapped start
                                        // and trim count, with Get(4697) appended.
                                        string targetPath = sourcePath.Substring(CodeMapper.GetInt(4900), sourcePath.Length - CodeMapper.GetInt(4904)) + StringConstants.Get(4697);
                                        ConvertFile(sourcePath, targetPath);
                                        // Deletion happens only after ConvertFile returns. A
                                        // conversion exception skips it and reaches the outer
                                        // catch, which replaces the completion status with the
                                        // failure status. An IOException on delete is ignored and
                                        // the source file stays.
                                        if (File.Exists(sourcePath)) {
                                            try {
                                                File.Delete(sourcePath);
                                            }
                                            catch (IOException) {
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception) {
                            currentVideo.Status = StringConstants.Get(18299);
                            currentVideo.CanDelete = CodeMapper.GetInt(4908) != 0;
                        }
                    }
                }
            }
            while (!DownloadScheduler.CancelSource.Token.IsCancellationRequested);
        }

        /// <summary>
        /// Applies the replacements in order, then MakeSafeFileName. The first replacement removes
        /// the string that PrepareDownloadAsync places between the folder and the name.
        /// </summary>
        private static string CleanTitle(string title) {
            string cleaned = title
                .Replace(StringConstants.Get(3980), "")
                .Replace(StringConstants.Get(3983), "")
                .Replace(StringConstants.Get(3986), StringConstants.Get(3989))
                .Replace(StringConstants.Get(3992), StringConstants.Get(4003))
                .Replace(StringConstants.Get(4006), StringConstants.Get(4003))
                .Replace(StringConstants.Get(4019), StringConstants.Get(4003))
                .Replace(StringConstants.Get(4022), StringConstants.Get(4031))
                .Replace(StringConstants.Get(4034), StringConstants.Get(4043))
                .Replace(StringConstants.Get(4046), StringConstants.Get(3989))
                .Replace(StringConstants.Get(4049), StringConstants.Get(4052))
                .Replace(StringConstants.Get(4055), StringConstants.Get(3989))
                .Replace(StringConstants.Get(4066), StringConstants.Get(4052));
            return MakeSafeFileName(cleaned);
        }

        private static string MakeSafeFileName(string name) {
            // Regex.Escape lets the invalid characters sit inside the formatted pattern as
            // literals.
            string invalidChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
            string invalidPattern = string.Format(StringConstants.Get(4077), invalidChars);
            string[] reservedWords = new string[] {
                StringConstants.Get(4090),
                StringConstants.Get(4097),
                StringConstants.Get(4104),
                StringConstants.Get(4111),
                StringConstants.Get(4124),
                StringConstants.Get(4131),
                StringConstants.Get(4140),
                StringConstants.Get(4149),
                StringConstants.Get(4158),
                StringConstants.Get(4167),
                StringConstants.Get(4176),
                StringConstants.Get(4185),
                StringConstants.Get(4194),
                StringConstants.Get(4203),
                StringConstants.Get(4212),
                StringConstants.Get(4221),
                StringConstants.Get(4230),
                StringConstants.Get(4239),
                StringConstants.Get(4248),
                StringConstants.Get(4257),
                StringConstants.Get(4266),
                StringConstants.Get(4275),
                StringConstants.Get(4284),
                StringConstants.Get(4293),
                StringConstants.Get(4302)
            };
            string result = Regex.Replace(name, invalidPattern, StringConstants.Get(4311));
            // Reserved words are matched against text that has already had its invalid characters
            // replaced, each through its own pattern with mapped RegexOptions.
            foreach (string reservedWord in reservedWords) {
                string reservedPattern = string.Format(StringConstants.Get(4314), reservedWord);
                result = Regex.Replace(result, reservedPattern, StringConstants.Get(4327), (RegexOptions)CodeMapper.GetInt(1040));
            }
            return result;
        }

        private static string GetAvailablePath(string path) {
            // When no file exists at the path, it is returned unchanged.
            if (!File.Exists(path)) {
                return path;
            }
            // Braces are doubled so that string.Format in NextFreeFileName keeps them literal:
            // "a{1}.mp4" becomes "a{{1}}.mp4" and formats back to "a{1}.mp4".
            path = path.Replace("{", "{{").Replace("}", "}}");
            if (Path.HasExtension(path)) {
                // The copy suffix goes before the last occurrence of the extension, or at the end
                // when there is none.
                return NextFreeFileName(path.Insert(path.LastIndexOf(Path.GetExtension(path)), copySuffixPattern));
            }
            return NextFreeFileName(path + copySuffixPattern);
        }

        private static string NextFreeFileName(string pattern) {
            string candidate = string.Format(pattern, CodeMapper.GetInt(1048));
            // An unchanged result means the pattern has no placeholder, so a constant is appended
            // instead of probing.
            if (candidate == pattern) {
                return candidate + StringConstants.Get(4052);
            }
            if (!File.Exists(candidate)) {
                return candidate;
            }
            int lower = CodeMapper.GetInt(1052);
            int upper = CodeMapper.GetInt(1056);
            // Upper grows by a mapped factor while its file exists, and lower keeps the last taken
            // index.
            while (File.Exists(string.Format(pattern, upper))) {
                lower = upper;
                upper *= CodeMapper.GetInt(1060);
            }
            // Bisection keeps lower on a taken index and upper on a free one until they are a
            // mapped distance apart. If the numbering has gaps, the result is a free index but not
            // necessarily the smallest.
            while (upper != lower + CodeMapper.GetInt(1068)) {
                int middle = (upper + lower) / CodeMapper.GetInt(1064);
                if (File.Exists(string.Format(pattern, middle))) {
                    lower = middle;
                }
                else {
                    upper = middle;
                }
            }
            return string.Format(pattern, upper);
        }

        private static void ConvertFile(string source, string target) {
            SaveJob job = new SaveJob(source, target);
            // The finally disposes the job even when Run throws, and the exception still reaches
            // the download catch.
            try {
                job.Run();
            }
            finally {
                if (job != null) {
                    job.Dispose();
                }
            }
        }

        private static bool HasUsableTitle(DownloadItem item) {
            // True when the emptiness flag (1 for a null or empty title) equals the mapped value.
            return (string.IsNullOrEmpty(item.Title) ? 1 : 0) == CodeMapper.GetInt(1072);
        }

        private static bool IsAudioItem(DownloadItem item) {
            // A match needs a non-null Extension equal to the suffix added to audio paths, a
            // non-adaptive item, and Kind equal to a mapped value. Every other item gets the
            // mapped default.
            if (item.Extension != null) {
                if (item.Extension.Equals(StringConstants.Get(4358))) {
                    if (!item.IsAdaptive) {
                        return (int)item.Kind == CodeMapper.GetInt(1076);
                    }
                }
            }
            return CodeMapper.GetInt(1080) != 0;
        }

        /// <summary>
        /// An instance method because it compares against the video-path suffix built from
        /// currentVideo.Extension, so currentVideo must be set before enumeration.
        /// </summary>
        private bool IsVideoItem(DownloadItem item) {
            if (item.Extension != null) {
                if (item.Extension.Equals(StringConstants.Get(4367) + currentVideo.Extension)) {
                    if (!item.IsAdaptive) {
                        return (int)item.Kind == CodeMapper.GetInt(1084);
                    }
                }
            }
            return CodeMapper.GetInt(1088) != 0;
        }
    }
}
