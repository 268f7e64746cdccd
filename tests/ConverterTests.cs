using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using YouTubeDownloader;

namespace Tests
{
    /// <summary>The converter's resolution fitting, as cVideoConvertor uses cResizeResolution, and a
    /// conversion through Debian's FFmpeg as frmConverter and the main window set it up.</summary>
    [Collection("Main window")]
    public class ConverterTests
    {
        [Fact]
        public void WideSourceIsFittedIntoTheChosenSize()
        {
            // cVideoConvertor: new cResizeResolution(source "WxH"), then the chosen "WxH" as the desired size.
            cResizeResolution oResizer = new cResizeResolution("1920x1080");
            oResizer.DesiredVideoWidth = 640;
            oResizer.DesiredVideoHeight = 480;
            // Width is the tighter bound here. 640/1920 = 1/3, and 1080/3 = 360, so the height
            // falls below the chosen 480 to keep 16:9.
            Assert.Equal("640x360", oResizer.GetProportionateRes());
        }

        [Fact]
        public void UnreadableSourceKeepsTheChosenSize()
        {
            // A source size with three parts is not read as "WxH", so the chosen size comes back
            // unchanged.
            cResizeResolution oResizer = new cResizeResolution("1920x1080x2");
            oResizer.DesiredVideoWidth = 640;
            oResizer.DesiredVideoHeight = 480;
            Assert.Equal("640x480", oResizer.GetProportionateRes());
        }

        /// <summary>Runs one conversion the way btnConvertVideo_Click sets it up and returns the
        /// converter once its ProcessExited is raised.</summary>
        static cVideoConvertor ConvertFile(string sSource, eConversonFormat eFormat, string sResolution, string sDestination, string sFFMpegPath = "/usr/bin/ffmpeg")
        {
            cVideoConvertor oConvertor = new cVideoConvertor();
            oConvertor.UniqueID = Guid.NewGuid().ToString();
            oConvertor.DestinationPath = sDestination;
            oConvertor.SelectedFileFullPath = sSource;
            oConvertor.SelectedConversionFormat = eFormat;
            oConvertor.SelectedResolution = sResolution;
            oConvertor.FFMpegPath = sFFMpegPath;
            // Blocks until ProcessExited. The 60 s limit fails a conversion that never ends
            // instead of hanging the run.
            ManualResetEvent oExited = new ManualResetEvent(false);
            // -1 stays distinct from 100 when no ProgressChanged is ever raised.
            int nLastProgress = -1;
            oConvertor.ProgressChanged += (s, e) => nLastProgress = e.Progress;
            oConvertor.ProcessExited += s => oExited.Set();
            oConvertor.StartVideoConversion();
            Assert.True(oExited.WaitOne(60000));
            // Only a completed conversion must have reported 100. A failed one may stop at any
            // progress.
            if (oConvertor.ProgressState == eProgressState.eCompleted)
            {
                Assert.Equal(100, nLastProgress);
            }
            return oConvertor;
        }

        static string Run(string sArguments)
        {
            // FFmpeg writes its log and the stream details of "-i file" to stderr. The exit code
            // is ignored, since "-i" with no output file exits with an error even when the input
            // reads fine.
            ProcessStartInfo oInfo = new ProcessStartInfo("/usr/bin/ffmpeg", sArguments);
            oInfo.UseShellExecute = false;
            oInfo.RedirectStandardError = true;
            using (Process oProcess = Process.Start(oInfo))
            {
                // Read to the end before waiting, so a full stderr pipe cannot block FFmpeg while
                // the test waits on it.
                string sError = oProcess.StandardError.ReadToEnd();
                oProcess.WaitForExit();
                return sError;
            }
        }

