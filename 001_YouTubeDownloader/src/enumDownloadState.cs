namespace YouTubeDownloader
{
    /// <summary>
    /// The values run from 0 to 5, and NotStarted (0) is the default.
    /// </summary>
    public enum enumDownloadState
    {
        NotStarted = 0, //No Status
        Downloading = 1,//Currently downloading.
        Paused = 2,// Download is currently paused
        Stopped = 3, // Download is stopped
        Completed = 4, //Download is completed
        ErrorOccured = 5//Download is has error occured.
    }
}
