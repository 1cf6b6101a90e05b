/*
 * Runs a pool of download workers plus one monitor task, and saves and restores the shared video
 * list between sessions. StartWorkers makes a new cancellation source and launches one
 * VideoDownloadService per configured downloader. It also starts a queue scan that keeps summing
 * the speeds of downloading videos into TotalSpeed. StopWorkers cancels that source, waits for
 * every task, then marks videos still shown as downloading as stopped. LoadVideos and SaveVideos
 * move the view model's Videos collection to and from a binary file, each holding SyncRoot while
 * it touches the collection, and report failures in a message box instead of throwing.
 */
using System;
using YouViewer;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Collections.ObjectModel;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.CompilerServices;


namespace App
{
    internal sealed class DownloadScheduler
    {
        #region Downloader

        static Task[] Workers;
        #region cancele token
        internal static CancellationTokenSource CancelSource;
        #endregion
        #region item

        /// <summary>
        /// Cached when the type is first used, then reused by LoadVideos and SaveVideos; the other
        /// methods call GetInstance each time.
        /// </summary>
        private static MainViewModel ViewModel = MainViewModel.GetInstance();

        #endregion

        #region singleton
        /// <summary>
        /// Holds no instance state; all work is done through the static members.
        /// </summary>
        internal static readonly DownloadScheduler SharedInstance = new DownloadScheduler();

        private DownloadScheduler()
        {
        }

        internal static DownloadScheduler Instance
        {
            get
            {
                return SharedInstance;
            }
        }

        /// <summary>
        /// Shared lock taken by LoadVideos and SaveVideos, so one cannot read Videos while the
        /// other is filling it.
        /// </summary>
        static readonly object SyncRoot = new object();
        #endregion

        #region startDownloader
        internal static void StartWorkers()
        {
            // One slot per downloader plus one for the scanner: with 3 downloaders, slots 0 to 2
            // hold download tasks and slot 3 the queue scan.
            Workers = new Task[AppSettings.DownloaderCount + 1];

            // Must exist before the scan task runs, because ScanQueue checks
            // DownloadScheduler.CancelSource after each pass.
            CancelSource = new CancellationTokenSource();

            for (var i = 1; i <= AppSettings.DownloaderCount; i += 1)
            {
                Workers[i - 1] = Task.Run(() =>
                    {
                        var _downloader = new VideoDownloadService();
                        return _downloader.DownloadVideoAsync();
                    });
            }

            Workers[AppSettings.DownloaderCount] = Task.Run(
               () =>
               {
                   return ScanQueue();
               });

            // Set once the tasks are launched; StopWorkers clears it only after all of them have
            // ended.
            MainViewModel.isPlay = true;

        }
        #endregion

        #region stopDownloader
        /// <summary>
        /// If the workers were never started, nothing is cancelled or awaited, but videos are still
        /// relabelled.
        /// </summary>
        internal static void StopWorkers()
        {
            if (Workers != null)
            {
                if (Workers.Length > 0)
                {
                    CancelSource.Cancel();
                    // Blocks the calling thread until every downloader and the scanner have
                    // finished.
                    Task.WaitAll(Workers);
                    MainViewModel.isPlay = false;
                }
            }

            foreach (var video in MainViewModel.GetInstance().Videos)
            {
                if (video.Status == "Downloading")
                {
                    video.Status = "Stopped";
                }
            }
        }
        #endregion

        #region queque manager
        /// <summary>
        /// The do-while runs at least one pass. Cancellation is checked only after each delay, so
        /// stopping can wait up to one interval. The setting is in seconds: 2 gives a 2000 ms
        /// delay.
        /// </summary>
        static async Task ScanQueue()
        {

            do
            {
                // Only videos marked "Downloading" count: two at 100 and 250 give a TotalSpeed of
                // 350.
                var total = 0;
                foreach (var video in MainViewModel.GetInstance().Videos)
                {
                    if (video.Status == "Downloading")
                    {
                        total += video.Speed;
                    }
                }
                MainViewModel.GetInstance().TotalSpeed = total;
                await Task.Delay(AppSettings.TIME_INTERVAL_QUEQUE_MANAGER_SCAN * 1000);
            }
            while (!DownloadScheduler.CancelSource.Token.IsCancellationRequested);

        }
        #endregion

        #region データベースから復元
        /// <summary>
        /// Restored items are appended to whatever Videos already holds; if no saved file exists,
        /// nothing changes.
        /// </summary>
        internal static void LoadVideos()
        {
            if (!File.Exists(AppSettings.UserVideoFilePath))
            {
                return;
            }

            try
            {

                var serializer = new BinaryFormatter();
                using (var file = File.Open(AppSettings.UserVideoFilePath, FileMode.Open))
                {

                    object syncObj = SyncRoot;
                    bool lockTaken = false;
                    try
                    {
                        Monitor.Enter(syncObj, ref lockTaken);

                        var arrayOfItems = (ObservableCollection<VideoInfoViewModel>)serializer.Deserialize(file);
                        if (arrayOfItems != null)
                        {
                            foreach (var item in arrayOfItems)
                            {
                                // Every restored item gets status code 7 before it is shown.
                                item.StatusCode = 7;
                                ViewModel.Videos.Add(item);
                            }

                            // Clears only the temporary collection; the items themselves stay in
                            // Videos.
                            arrayOfItems.Clear();
                        }
                    }
                    finally
                    {
                        if (lockTaken)
                            Monitor.Exit(syncObj);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Unable to restore the download queue.", "YouTube Downloader Free", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }
        #endregion

        #region データベースへ保存
        /// <summary>
        /// A non-empty list is written to the file. A null or empty list deletes the file, so the
        /// next load restores nothing.
        /// </summary>
        internal static void SaveVideos()
        {
            try
            {
                if (ViewModel.Videos != null)
                {
                    if (ViewModel.Videos.Count > 0)
                    {
                        var path = EnsureDirectory(AppSettings.UserPath);
                        var serializer = new BinaryFormatter();
                        // Serializing to memory first means the file is written only after
                        // serialization has succeeded; if it throws, the old file is left as it
                        // was.
                        using (var file = new MemoryStream())
                        {
                            object syncObj = SyncRoot;
                            bool lockTaken = false;
                            try
                            {
                                Monitor.Enter(syncObj, ref lockTaken);

                                serializer.Serialize(file, ViewModel.Videos);
                            }
                            finally
                            {
                                if (lockTaken)
                                    Monitor.Exit(syncObj);
                            }
                            File.WriteAllBytes(AppSettings.UserVideoFilePath, file.ToArray());
                            file.Close();
                        }
                        return;
                    }
                }

                DeleteVideoFile();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Unable to save the download queue.", "YouTube Downloader Free", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }

        #endregion

        #region delete database

        /// <summary>
        /// A missing file still returns true, since File.Delete does not throw for it; any other
        /// exception gives false.
        /// </summary>
        internal static Boolean DeleteVideoFile()
        {
            try
            {
                File.Delete(AppSettings.UserVideoFilePath);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }

        }

        #endregion

        #region check path

        /// <summary>
        /// Returns the given path unchanged, creating the directory first when it is absent.
        /// </summary>
        internal static String EnsureDirectory(String path)
        {
            if (!Directory.Exists(path))
            {
                var directory = Directory.CreateDirectory(path);
            }

            return path;
        }

        #endregion

        #endregion
    }
}
