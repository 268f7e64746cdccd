namespace YouTubeDownloader
{
    /// <summary>
    /// The current state of a service.
    /// </summary>
    public enum ServiceState
    {
        /// <summary>
        /// Service is in an unknown state.
        /// </summary>
        Unknown = -1, // The state cannot be (has not been) retrieved.

        /// <summary>
        /// The service is not running.
        /// This value is also reported when a native service is not installed.
        /// </summary>
        NotFound = 0,

        /// <summary>
        /// The service is not running.
        /// </summary>
        Stopped = 1,

        /// <summary>
        /// The service is starting.
        /// </summary>
        StartPending = 2,

        /// <summary>
        /// The service is stopping.
        /// </summary>
        StopPending = 3,

        /// <summary>
        /// The service is running.
        /// </summary>
        Running = 4,

        /// <summary>
        /// The service continue is pending.
        /// </summary>
        ContinuePending = 5,

        /// <summary>
        /// The service pause is pending.
        /// </summary>
        PausePending = 6,

        /// <summary>
        /// The service is paused.
        /// </summary>
        Paused = 7
    }
}
