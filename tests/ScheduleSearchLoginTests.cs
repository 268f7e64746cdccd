using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using YouTubeDownloader;
using YouTubeDownloader.CustomControls;

namespace Tests
{
    /// <summary>
    /// The tests that point the program's proxy setting at a web stand-in; they run alone, since
    /// other tests change the same settings.
    /// </summary>
    [CollectionDefinition("web stand-in", DisableParallelization = true)]
    public class WebStandInCollection
    {
    }

    /// <summary>
    /// The downloader's schedule, search and site login, each through the forms the user works
    /// with; search and login against the web stand-in.
    /// </summary>
    [Collection("web stand-in")]
    public class ScheduleSearchLoginTests : IClassFixture<WebStandIn>
    {
        /// <summary>
        /// xUnit shares one WebStandIn across this class's tests but builds a new test object per
        /// test.
        /// </summary>
        WebStandIn oWeb;

        public ScheduleSearchLoginTests(WebStandIn oWeb)
        {
            this.oWeb = oWeb;
            // These proxy settings are static and other tests change them, so each test sets them
            // again here.
            Program.bUseProxy = true;
            Program.sAddress = "127.0.0.1";
            Program.nPort = oWeb.nPort;
        }

        /// <summary>
        /// Reads a private field by name; a renamed field makes GetField return null and this
        /// throws.
        /// </summary>
        static T Field<T>(object oObject, string sName)
        {
            return (T)oObject.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oObject);
        }

        /// <summary>
        /// Invokes a private (sender, EventArgs) handler as a click would, with the object itself
        /// as sender.
        /// </summary>
        static void Call(object oObject, string sName)
        {
            oObject.GetType().GetMethod(sName, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oObject, new object[] { oObject, EventArgs.Empty });
        }

        [Fact]
        public void UnregisteredCopyShowsTheSavedScheduleButCannotSaveOne()
        {
            string sKey = "Software\\" + Program.sRegistrySubLocation + "\\Schedule";
            using (RegistryKey oKey = Registry.CurrentUser.CreateSubKey(sKey))
            {
                // 3 is read as weekly, as the check of schTypeWeekly below shows.
                oKey.SetValue("ScheduleType", 3);
                oKey.SetValue("DaysOfWeek", 2 | 32); // Monday and Friday
                // Dates are stored as ticks, so SetValue writes them as 64-bit values.
                oKey.SetValue("StartDate", new DateTime(2030, 1, 7).Ticks);
                oKey.SetValue("StartTime", new DateTime(2030, 1, 7, 8, 30, 0).Ticks);
                // -1 is read as no end time, which leaves dtEndTime unchecked.
                oKey.SetValue("EndTime", -1L);
            }
            Program.bRegistered = false;
            frmSchedule oForm = new frmSchedule();
            try
            {
                // The saved schedule is shown only once the form loads, so Show comes before the
                // checks.
                oForm.Show();
                Assert.True(Field<RadioButton>(oForm, "schTypeWeekly").Checked);
                Assert.True(Field<CheckBox>(oForm, "chkMonday").Checked);
                Assert.True(Field<CheckBox>(oForm, "chkFriday").Checked);
                Assert.False(Field<CheckBox>(oForm, "chkSunday").Checked);
                Assert.False(Field<DateTimePicker>(oForm, "dtEndTime").Checked);
                Assert.False(Field<Panel>(oForm, "panelschButton").Enabled);
                Assert.True(Field<Label>(oForm, "lblNotAvailable").Visible);
            }
            finally
            {
                oForm.Dispose();
                // false: a key already gone raises no error.
                Registry.CurrentUser.DeleteSubKeyTree(sKey, false);
            }
        }

