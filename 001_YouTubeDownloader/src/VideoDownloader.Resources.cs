using System.Globalization;
using System.Threading;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        #region Resource Members
        /// <summary>
        /// Culture in which GetCultureSpecificResourceString reads its texts: the calling thread's UI
        /// culture, which the download threads (and the program at start) set from
        /// Program.sLanguageCode. A language with no texts of its own falls back to English.
        /// </summary>
        private CultureInfo oCultureInfo
        {
            get { return Thread.CurrentThread.CurrentUICulture; }
        }
        #endregion
    }
}
