extern alias rec;
using System.Drawing;
using Xunit;

namespace Tests
{
    /// <summary>Each program's Properties.Resources: a string, an image and an icon load under Mono.</summary>
    public class ResourceTests
    {
        [Fact]
        public void DownloaderResourcesLoad()
        {
            // frmMain: lblVideoHistoryCount.Text = String.Format(Resources.Main_VideoHistory, Program.nHistoryCount).
            Assert.Equal("Video history (3)", string.Format(YouTubeDownloader.Properties.Resources.Main_VideoHistory, 3));
            using (Bitmap oImage = YouTubeDownloader.Properties.Resources.close_n)
            {
                // 32 and 240 are the widths of the shipped image files; a replaced image changes
                // them.
                Assert.Equal(32, oImage.Width);
            }
            using (Icon oIcon = YouTubeDownloader.Properties.Resources.fastVD)
            {
                Assert.True(oIcon.Width > 0);
            }
        }

        [Fact]
        public void RecorderResourcesLoad()
        {
            // rec is the extern alias for the recorder's assembly, whose Properties.Resources
            // would clash with the downloader's.
            Assert.Equal("Save", rec::FastScreenRecorder.Properties.Resources.Main_Save);
            using (Bitmap oImage = rec::FastScreenRecorder.Properties.Resources.start_btn_n)
            {
                Assert.Equal(240, oImage.Width);
            }
            using (Icon oIcon = rec::FastScreenRecorder.Properties.Resources.recording_tray_icon_1)
            {
                // ToBitmap makes the icon decode, not just report a size.
                Assert.NotNull(oIcon.ToBitmap());
            }
        }
    }
}
