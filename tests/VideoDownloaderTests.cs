using System.Data;
using System.Reflection;
using System.Text;
using Microsoft.Win32;
using Xunit;
using YouTubeDownloader;

namespace Tests
{
    /// <summary>VideoDownloader's site dispatch, quality pick, saved details and trial limit.</summary>
    public class VideoDownloaderTests
    {
        private static object Call(VideoDownloader oVD, string sMethod, params object[] aArgs)
        {
            return typeof(VideoDownloader).GetMethod(sMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oVD, aArgs);
        }

        [Fact]
        public void SiteIsFoundByTheEndOfTheHost()
        {
            Assert.Equal(VideoDownloader.enumWebsite.Youtube, VideoDownloader.GetWebsite("https://www.youtube.com/watch?v=abc"));
            Assert.Equal(VideoDownloader.enumWebsite.Vimeo, VideoDownloader.GetWebsite("https://player.vimeo.com/video/1"));
            // A host that only contains a site's name is not that site.
            Assert.Equal(VideoDownloader.enumWebsite.UnKnown, VideoDownloader.GetWebsite("https://notyoutube.com/watch?v=abc"));
        }

        [Fact]
        public void UrlOfNoKnownSiteGoesToTheUnknownHandler()
        {
            Assert.Equal(VideoDownloader.enumWebsite.UnKnown, VideoDownloader.GetWebsite("http://127.0.0.1:8080/media/clip.mp4"));
            Assert.Equal(VideoDownloader.enumWebsite.UnKnown, VideoDownloader.GetWebsite("not a url"));
        }

        [Fact]
        public void QualityIsPickedFromTheTableWithMp4First()
        {
            VideoDownloader oVD = new VideoDownloader(true);
            oVD.AddToDownloadTable(oVD.oTable, "http://h/large.mp4", "mp4", "large");
            oVD.AddToDownloadTable(oVD.oTable, "http://h/720.webm", "webm", "hd720");
            oVD.AddToDownloadTable(oVD.oTable, "http://h/720.mp4", "mp4", "hd720");
            object[] aArgs = { oVD.oTable, "hd720", string.Empty };
            Assert.Equal("http://h/720.mp4", Call(oVD, "GetDownloadUrl", aArgs));
            Assert.Equal(".mp4", aArgs[2]);
        }

        [Fact]
        public void BestAvailableTakesTheTallestRow()
        {
            // The settings' "Best Available" reaches GetDownloadUrl without its space.
            VideoDownloader oVD = new VideoDownloader(true);
            oVD.AddToDownloadTable(oVD.oTable, "http://h/720.mp4", "mp4", "hd720");
            oVD.AddToDownloadTable(oVD.oTable, "http://h/1080.webm", "webm", "hd1080");
            oVD.AddToDownloadTable(oVD.oTable, "http://h/360.mp4", "mp4", "medium");
            object[] aArgs = { oVD.oTable, "BestAvailable", string.Empty };
            Call(oVD, "GetDownloadUrl", aArgs);
            Assert.Equal(".webm", aArgs[2]);
        }

        [Fact]
        public void MissingQualityGivesNoUrl()
        {
            VideoDownloader oVD = new VideoDownloader(true);
            oVD.AddToDownloadTable(oVD.oTable, "http://h/large.mp4", "mp4", "large");
            Assert.Equal(string.Empty, Call(oVD, "GetDownloadUrl", oVD.oTable, "hd1080", string.Empty));
        }

        [Fact]
        public void PlayerConfigWithoutAScriptGivesARowForEachFormat()
        {
            // No player script is known: a stream map entry with a part that has no "=", another with an
            // 82-character signature, and a player-response format whose signature has 83 characters.
            string sMap = "itag=18&url=http%3A%2F%2Fh%2Fv18&type=video%2Fmp4%3B&quality=medium&stray,"
                + "itag=22&url=http%3A%2F%2Fh%2Fv22&type=video%2Fmp4%3B&quality=large&s=" + new string('a', 82);
            string sResponse = ("{'streamingData':{'formats':[{'signatureCipher':'s=" + new string('b', 83) + "&sp=sig&url=http%3A%2F%2Fh%2Fv136',"
                + "'mimeType':'video/mp4;','height':720,'bitrate':1000,'itag':136,'approxDurationMs':'1000'}]}}").Replace("'", "\\\"");
            VideoDownloader oVD = new VideoDownloader(true);
            Call(oVD, "GetUrlFromYoutube2", "ytplayer.config = {\"args\":{\"url_encoded_fmt_stream_map\":\"" + sMap + "\",\"player_response\":\"" + sResponse + "\"}};");
            Assert.Equal(new[] { "medium", "large", "hd720" }, System.Array.ConvertAll(oVD.oTable.Select(), oRow => oRow[2].ToString()));
        }

        [Fact]
        public void SavedDetailsComeBackAsFrmHistoryReadsThem()
        {
            VideoDownloader oVD = new VideoDownloader("http://127.0.0.1:8080/clip.mp4", "HD 720", "/tmp", false, string.Empty, 0);
            oVD.DownloadState = VideoDownloader.enumDownloadState.Paused;
            oVD.Progress = 42;
            oVD.ScheduleType = VideoDownloader.enumScheduleType.Daily;
            oVD.SaveDetail();
            using (RegistryKey oKey = Registry.CurrentUser.OpenSubKey(Program.sRegistryLocation + "\\DownloadList", true))
            {
                VideoDownloader oLoaded = new VideoDownloader(true);
                oLoaded.LoadDetail(Encoding.Unicode.GetString((byte[])oKey.GetValue(oVD.Id)));
                oKey.DeleteValue(oVD.Id);
                Assert.Equal(oVD.Id, oLoaded.Id);
                Assert.Equal("http://127.0.0.1:8080/clip.mp4", oLoaded.Videourl);
                Assert.Equal("HD 720", oLoaded.Quality);
                Assert.Equal(VideoDownloader.enumDownloadState.Paused, oLoaded.DownloadState);
                Assert.Equal(42, oLoaded.Progress);
                Assert.Equal(VideoDownloader.enumScheduleType.Daily, oLoaded.ScheduleType);
            }
        }

        [Fact]
        public void UnregisteredCopyStopsHalfway()
        {
            bool bRegistered = Program.bRegistered;
            try
            {
                Program.bRegistered = false;
                VideoDownloader oVD = new VideoDownloader(true);
                oVD.Progress = 49;
                Assert.False((bool)Call(oVD, "CheckNotAvailable"));
                oVD.Progress = 50;
                Assert.True((bool)Call(oVD, "CheckNotAvailable"));
                Assert.True(oVD.NotAvailableInUnregisteredVersion);
                Assert.Equal(VideoDownloader.enumDownloadState.ErrorOccured, oVD.DownloadState);
            }
            finally
            {
                Program.bRegistered = bRegistered;
            }
        }
    }
}
