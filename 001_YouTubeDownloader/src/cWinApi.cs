/*
 * Wraps the shell32 SHGetSpecialFolderPath call so that a csidl enum value can be turned into a
 * special folder's path string.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace YouTubeDownloader
{
    public class cWinApi
    {
        public const Int32 SERVICE_NO_CHANGE = -1;
        private const int CSIDL_COMMON_DESKTOPDIRECTORY = 0x0019;
        private const int CSIDL_COMMON_STARTMENU = 0x0016;

        [DllImport("shell32.dll")]
        private static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, [Out] StringBuilder lpszPath, int nFolder, bool fCreate);

        public static string GetFolderPath(csidl ocsidl)
        {
            // A 260-character buffer receives the path; fCreate is false, so a missing folder is
            // not created.
            StringBuilder szPath = new StringBuilder(260);

            SHGetSpecialFolderPath(IntPtr.Zero, szPath, (int)ocsidl, false);

            return szPath.ToString();
        }
    }
}
