namespace App
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Navigation;
    using System.Windows.Shell;

    using YouViewer;

    /// <summary>
    ///     The video list page.
    /// </summary>
    public sealed partial class VideoListPage
    {
        /// <summary>
        ///     The queue.
        /// </summary>
        private MainViewModel queue = MainViewModel.GetInstance();

        /// <summary>
        ///     Initializes a new instance of the <see cref="VideoListPage"/> class.
        /// </summary>
        public VideoListPage()
        {
            this.InitializeComponent();
            this.DataContext = this.queue;
        }

        /// <summary>
        ///     The quality_ combo box_ selection changed.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void Quality_ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cb = sender as ComboBox;
            var qualityOption = cb.SelectedItem as VideoQualityOption;
            MainViewModel.GetInstance().SelectedVideoQuality = qualityOption;
        }

        /// <summary>
        ///     The video list view_ size changed.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void VideoListView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.WidthChanged)
            {
                var dataGrid = this.VideoListView;

                // get the border of the grid (first child of the grid)
                var decorator = VisualTreeHelper.GetChild(this.VideoListView, 0) as Decorator;

                // get scrollviewer
                if (decorator != null)
                {
                    var scrollViewer = decorator.Child as ScrollViewer;

                    if (scrollViewer != null)
                    {
                        var itemsPresenter = scrollViewer.Content as ItemsPresenter;
                        if (itemsPresenter != null)
                        {
                            var definedColumnWidth = 20.0;
                            for (var i = 10; i < dataGrid.Columns.Count; i += 2)
                            {
                                definedColumnWidth += dataGrid.Columns[i].ActualWidth;
                            }

                            dataGrid.Columns[0].Width = new DataGridLength(itemsPresenter.ActualWidth - definedColumnWidth - 24);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     The delete_ clicked.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void Delete_Clicked(object sender, RoutedEventArgs e)
        {
            var lnkbtn = (Button)sender;
            if (lnkbtn.DataContext is VideoInfoViewModel)
            {
                var videoInfo = (VideoInfoViewModel)lnkbtn.DataContext;
                var result = this.queue.Items.Remove(videoInfo); // remove from container
            }
        }

        /// <summary>
        ///     The clear all_ click.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void ClearAll_Click(object sender, RoutedEventArgs e)
        {
            var copyToRemove = new List<VideoInfoViewModel>();
            foreach (var each in this.queue.Items)
            {
                if (each.running != true)
                {
                    copyToRemove.Add(each);
                }
            }

            foreach (var each in copyToRemove)
            {
                this.queue.Items.Remove(each);
            }

            copyToRemove.Clear();
        }

        /// <summary>
        ///     The web link_ request navigate.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void WebLink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(e.Uri.ToString());
            e.Handled = true;
        }
    }
}
