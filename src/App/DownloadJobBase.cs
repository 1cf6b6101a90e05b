namespace App {
using System;

internal abstract class DownloadJobBase {
    protected DownloadJobBase(DownloadItem item, string savePath, int? bytesToDownload) {
        Item = item;
        SavePath = savePath;
        BytesToDownload = bytesToDownload;
    }

    internal event EventHandler Started;

    internal event EventHandler Completed;

    internal DownloadItem Item { get; private set; }

    internal string SavePath { get; private set; }

    internal int? BytesToDownload { get; private set; }

    internal abstract void Execute();

    protected void OnStarted(EventArgs e) {
        if (Started != null) {
            Started(this, e);
        }
    }

    protected void OnCompleted(EventArgs e) {
        if (Completed != null) {
            Completed(this, e);
        }
    }
}
}
