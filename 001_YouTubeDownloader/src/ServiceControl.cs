namespace YouTubeDownloader
{
    /// <summary>
    /// Windows service control type. 
    /// </summary>
    /// <remarks>http://msdn.microsoft.com/en-us/library/ms682108(VS.85).aspx</remarks>
    public enum ServiceControl
    {
        /// <summary>
        /// Notifies a service that it should stop.
        /// The hService handle must have the SERVICE_STOP access right.
        /// After sending the stop request to a service, you should not send
        /// other controls to it.
        /// </summary>
        Stop = 0x0001,

        /// <summary>
        /// Notifies a service that it should pause.
        /// The hService handle must have the SERVICE_PAUSE_CONTINUE access right.
        /// </summary>
        Pause = 0x0002,

        /// <summary>
        /// Notifies a paused service that it should resume.
        /// The hService handle must have the SERVICE_PAUSE_CONTINUE access right.
        /// </summary>
        Continue = 0x0003,

        /// <summary>
        /// Notifies a service that it should report its current status information
        /// to the service control manager.
        /// The hService handle must have the SERVICE_INTERROGATE access right.
        /// Note that this control is not generally useful as the SCM is aware of
        /// the current state of the service.
        /// </summary>
        Interrogate = 0x0004,

        /// <summary>
        /// Notifies a service that the system is shutting down so the service
        /// can perform cleanup tasks.
        /// The hService handle must have the SERVICE_STOP access right.
        /// After sending the shutdown request to a service, you should not send
        /// other controls to it. 
        /// </summary>
        Shutdown = 0x0005,

        /// <summary>
        /// Notifies a service that its startup parameters have changed.
        /// The hService handle must have the SERVICE_PAUSE_CONTINUE access right.
        /// </summary>
        ParamChange = 0x0006,

        /// <summary>
        /// Notifies a network service that there is a new component for binding.
        /// The hService handle must have the SERVICE_PAUSE_CONTINUE access right.
        /// </summary>
        NetBindAdd = 0x0007,

        /// <summary>
        /// Notifies a network service that one of its bindings has been removed.
        /// The hService handle must have the SERVICE_PAUSE_CONTINUE access right.
        /// </summary>
        NetBindRemove = 0x0008,

        /// <summary>
        /// Notifies a network service that a disabled binding has been enabled.
        /// The hService handle must have the SERVICE_PAUSE_CONTINUE access right.
        /// </summary>
        NetBindEnable = 0x0009,

        /// <summary>
        /// Notifies a network service that one of its bindings has been disabled.
        /// The hService handle must have the SERVICE_PAUSE_CONTINUE access right.
        /// </summary>
        NetBindDisable = 0x000A
    }
}
