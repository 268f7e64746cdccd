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
            string sPrevious = Program.sLanguageCode;
            try
            {
                // The downloader reads in the program's language; no German texts, so the English ones answer.
                Program.sLanguageCode = "de";
                VideoDownloader oDownloader = new VideoDownloader(false);
                Assert.Equal("An error occurred while downloading the video.",
                    oDownloader.GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                // DownloadErrorHandler compares messages with these texts: an unknown key gives null.
                Assert.Null(oDownloader.GetCultureSpecificResourceString("VideoDownload_NoSuchText"));
            }
            finally
            {
                Program.sLanguageCode = sPrevious;
            }
        }
    }
}