        [Fact]
        public void ChosenFileIsConvertedToTheChosenFormatAndFittedSize()
        {
            // A fresh folder per run, so outputs of other tests or earlier runs never match.
            string sDir = Path.Combine(Path.GetTempPath(), "convert-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sDir);
            try
            {
                string sSource = Path.Combine(sDir, "wide.mp4");
                // A 2 s clip with video (testsrc) and audio (sine). -shortest ends it with the
                // shorter stream.
                Run("-v error -f lavfi -i testsrc=duration=2:size=1280x720:rate=25 -f lavfi -i sine=duration=2 -shortest \"" + sSource + "\"");
                Directory.CreateDirectory(Path.Combine(sDir, "out"));
                cVideoConvertor oConvertor = ConvertFile(sSource, eConversonFormat.eAVI, "640x480", Path.Combine(sDir, "out"));
                Assert.Equal(eProgressState.eCompleted, oConvertor.ProgressState);
                // The output keeps the source's base name, takes the format's extension and goes
                // in DestinationPath.
                Assert.Equal(Path.Combine(sDir, "out", "wide.avi"), oConvertor.DestinationFileFullPath);
                // 1280x720 fitted into the chosen 640x480 keeps its proportions.
                Assert.Contains("640x360", Run("-i \"" + oConvertor.DestinationFileFullPath + "\""));
            }
            finally
            {
                // Recursive, so converted files go too, also when an assertion failed.
                Directory.Delete(sDir, true);
            }
        }

        [Fact]
        public void DownloadWithAFormatChosenInTheMainWindowIsConvertedOnceItCompletes()
        {
            string sDir = Path.Combine(Path.GetTempPath(), "convert-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sDir);
            frmMain oMain = HistoryTests.NewMain();
            VideoDownloader oVD = new VideoDownloader("https://www.youtube.com/watch?v=clip", "Best Available", sDir, false, string.Empty, 0);
            // Program.sFFMPEGPath is shared by every test, so its value is restored in finally.
            string sFFMPEGPath = Program.sFFMPEGPath;
            try
            {
                // The FFmpeg setting of this machine (README), as LoadSettings sets it.
                Program.sFFMPEGPath = "/usr/bin/ffmpeg";
                string sSource = Path.Combine(sDir, "clip.mp4");
                Run("-v error -f lavfi -i testsrc=duration=2:size=320x240:rate=25 -f lavfi -i sine=duration=2 -shortest \"" + sSource + "\"");
                // Points the finished download at the generated clip, so no real download is
                // needed.
                typeof(VideoDownloader).GetField("m_FileName", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(oVD, sSource);
                // Convert to: Other, MP3 (cmbVideoFormat), as StartDownload then queues it.
                HistoryTests.Find<RadioButton>(oMain, "optOther").Checked = true;
                HistoryTests.Find<ComboBox>(oMain, "cmbVideoFormat").SelectedItem = "MP3";
                // Same order as StartDownload: queue the conversion, list the row, then raise
                // completion, which starts the conversion.
                HistoryTests.Call(oMain, "AddConversion", oVD);
                HistoryTests.Call(oMain, "AddDownloaderToList", oVD);
                HistoryTests.Call(oMain, "oVideoDownloader_Complete", oVD, EventArgs.Empty);
                // The row stays in the ConvertVideo state until the converter reports its end.
                for (int i = 0; i < 600 && oVD.DownloadState == VideoDownloader.enumDownloadState.ConvertVideo; i++)
                {
                    // 600 × 100 ms bounds the wait to 60 s.
                    Thread.Sleep(100);
                }
                Assert.Equal(VideoDownloader.enumDownloadState.Completed, oVD.DownloadState);
                Assert.True(File.Exists(Path.Combine(sDir, "clip.mp3")));
            }
            finally
            {
                Program.sFFMPEGPath = sFFMPEGPath;
                oMain.Dispose();
                HistoryTests.Delete(oVD);
                Directory.Delete(sDir, true);
            }
        }

        [Fact]
        public void FileThatIsNoVideoEndsInTheErrorState()
        {
            string sDir = Path.Combine(Path.GetTempPath(), "convert-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sDir);
            try
            {
                string sSource = Path.Combine(sDir, "notes.mp4");
                File.WriteAllText(sSource, "not a video");
                cVideoConvertor oConvertor = ConvertFile(sSource, eConversonFormat.eMP3, string.Empty, sDir);
                Assert.Equal(eProgressState.eError, oConvertor.ProgressState);
                // A failed conversion leaves no output file behind.
                Assert.False(File.Exists(Path.Combine(sDir, "notes.mp3")));
                // An encoder that cannot be started ends the conversion in the same state.
                Assert.Equal(eProgressState.eError, ConvertFile(sSource, eConversonFormat.eMP3, string.Empty, sDir, Path.Combine(sDir, "no-ffmpeg")).ProgressState);
            }
            finally
            {
                Directory.Delete(sDir, true);
            }
        }
    }
}
