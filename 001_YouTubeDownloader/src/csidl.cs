namespace YouTubeDownloader
{
    /// <summary>
    /// These are CSIDL folder ids for SHGetFolderPath, listed alphabetically rather than in numeric
    /// order. CSIDL_DESKTOP is 0, so default(csidl) names the desktop.
    /// </summary>
    public enum csidl
    {
        CSIDL_APPDATA = 0x001a, // Application Data, new for NT4
        CSIDL_COMMON_APPDATA = 0x0023, // All Users\Application Data
        CSIDL_COMMON_DESKTOPDIRECTORY = 0x0019, // All Users\Desktop
        CSIDL_COMMON_DOCUMENTS = 0x002e, // All Users\Documents
        CSIDL_COMMON_MUSIC = 0x0035, // All Users\My Music
        CSIDL_COMMON_OEM_LINKS = 0x003a, // Links to All Users OEM specific apps
        CSIDL_COMMON_PICTURES = 0x0036, // All Users\My Pictures
        CSIDL_COMMON_PROGRAMS = 0x0017, // All Users\Start Menu\Programs
        CSIDL_COMMON_STARTMENU = 0x0016, // All Users\Start Menu
        CSIDL_COMMON_STARTUP = 0x0018, // All Users\Startup
        CSIDL_COMMON_TEMPLATES = 0x002d, // All Users\Templates
        CSIDL_COMMON_VIDEO = 0x0037, // All Users\My Video
        CSIDL_COOKIES = 0x0021, // Cookies
        CSIDL_DESKTOP = 0x0000, // Windows Desktop
        CSIDL_DESKTOPDIRECTORY = 0x0010, // file system directory used to physically store file objects on the desktop (not to be confused with the desktop folder itself)
        CSIDL_DRIVES = 0x0011, // My Computer
        CSIDL_FAVORITES = 0x0006, // file system directory that serves as a common repository for the user's favorite items
        /// <summary>
        /// This is a modifier, not a folder. It is OR-ed with a folder id, for example 0x8000 |
        /// CSIDL_APPDATA = 0x801a.
        /// </summary>
        CSIDL_FLAG_CREATE = 0x8000, // combine with CSIDL_ value to force folder creation in SHGetFolderPath()
        /// <summary>
        /// This is a modifier, not a folder. It is combined with a folder id the same way as
        /// CSIDL_FLAG_CREATE.
        /// </summary>
        CSIDL_FLAG_DONT_VERIFY = 0x4000, // combine with CSIDL_ value to return an unverified folder path
        CSIDL_FONTS = 0x0014, // virtual folder containing fonts
        CSIDL_HISTORY = 0x0022, // file system directory that serves as a common repository for Internet history items
        CSIDL_INTERNET_CACHE = 0x0020, // Internet Explorer temporary Internet files       
        CSIDL_LOCAL_APPDATA = 0x001c, // Non roaming, user\Local Settings\Application Data
        CSIDL_MYMUSIC = 0x000d, // "My Music" folder
        CSIDL_MYPICTURES = 0x0027, // file system directory that serves as a common repository for image files
        CSIDL_MYVIDEO = 0x000e, // "My Videos" folder
        CSIDL_PERSONAL = 0x0005, // file system directory used to physically store a user's common repository of documents
        CSIDL_PROGRAM_FILES = 0x0026, // Program Files folder
        CSIDL_PROGRAM_FILES_COMMON = 0x002b, // C:\Program Files\Common
        CSIDL_PROGRAM_FILES_COMMONX86 = 0x002c, // x86 Common Files
        CSIDL_PROGRAM_FILESX86 = 0x002a, // x86 C:\Program Files\
        CSIDL_PROGRAMS = 0x0002, // file system directory that contains the user's program groups (which are themselves file system directories)
        CSIDL_RECENT = 0x0008, // file system directory that contains shortcuts to the user's most recently used documents
        CSIDL_SENDTO = 0x0009, // file system directory that contains Send To menu items
        CSIDL_STARTMENU = 0x000b, // file system directory containing Start menu items
        CSIDL_STARTUP = 0x0007, // file system directory that corresponds to the user's Startup program group
        CSIDL_SYSTEM = 0x0025, // GetSystemDirectory()
        /// <summary>
        /// The folder ids have no gaps that would let a modifier bit collide. Every id here is
        /// below 0x4000.
        /// </summary>
        CSIDL_SYSTEMX86 = 0x0029, // x86 system directory on RISC
        CSIDL_TEMPLATES = 0x0015, // file system directory that serves as a common repository for document templates
        /// <summary>
        /// This is the Windows directory.
        /// </summary>
        CSIDL_WINDOWS = 0x0024,
    }
}
