namespace YouTubeDownloader
{
    /// <summary>
    /// The values are bits. SERVICE_INTERACTIVE_PROCESS is OR-ed with a Win32 process type.
    /// </summary>
    public enum ServiceType
    {
        /// <summary>
        /// Driver service.
        /// </summary>
        SERVICE_KERNEL_DRIVER = 0x00000001,

        /// <summary>
        /// File system driver service.
        /// </summary>
        SERVICE_FILE_SYSTEM_DRIVER = 0x00000002,

        /// <summary>
        /// Service that runs in its own process.
        /// </summary>
        SERVICE_WIN32_OWN_PROCESS = 0x00000010,

        /// <summary>
        /// Service that shares a process with one or more
        /// other services.
        /// </summary>
        SERVICE_WIN32_SHARE_PROCESS = 0x00000020,

        /// <summary>
        /// The service can interact with the desktop.
        /// </summary>
        SERVICE_INTERACTIVE_PROCESS = 0x00000100,

        /// <summary>
        /// Passed to ChangeServiceConfig, -1 leaves the service type unchanged.
        /// </summary>
        SERVICETYPE_NO_CHANGE = -1,
    }
}
