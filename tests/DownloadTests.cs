using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;
using YouTubeDownloader;

namespace Tests
{
    /// <summary>
    /// A download by a watch URL through the web stand-in (the downloader's proxy setting), and the
    /// Add URL check of a direct file's address.
    /// </summary>
    public class DownloadTests : IClassFixture<WebStandIn>
    {
        WebStandIn oWeb;

        public DownloadTests(WebStandIn oWeb)
        {
            this.oWeb = oWeb;
        }

        [Fact]
        public void WatchUrlDownloadsThroughTheStandInUpToTheTrialLimit()
        {
            string sClip = Path.Combine(oWeb.sDir, "dlclip.mp4");
            Process.Start("ffmpeg", "-loglevel error -y -f lavfi -i testsrc=duration=2:size=320x240:rate=25 -f lavfi -i sine=duration=2 -shortest -metadata title=\"Test Clip\" \"" + sClip + "\"").WaitForExit();
            string sFolder = Path.Combine(oWeb.sDir, "out");
            Directory.CreateDirectory(sFolder);
            Program.sFFMPEGPath = "/usr/bin/ffmpeg";
            Program.bRegistered = false;
            HistoryTests.ForgetSaved("https://www.youtube.com/watch?v=dlclip");
            VideoDownloader oVD = new VideoDownloader("https://www.youtube.com/watch?v=dlclip", "Best Available", sFolder, true, "127.0.0.1", oWeb.nPort);
            ManualResetEvent oDone = new ManualResetEvent(false);
            string sError = null;
            oVD.DownloadError += (sender, oEx) => { sError = oEx.Message; oDone.Set(); };
            oVD.Complete += (sender, e) => oDone.Set();
            oVD.DownloadVideo();
            Assert.True(oDone.WaitOne(60000));
            Assert.Equal("Test Clip", oVD.VideoTitle);
            Assert.Equal(YouTubeDownloader.Properties.Resources.Main_StatusCompleteDownloadRegister, sError);
            Assert.True(oVD.Progress >= 50);
            Assert.NotEmpty(Directory.GetFiles(sFolder, "*", SearchOption.AllDirectories));
            using (Microsoft.Win32.RegistryKey oKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Program.sRegistryLocation + "\\DownloadList", true))
                oKey?.DeleteValue(oVD.Id, false);
        }

        [Fact]
        public void ResumedLiveRecordingKeepsWhatWasRecordedBeforeThePause()
        {
            Directory.CreateDirectory(Path.Combine(oWeb.sDir, "components"));
            File.WriteAllText(Path.Combine(oWeb.sDir, "components", "live.ts"), "after");
            string sFile = Path.Combine(oWeb.sDir, "live.ts");
            File.WriteAllText(sFile, "before");
            VideoDownloader oVD = new VideoDownloader("https://vendor.example/app/files/live.ts", "Best Available", oWeb.sDir, true, "127.0.0.1", oWeb.nPort);
            oVD.Resume = true;
            typeof(VideoDownloader).GetMethod("DoWorkContinuousVideoLive", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(oVD, new object[] { oVD.Videourl, sFile });
            Assert.Equal(VideoDownloader.enumDownloadState.Completed, oVD.DownloadState);
            Assert.Equal("beforeafter", File.ReadAllText(sFile));
            using (Microsoft.Win32.RegistryKey oKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Program.sRegistryLocation + "\\DownloadList", true))
                oKey?.DeleteValue(oVD.Id, false);
        }

        [Fact]
        public void DirectFileOnAnAddressWithAPortIsAccepted()
        {
            Assert.Equal(string.Empty, frmMain.CheckVideoUrl("http://127.0.0.1:8080/media/clip.mp4"));
        }
    }
}
