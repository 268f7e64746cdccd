using System;

namespace YouTubeDownloader
{
    /// <summary>
    /// The service access rights used by the Service Control Manager. 
    /// </summary>
    /// <remarks>
    /// Source: http://msdn.microsoft.com/en-us/library/ms685981(VS.85).aspx
    /// </remarks>
    [Flags]
    public enum ServiceAccessRights
    {
        /// <summary>
        /// Required to call the QueryServiceConfig and QueryServiceConfig2 functions to query the service configuration.
        /// </summary>
        QueryConfig = 0x0001,

        /// <summary>
        /// Required to call the ChangeServiceConfig or ChangeServiceConfig2 function to change the service configuration.
        /// Because this grants the caller the right to change the executable file that the system runs, it should be
        /// granted only to administrators.
        /// </summary>
        ChangeConfig = 0x0002,

        /// <summary>
        /// Required to call the QueryServiceStatusEx function to ask the service control manager about the status of the service.
        /// </summary>
        QueryStatus = 0x0004,

        /// <summary>
        /// Required to call the EnumDependentServices function to enumerate all the services dependent on the service.
        /// </summary>
        EnumerateDependants = 0x0008,

        /// <summary>
        /// Required to call the StartService function to start the service.
        /// </summary>
        Start = 0x0010,

        /// <summary>
        /// Required to call the ControlService function to stop the service.
        /// </summary>
        Stop = 0x0020,

        /// <summary>
        /// Required to call the ControlService function to pause or continue the service.
        /// </summary>
        PauseContinue = 0x0040,

        /// <summary>
        /// Required to call the ControlService function to ask the service to report its status immediately.
        /// </summary>
        Interrogate = 0x0080,

        /// <summary>
        /// Required to call the ControlService function to specify a user-defined control code.
        /// </summary>
        UserDefinedControl = 0x0100,

        /// <summary>
        /// Required to call the DeleteService function to delete the service.
        /// </summary>
        Delete = 0x00010000,

        /// <summary>
        /// STANDARD_RIGHTS_REQUIRED.
        /// </summary>
        StandardRightsRequired = 0xF0000,

        /// <summary>
        /// Includes STANDARD_RIGHTS_REQUIRED in addition to all access rights in this table.
        /// </summary>
        AllAccess = StandardRightsRequired |
            QueryConfig | ChangeConfig | QueryStatus | EnumerateDependants |
            Start | Stop | PauseContinue | Interrogate | UserDefinedControl,
    }
}
