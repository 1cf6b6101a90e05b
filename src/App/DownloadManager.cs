using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace App
{
    sealed class DownloadScheduler2
    {
        private static void DownloadBestItem(IEnumerable<DownloadItem> items)
        {
            var item = (from c in items where c.IsAvailable orderby SharedHolder063.Call(c) descending select c).First();

            var fileNameAndSavePath = InstanceHolder42.Invoke(Holder12.Invoke((Environment.SpecialFolder)CodeMapper.GetInt32(3132)), Holder152.Invoke(SharedDefaultHolder004.Call(item), item.Extension));
            var runner = new JobRunner(item, fileNameAndSavePath, default(int?));

            runner.ProgressChanged += (sender, e) => SingletonHolder91.Invoke(Holder20.Call(e) * CodeMapper.GetDouble(3140));
            runner.SaveProgressChanged += (sender, e) => SingletonHolder91.Invoke(CodeMapper.GetDouble(3148) + Holder20.Call(e) * CodeMapper.GetDouble(3156));
            runner.Execute();
        }

        private static void DownloadMatchingItem(IEnumerable<DownloadItem> items)
        {
            var item = (from c in items where (int)SingletonSharedHolder74.Call(c) == CodeMapper.GetInt32(3164) ? Holder812.Call(c) == CodeMapper.GetInt32(3168) : CodeMapper.GetInt32(3172) != 0 select c).First();

            var fileNameAndSavePath = InstanceHolder42.Invoke(StringConstants.Get(17401), Holder152.Invoke(SharedDefaultHolder004.Call(item), item.SecondaryExtension));
            var job = new FileDownloadJob(item, fileNameAndSavePath, default(int?));
            job.ProgressChanged += (sender, e) => SingletonHolder91.Invoke(Holder20.Call(e));
            job.Execute();
        }

        private static void DownloadFromQuery()
        {
            var items = ItemQuery.Fetch(StringConstants.Get(17414), CodeMapper.GetInt32(3136) != 0);
            DownloadMatchingItem(items);
        }
    }

    sealed class DownloadProgressEventArgs : EventArgs
    {
        double progressPercentage;
        bool cancel;

        internal DownloadProgressEventArgs(double progressPercentage)
        {
            InstanceHolder73.Invoke(this, progressPercentage);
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
            HttpWebRequest request = (HttpWebRequest)DefaultHolder111.Invoke(Holder133.Call(SingletonHolder75.Invoke(this)));
            int? byteLimit = DefaultHolder128.Invoke(this);
            if (DefaultHolder131.Invoke(ref byteLimit))
            {
                int? rangeLimit = DefaultHolder128.Invoke(this);
                SharedHolder123.Call(request, CodeMapper.GetInt32(3176), InstanceHolder109.Invoke(ref rangeLimit) - CodeMapper.GetInt32(3180));
            }
            using (WebResponse response = InstanceHolder36.Call(request))
            using (var responseStream = SharedHolder122.Call(response))
            using (var fileStream = Holder42.Invoke(InstanceHolder44.Invoke(this), (FileMode)CodeMapper.GetInt32(3184), (FileAccess)CodeMapper.GetInt32(3188)))
            {
                var buffer = new byte[CodeMapper.GetInt32(3192)];
                var cancelled = (byte)CodeMapper.GetInt32(3196) != 0;
                for (var totalBytes = CodeMapper.GetInt32(3200); !cancelled && (bytesRead = SharedHolder16.Call(responseStream, buffer, CodeMapper.GetInt32(3228), buffer.Length)) > CodeMapper.GetInt32(3232);)
                {
                    Holder35.Call(fileStream, buffer, CodeMapper.GetInt32(3204), bytesRead);
                    totalBytes += bytesRead;
                    var progressArgs = new DownloadProgressEventArgs(totalBytes * CodeMapper.GetDouble(3208) / InstanceHolder34.Call(response) * CodeMapper.GetDouble(3216));
                    if (this.ProgressChanged != null)
                    {
                        Holder95.Call(this.ProgressChanged, this, progressArgs);
                        if (Holder44.Call(progressArgs))
                            cancelled = (byte)CodeMapper.GetInt32(3224) != 0;
                    }
                }
            }
            OnCompleted(EventArgs.Empty);
        }
    }
}
