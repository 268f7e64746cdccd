using System.Globalization;
using System.Threading;
using Xunit;
using YouTubeDownloader;

namespace Tests
{
    /// <summary>VideoDownloader.GetCultureSpecificResourceString, which gives the downloader's error texts.</summary>
    public class ResourceStringTests
    {
        [Fact]
        public void ErrorTextInTheThreadsLanguageAndNullForAnUnknownKey()
        {
            CultureInfo oPrevious = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // As DoWork does from Program.sLanguageCode; no German texts, so the English ones answer.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("de");
                VideoDownloader oDownloader = new VideoDownloader();
                Assert.Equal("An error occurred while downloading the video.",
                    oDownloader.GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                // DownloadErrorHandler compares messages with these texts: an unknown key gives null.
                Assert.Null(oDownloader.GetCultureSpecificResourceString("VideoDownload_NoSuchText"));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = oPrevious;
            }
        }
    }
}
