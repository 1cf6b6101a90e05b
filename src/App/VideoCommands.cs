/*
 * Reads text from the clipboard and, if it looks like a YouTube link, adds video entries to the
 * shared main view model's list. A "list" query parameter, once the user confirms, leads to
 * fetching every playlist entry. Otherwise a video id is extracted, the page is fetched for its
 * title, and one entry is added. AddVideo keeps id-and-title pairs unique by moving an existing
 * match to the end.
 */
namespace App
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using YouViewer;

    internal static class VideoCommands
    {
        /// <summary>
        /// Being async void, callers cannot await this or observe when the lookup finishes, so
        /// fetch failures are reported here through message boxes.
        /// </summary>
        internal static async void StartLookup()
        {
            string text = Clipboard.GetText(TextDataFormat.Text).Trim();
            MainViewModel.GetInstance().UrlText = text;
            // Both tests must pass, and the substring check accepts youtube.com as well as
            // youtu.be links.
            if (!HttpText.IsUrl(text) || !text.Contains("youtu"))
            {
                MessageBox.Show("Found Youtube URL from clipboard:" + text, "URL detected", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            int attempt = 0;
            string searchTerm = string.Empty;
            // The text is normalized and given a scheme so that Uri can expose its query.
            // Declining the prompt falls through to the single-video path.
            if (HttpText.ParseQuery(new Uri(HttpText.EnsureScheme(HttpText.Normalize(text))).Query).TryGetValue("list", out searchTerm))
            {
                MessageBoxResult result = MessageBox.Show("Would you like to download the mp3 file?", "Download", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    try
                    {
                        // SortOrder is passed as text so each entry keeps its playlist position.
                        foreach (ComparableRecord entry in await PlaylistFetcher.FetchPlaylistAsync(AppSettings.listUrl + searchTerm))
                        {
                            AddVideo(new VideoInfoViewModel(entry.Detail, entry.Label, MainViewModel.GetInstance().SelectedVideoQuality.Format, MainViewModel.GetInstance().SelectedVideoQuality.Quality, MainViewModel.GetInstance().OutputFolder, entry.SortOrder.ToString()));
                        }
                    }
                    catch
                    {
                        MessageBox.Show("Unable to retrieve the playlist.", "Download", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }

                    // Returning here after success or failure keeps the single-video path from
                    // also running.
                    return;
                }
            }

            string videoId = string.Empty;
            string html = string.Empty;
            if (attempt >= 3)
            {
                return;
            }

            bool parsed = ItemQuery.TryGetVideoId(text, out videoId);
            if (!parsed)
            {
                MainViewModel current = MainViewModel.GetInstance();
                current.UrlText = current.UrlText + "Unregistered version, daily limit expired!";
                return;
            }

            try
            {
                html = await ItemQuery.GetPageAsync(AppSettings.youtubeUrl + videoId);
                AddVideo(new VideoInfoViewModel(ItemQuery.GetTitle(html), videoId, MainViewModel.GetInstance().SelectedVideoQuality.Format, MainViewModel.GetInstance().SelectedVideoQuality.Quality, MainViewModel.GetInstance().OutputFolder));
            }
            catch
            {
                MessageBox.Show("Unable to retrieve the video information.", "Download", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private static void AddVideo(VideoInfoViewModel video)
        {
            ObservableCollection<VideoInfoViewModel> videos = MainViewModel.GetInstance().Videos;
            if (video != null)
            {
                // When nothing matches, FirstOrDefault yields null, IndexOf normally returns -1,
                // and the video is appended.
                int index = videos.IndexOf(videos.Where(item => MatchesTarget(item, video)).FirstOrDefault());
                if (index > -1)
                {
                    // With three items and a match at 0, Move(0, 2) puts the existing entry last,
                    // and the new instance is dropped.
                    videos.Move(index, videos.Count - 1);
                    return;
                }

                videos.Add(video);
            }
        }

        private static bool MatchesTarget(VideoInfoViewModel a, VideoInfoViewModel target)
        {
            if (a.VideoId == target.VideoId)
            {
                return a.Title.Equals(target.Title);
            }

            return false;
        }
    }
}
