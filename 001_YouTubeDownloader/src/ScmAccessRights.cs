using System;

namespace YouTubeDownloader
{
    /// <summary>
    /// Service Control Manager access levels. 
    /// </summary>
    /// <remarks>
    /// Source: http://msdn2.microsoft.com/en-us/library/ms684323(VS.85).aspx
    /// </remarks>
    [Flags]
    public enum ScmAccessRights
    {
        /// <summary>
        /// Required to connect to the SCM.
        /// </summary>
        Connect = 0x0001,

        /// <summary>
        /// Required to call the CreateService function to create a service object and add it to the database.
        /// </summary>
        CreateService = 0x0002,

        /// <summary>
        /// Required to call the EnumServicesStatusEx function to list the services that are in the database.
        /// </summary>
        EnumerateService = 0x0004,

        /// <summary>
        /// Required to call the LockServiceDatabase function to acquire a lock on the database.
        /// </summary>
        Lock = 0x0008,

        /// <summary>
        /// Required to call the QueryServiceLockStatus function to retrieve the lock status information for the database.
        /// </summary>
        QueryLockStatus = 0x0010,

        /// <summary>
        /// Required to call the NotifyBootConfigStatus function.
        /// </summary>
        ModifyBootConfig = 0x0020,

        /// <summary>
        /// STANDARD_RIGHTS_REQUIRED.
        /// </summary>
        StandardRightsRequired = 0xF0000,

        /// <summary>
        /// Includes STANDARD_RIGHTS_REQUIRED, in addition to all access rights in this table.
        /// http://msdn2.microsoft.com/en-us/library/ms684164.aspx
        /// </summary>
        AllAccess = StandardRightsRequired |
            Connect | CreateService | EnumerateService |
            Lock | QueryLockStatus | ModifyBootConfig,
    }
}
