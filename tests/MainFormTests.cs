using Xunit;
using YouTubeDownloader;

namespace Tests
{
    /// <summary>The main window's StartDownload: its URL checks and the active-download limit.</summary>
    public class MainFormTests
    {
        [Fact]
        public void EmptyUrlIsRefusedWithAMessage()
        {
            Assert.NotEmpty(frmMain.CheckVideoUrl(""));
            Assert.NotEmpty(frmMain.CheckVideoUrl("   "));
        }

        [Fact]
        public void MalformedUrlIsRefusedWithAMessage()
        {
            // A scheme is required, and only web schemes pass.
            Assert.NotEmpty(frmMain.CheckVideoUrl("www.youtube.com/watch?v=abc"));
            Assert.NotEmpty(frmMain.CheckVideoUrl("ftp://www.example.com/video"));
        }

        [Fact]
        public void VideoPageUrlIsAccepted()
        {
            // Spaces around the URL are trimmed before it is checked.
            Assert.Equal(string.Empty, frmMain.CheckVideoUrl(" https://www.youtube.com/watch?v=aqz-KE-bpKQ "));
        }

        [Fact]
        public void TrialRunsAtMostFiveDownloads()
        {
            // Unregistered, the limit is five whatever the maximum setting says: 4 running allow a
            // start, 5 don't, even with 10 set.
            Assert.True(frmMain.CanStartDownload(4, false, 0, 50));
            Assert.False(frmMain.CanStartDownload(5, false, 10, 50));
        }

        [Fact]
        public void RegisteredCopyFollowsItsMaxActiveSetting()
        {
            Assert.True(frmMain.CanStartDownload(1, true, 2, 50));
            // Registered with a maximum of 2: 1 running allows a start, 2 don't.
            Assert.False(frmMain.CanStartDownload(2, true, 2, 50));
        }

        [Fact]
        public void RegisteredCopyWithNoMaximumUsesTheSafeLimit()
        {
            // A maximum of 0 means none, so the last argument, 50, caps the count.
            Assert.True(frmMain.CanStartDownload(49, true, 0, 50));
            Assert.False(frmMain.CanStartDownload(50, true, 0, 50));
        }
    }
}
