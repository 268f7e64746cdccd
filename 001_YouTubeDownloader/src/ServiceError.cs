namespace YouTubeDownloader
{
    /// <summary>
    /// These are error control levels applied when a service fails to start. The values run from 0
    /// to 3, plus -1 for no change.
    /// </summary>
    public enum ServiceError
    {
        /// <summary>
        /// The startup program ignores the error and continues the startup operation.
        /// </summary>
        Ignore = 0x00000000,

        /// <summary>
        /// The startup program logs the error in the event log but continues the
        /// startup operation.
        /// </summary>
        Normal = 0x00000001,

        /// <summary>
        /// The startup program logs the error in the event log. If the last-known-good
        /// configuration is being started, the startup operation continues. Otherwise,
        /// the system is restarted with the last-known good configuration.
        /// </summary>
        Severe = 0x00000002,

        /// <summary>
        /// The startup program logs the error in the event log, if possible. If the
        /// last-known-good configuration is being started, the startup operation
        /// fails. Otherwise, the system is restarted with the last-known-good
        /// configuration.
        /// </summary>
        Critical = 0x00000003,

        /// <summary>
        /// Passed to ChangeServiceConfig, -1 is SERVICE_NO_CHANGE, which keeps the existing error
        /// control setting.
        /// </summary>
        SERVICEERRORCONTROL_NO_CHANGE = -1,
    }
}
