namespace App
{
    using System.ComponentModel;
    using System.Windows;

    /// <summary>
    /// The main window: when it opens, checks the trial, then builds its screens and restores and starts the queue, saves it and leaves when it closes.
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
            this.Content = new MainView();
            DownloadScheduler.LoadVideos();
            DownloadScheduler.StartWorkers();
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            PathResolver.InitializeApp();
        }
    }
}