        [Fact]
        public void SearchTabListsTheFoundVideoAndItsDownloadButtonHandsOnItsAddress()
        {
            // The file name becomes the video id in the expected address and the title metadata
            // the tile's title; WaitForExit makes sure the file exists before the search.
            Process.Start(new ProcessStartInfo("ffmpeg", "-loglevel error -y -f lavfi -i testsrc=duration=1:size=160x120:rate=10 " +
                "-metadata title=\"Calm Sea Waves\" \"" + Path.Combine(oWeb.sDir, "seawaves001.mp4") + "\"") { UseShellExecute = false }).WaitForExit();
            cSearchResult oPanel = new cSearchResult();
            // With no message loop here, the search's worker reports back on a pool thread.
            SynchronizationContext oSavedContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            try
            {
                string sAdded = null;
                oPanel.DownloadVideo += delegate (object sender, string sUrl, ref bool bSuccess) { sAdded = sUrl; bSuccess = true; };
                FlowLayoutPanel oResults = Field<FlowLayoutPanel>(oPanel, "flpResults");
                Label lblStatus = Field<Label>(oPanel, "lblStatus");

                // Both queries use one panel, so the checks after the loop also show that an empty
                // search clears the earlier tile.
                foreach (string sQuery in new[] { "sea waves", "nosuchvideo" })
                {
                    oPanel.SearchVideo(sQuery);
                    // Waits up to 60 seconds for the status to leave "Searching..."; on timeout
                    // the asserts below fail instead of the test hanging.
                    DateTime oUntil = DateTime.Now.AddSeconds(60);
                    while (lblStatus.Text == "Searching..." && DateTime.Now < oUntil)
                        Thread.Sleep(100);
                    if (sQuery == "sea waves")
                    {
                        cVideoInfo oTile = Assert.IsType<cVideoInfo>(Assert.Single(oResults.Controls));
                        Assert.Equal("Calm Sea Waves", oTile.VideoTitle);
                        // The tile's button must raise the panel's DownloadVideo with the watch
                        // address built from the video id.
                        Call(oTile, "btnDownload_Click");
                        Assert.Equal("https://www.youtube.com/watch?v=seawaves001", sAdded);
                    }
                }
                Assert.Empty(oResults.Controls);
                Assert.Equal("No videos found.", lblStatus.Text);
            }
            finally
            {
                oPanel.Dispose();
                SynchronizationContext.SetSynchronizationContext(oSavedContext);
            }
        }

        [Fact]
        public void SiteLoginSignsInWithTheAccountTypedInAndKeepsItsCookies()
        {
            cYtUtility oSaved = Program.oYoutube;
            IWebProxy oSavedProxy = WebRequest.DefaultWebProxy;
            frmCredentials oForm = new frmCredentials();
            try
            {
                // The site sign-in uses the default proxy, as on a desktop with a proxy set.
                WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", oWeb.nPort);
                // A new, empty cookie container, so LOGIN_INFO below can only come from this
                // sign-in.
                Program.oYoutube = new cYtUtility() { Cookies = new CookieContainer() };
                oForm.VideoDownloaderobj = new VideoDownloader(true) { Videourl = "https://www.youtube.com/watch?v=privclip001" };
                Field<TextBox>(oForm, "txtUser").Text = "viewer@example.com";
                Field<TextBox>(oForm, "txtpassword").Text = "s3cret";
                // The asserts follow at once, so the sign-in must finish inside the click handler.
                Call(oForm, "btnSave_Click");
                Assert.True(Program.oYoutube.HelperAuthenticated);
                Assert.True(Program.oYoutube.UserLoggedIn);
                Assert.NotNull(Program.oYoutube.Cookies.GetCookies(new Uri("https://www.youtube.com/"))["LOGIN_INFO"]);
            }
            finally
            {
                oForm.Dispose();
                Program.oYoutube = oSaved;
                WebRequest.DefaultWebProxy = oSavedProxy;
            }
        }

