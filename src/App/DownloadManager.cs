/*
 * Picks one item from a sequence and saves it to a local file while printing progress to the
 * console. DownloadFromQuery fetches items through ItemQuery and passes them to
 * DownloadMatchingItem. DownloadBestItem instead runs a JobRunner, which raises two progress
 * events. FileDownloadJob copies an HTTP response into the save path chunk by chunk and raises
 * ProgressChanged after each chunk. It stops early once a handler sets Cancel on the event
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace App
{
    sealed class DownloadManager
    {
        private static void DownloadBestItem(IEnumerable<DownloadItem> items)
        {
            // First throws InvalidOperationException when no item is available, so an empty
            // sequence stops here before any file is created.
            var item = (from c in items where c.IsAvailable orderby c.AudioBitrate descending select c).First();

            var fileNameAndSavePath = Path.Combine(Environment.GetFolderPath((Environment.SpecialFolder)CodeMapper.GetInt32(3132)), string.Concat(item.Title, item.Extension));
            var runner = new JobRunner(item, fileNameAndSavePath, default(int?));

            runner.ProgressChanged += (sender, e) => Console.WriteLine(e.ProgressPercentage * CodeMapper.GetDouble(3140));
            // The save phase prints an offset plus a scaled percentage, both read from CodeMapper.
            runner.SaveProgressChanged += (sender, e) => Console.WriteLine(CodeMapper.GetDouble(3148) + e.ProgressPercentage * CodeMapper.GetDouble(3156));
            runner.Execute();
        }

        private static void DownloadMatchingItem(IEnumerable<DownloadItem> items)
        {
            // Items whose Kind equals the mapped code must also match the mapped resolution; every
            // other item passes or fails together, depending on whether the third mapped value is
            // nonzero.
            var item = (from c in items where (int)c.Kind == CodeMapper.GetInt32(3164) ? c.Resolution == CodeMapper.GetInt32(3168) : CodeMapper.GetInt32(3172) != 0 select c).First();

            var fileNameAndSavePath = Path.Combine(StringConstants.Get(17401), string.Concat(item.Title, item.SecondaryExtension));
            var job = new FileDownloadJob(item, fileNameAndSavePath, default(int?));
            job.ProgressChanged += (sender, e) => Console.WriteLine(e.ProgressPercentage);
            job.Execute();
        }

        private static void DownloadFromQuery()
        {
            var items = ItemQuery.Fetch(StringConstants.Get(17414), CodeMapper.GetInt32(3136) != 0);
            DownloadMatchingItem(items);
        }
    }

    /// <summary>
    /// Carries one progress reading to handlers; a handler may set Cancel, and the raising job
    /// reads it back after the call returns.
    /// </summary>
    sealed class DownloadProgressEventArgs : EventArgs
    {
        double progressPercentage;
        bool cancel;

        internal DownloadProgressEventArgs(double progressPercentage)
        {
            this.ProgressPercentage = progressPercentage;
        }

        internal bool Cancel
        {
            get
            {
                return this.cancel;
            }
            set
            {
                this.cancel = value;
            }
        }

        internal double ProgressPercentage
        {
            get
            {
                return this.progressPercentage;
            }
            set
            {
                this.progressPercentage = value;
            }
        }
    }

    sealed class FileDownloadJob : DownloadJobBase
    {
        internal FileDownloadJob(DownloadItem item, string savePath, int? byteLimit = default(int?)) : base(item, savePath, byteLimit)
        {
        }

        internal event EventHandler<DownloadProgressEventArgs> ProgressChanged;

        internal override void Execute()
        {
            int bytesRead;
            this.OnStarted(EventArgs.Empty);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.Item.Url);
            // A byte limit makes the request ask for a byte range; without a limit the whole body
            // is fetched.
            if (this.BytesToDownload.HasValue)
            {
                request.AddRange(CodeMapper.GetInt32(3176), this.BytesToDownload.Value - CodeMapper.GetInt32(3180));
            }
            using (WebResponse response = request.GetResponse())
            using (var responseStream = response.GetResponseStream())
            using (var fileStream = new FileStream(this.SavePath, (FileMode)CodeMapper.GetInt32(3184), (FileAccess)CodeMapper.GetInt32(3188)))
            {
                var buffer = new byte[CodeMapper.GetInt32(3192)];
                var cancelled = CodeMapper.GetInt32(3196) != 0;
                // The loop ends when Read returns no more than the mapped threshold, or after a
                // handler cancels; chunks already written stay in the file.
                for (var totalBytes = CodeMapper.GetInt32(3200); !cancelled && (bytesRead = responseStream.Read(buffer, CodeMapper.GetInt32(3228), buffer.Length)) > CodeMapper.GetInt32(3232);)
                {
                    fileStream.Write(buffer, CodeMapper.GetInt32(3204), bytesRead);
                    totalBytes += bytesRead;
                    // Progress is the running byte total over the response's ContentLength, scaled
                    // by two mapped factors, and is computed even with no handler attached.
                    var progressArgs = new DownloadProgressEventArgs(totalBytes * CodeMapper.GetDouble(3208) / response.ContentLength * CodeMapper.GetDouble(3216));
                    if (this.ProgressChanged != null)
                    {
                        this.ProgressChanged(this, progressArgs);
                        if (progressArgs.Cancel)
                            cancelled = CodeMapper.GetInt32(3224) != 0;
                    }
                }
            }
            // Raised after the streams are disposed, including after a cancel, so it marks the end
            // of the job rather than a full download.
            OnCompleted(EventArgs.Empty);
        }
    }
}
