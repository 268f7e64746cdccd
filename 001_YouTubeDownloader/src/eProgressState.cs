namespace YouTubeDownloader
{
    /// <summary>
    /// eNone is 0, so an unset field defaults to it.
    /// </summary>
    public enum eProgressState
    {
        eNone = 0,
        eProgress = 1,
        eCompleted = 2,
        eStopped = 3,
        eError = 4,
        /// <summary>A conversion queued behind its download, not yet started.</summary>
        eConversionAwaiting = 5,

    }
}
