namespace App
{
    using System.ComponentModel;
    using System.Windows;

    /// <summary>
    /// The main window: restores and starts the queue when it opens, saves it and leaves when it closes.
    /// </summary>
    public sealed partial class MainWindow : Window
    {
        public MainWindow()
        {
            this.InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            LicenseManager.CreateStorageDirectories();
            LicenseManager.CheckTrialStatus();
            DownloadScheduler.LoadVideos();
            DownloadScheduler.StartWorkers();
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            PathResolver.InitializeApp();
        }
    }
}
