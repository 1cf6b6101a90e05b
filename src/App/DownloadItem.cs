namespace App
{
    internal enum StreamKind
    {
        Unknown = 0,
        Audio = 1,
        Video = 2,
        AudioVideo = 3
    }

    internal sealed class DownloadItem
    {
        internal string Title { get; set; }

        internal string Url { get; set; }

        internal string Extension { get; set; }

        internal string SecondaryExtension { get; set; }

        internal StreamKind Kind { get; set; }

        internal bool IsAdaptive { get; set; }

        internal int Resolution { get; set; }

        internal int AudioBitrate { get; set; }

        internal bool IsAvailable
        {
            get
            {
                return Extension == ".flv";
            }
        }

        internal string Info { get; set; }

        internal string ExtraInfo { get; set; }

        internal bool HasExtraInfo
        {
            get
            {
                return !string.IsNullOrEmpty(ExtraInfo);
            }
        }
    }
}