        [Fact]
        public void LoginOnlyVideoAsksForTheLoginUntilTheSiteSignInSucceeded()
        {
            Process.Start(new ProcessStartInfo("ffmpeg", "-loglevel error -y -f lavfi -i testsrc=duration=1:size=160x120:rate=10 " +
                "-metadata title=\"Members Clip\" \"" + Path.Combine(oWeb.sDir, "membclip001.mp4") + "\"") { UseShellExecute = false }).WaitForExit();
            File.WriteAllText(Path.Combine(oWeb.sDir, "unavailable.txt"), "membclip001|Sign in to confirm your age\n");
            cYtUtility oSaved = Program.oYoutube;
            IWebProxy oSavedProxy = WebRequest.DefaultWebProxy;
            string sFolder = Path.Combine(oWeb.sDir, "downloads");
            HistoryTests.ForgetSaved("https://www.youtube.com/watch?v=membclip001");
            VideoDownloader oVideo = new VideoDownloader("https://www.youtube.com/watch?v=membclip001", "Medium", sFolder, true, "127.0.0.1", oWeb.nPort);
            int nAsked = 0;
            oVideo.AuthenticationRequired += delegate { nAsked++; };
            // Choosing by an empty parameter list picks the parameterless StartDownload even where
            // overloads exist.
            MethodInfo oStart = typeof(VideoDownloader).GetMethod("StartDownload", BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                Directory.CreateDirectory(sFolder);
                WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", oWeb.nPort);
                Program.oYoutube = new cYtUtility() { Cookies = new CookieContainer(), Username = "viewer@example.com", Password = "s3cret" };
                // Not yet signed in to the site: the download raises AuthenticationRequired once.
                oStart.Invoke(oVideo, null);
                Assert.Equal(1, nAsked);
                Assert.True(Program.oYoutube.Login());
                // Once Login has succeeded, the second start must not ask again and reads the
                // title.
                oStart.Invoke(oVideo, null);
                Assert.Equal(1, nAsked);
                Assert.Equal("Members Clip", oVideo.VideoTitle);
            }
            finally
            {
                // Stops any work the downloader still has running after the test.
                oVideo.Cancel = true;
                Program.oYoutube = oSaved;
                WebRequest.DefaultWebProxy = oSavedProxy;
            }
        }

        /// <summary>A real click on the sign-in window's close button (X, by xdotool) closes the window.</summary>
        [Fact]
        public void SignInWindowClosesWithItsCloseButton()
        {
            // Needs a running X display and xdotool, since the click comes from outside the
            // process.
            using (frmCredentials oForm = new frmCredentials())
            {
                bool bClosed = false;
                oForm.FormClosed += delegate { bClosed = true; };
                oForm.Show();
                // Lets the window appear and lay out before its screen position is read.
                Application.DoEvents();
                Control oClose = Field<Control>(oForm, "btnClose");
                // The button's centre, in screen coordinates as xdotool expects them.
                System.Drawing.Point oPoint = oClose.PointToScreen(new System.Drawing.Point(oClose.Width / 2, oClose.Height / 2));
                Process.Start(new ProcessStartInfo("xdotool", string.Format("mousemove {0} {1} click 1", oPoint.X, oPoint.Y)) { UseShellExecute = false }).WaitForExit();
                // The click arrives as a window-system event, so messages are pumped for up to 10
                // seconds until FormClosed fires.
                for (DateTime oEnd = DateTime.Now.AddSeconds(10); !bClosed && DateTime.Now < oEnd; Thread.Sleep(20))
                    Application.DoEvents();
                Assert.True(bClosed);
            }
        }

        [Fact]
        public void SignInThatShowsTheFormAgainIsAFailedLogin()
        {
            IWebProxy oSavedProxy = WebRequest.DefaultWebProxy;
            try
            {
                WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", oWeb.nPort);
                cYtUtility oYoutube = new cYtUtility() { Cookies = new CookieContainer(), Username = "viewer@example.com", Password = string.Empty };
                Assert.False(oYoutube.Login());
                Assert.False(oYoutube.UserLoggedIn);
            }
            finally
            {
                WebRequest.DefaultWebProxy = oSavedProxy;
            }
        }
    }
}
