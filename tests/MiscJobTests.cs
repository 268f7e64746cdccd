using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using YouTubeDownloader;

namespace Tests
{
    /// <summary>
    /// Answers the windows a modal call opens: every 100 ms hands each open form to an action (which
    /// posts its clicks with BeginInvoke, so that a message box they open is answered in turn).
    /// </summary>
    internal sealed class ModalAnswers : IDisposable
    {
        /// <summary>
        /// A Forms timer ticks through the message loop, so it keeps firing while a modal
        /// ShowDialog loop runs on this thread.
        /// </summary>
        readonly System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer() { Interval = 100 };

        public ModalAnswers(Action<Form> oAnswer)
        {
            oTimer.Tick += delegate
            {
                // Copied first, because an answer that closes a form changes Application.OpenForms
                // during the loop.
                foreach (Form oForm in Application.OpenForms.Cast<Form>().ToList())
                    oAnswer(oForm);
            };
            oTimer.Start();
        }

        /// <summary>True for a message box (Mono's MessageBox form).</summary>
        public static bool IsMessageBox(Form oForm)
        {
            return oForm.GetType().Name.Contains("MessageBox");
        }

        /// <summary>Calls a (private) method of oTarget, e.g. a click handler.</summary>
        public static object Call(object oTarget, string sMethod, params object[] oArgs)
        {
            // Unlike HistoryTests.Call, public members are found as well.
            return oTarget.GetType().GetMethod(sMethod, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(oTarget, oArgs);
        }

        /// <summary>A (private) field of oTarget, e.g. a control.</summary>
        public static T Field<T>(object oTarget, string sField)
        {
            return (T)oTarget.GetType().GetField(sField, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(oTarget);
        }

        public void Dispose()
        {
            // Stops the answers once the modal call has returned.
            oTimer.Dispose();
        }
    }

    /// <summary>
    /// The downloader's other jobs as the main window starts them: error report and feedback to the
    /// vendor's report service (the web stand-in keeps them in reports.txt), the tray, the language
    /// menu, About, Help and Supported sites, the Record tab's nag.
    /// </summary>
    public class MiscJobTests : IClassFixture<WebStandIn>
    {
        readonly int nWebPort;

        public MiscJobTests(WebStandIn oWeb)
        {
            nWebPort = oWeb.nPort;
            // xUnit makes a new instance for each test, so every test starts with the proxy on
            // oWeb's port.
            Program.bUseProxy = true;
            Program.sAddress = "127.0.0.1";
            Program.nPort = oWeb.nPort;
        }

        /// <summary>A main window as the program makes its one: it fills Program's schedule types itself.</summary>
        static frmMain NewMainWindow()
        {
            Program.oScheduleTypeDict.Clear();
            return new frmMain();
        }

        /// <summary>The last report the web stand-in's report service stored.</summary>
        static string LastReport()
        {
            string sFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cache", "web-stand-in", "reports.txt");
            // Empty when nothing has been reported yet.
            return File.Exists(sFile) ? File.ReadAllLines(sFile).LastOrDefault() ?? string.Empty : string.Empty;
        }

        /// <summary>A download in the main window's list, in the given state.</summary>
        static VideoDownloader Download(frmMain oForm, string sUrl, VideoDownloader.enumDownloadState eState, bool bReported)
        {
            // Put straight into the window's list, keyed by Id, without any download running.
            VideoDownloader oDownload = new VideoDownloader(false) { Videourl = sUrl, DownloadState = eState, IsErrorReported = bReported };
            ModalAnswers.Field<Dictionary<string, VideoDownloader>>(oForm, "oDownloadDict")[oDownload.Id] = oDownload;
            return oDownload;
        }

        /// <summary>Removes the downloads' saved entries (SaveDetail) from the registry.</summary>
        static void Forget(params VideoDownloader[] oDownloads)
        {
            // CreateSubKey opens or creates the key, so it is never null here.
            using (RegistryKey oKey = Registry.CurrentUser.CreateSubKey(Program.sRegistryLocation + "\\DownloadList"))
                foreach (VideoDownloader oDownload in oDownloads)
                    oKey.DeleteValue(oDownload.Id, false);
        }

        [Fact]
        public void SubmitErrorsSendsTheUnreportedFailuresAndMarksThem()
        {
            // reports.txt keeps growing across runs, so a unique mark identifies this test's
            // report.
            string sMark = Guid.NewGuid().ToString("N");
            using (frmMain oForm = NewMainWindow())
            {
                VideoDownloader oFailed = Download(oForm, "https://www.youtube.com/watch?v=gone", VideoDownloader.enumDownloadState.ErrorOccured, false);
                VideoDownloader oReported = Download(oForm, "https://www.youtube.com/watch?v=told", VideoDownloader.enumDownloadState.ErrorOccured, true);
                List<string> lstListed = new List<string>();
                // The form stays open between ticks, so it is filled and submitted only once.
                bool bAnswered = false;
                try
                {
                    using (new ModalAnswers(f =>
                    {
                        if (f is frmReportError && !bAnswered)
                        {
                            bAnswered = true;
                            // Each checked item pairs a download Id with its URL.
                            foreach (KeyValuePair<string, string> oItem in ModalAnswers.Field<CheckedListBox>(f, "lstUrls").CheckedItems)
                                lstListed.Add(oItem.Key);
                            ModalAnswers.Field<TextBox>(f, "txtComments").Text = sMark;
                            f.BeginInvoke((MethodInvoker)delegate { ModalAnswers.Call(f, "btnSubmit_Click", f, EventArgs.Empty); });
                        }
                        else if (ModalAnswers.IsMessageBox(f))
                            f.Close();
                    }))
                    {
                        // Returns only after the report form and its message boxes are closed.
                        ModalAnswers.Call(oForm, "btnSubmitError_Click", oForm, EventArgs.Empty);
                    }
                    Assert.Contains(oFailed.Id, lstListed);
                    Assert.DoesNotContain(oReported.Id, lstListed);
                    string sReport = LastReport();
                    Assert.Contains(sMark, sReport);
                    // The URL goes out form-encoded, so "=" appears as %3d. The one already
                    // reported is left out.
                    Assert.Contains("v%3dgone", sReport);
                    Assert.DoesNotContain("v%3dtold", sReport);
                    Assert.True(oFailed.IsErrorReported);
                    Assert.Equal(YouTubeDownloader.Properties.Resources.Main_ErrorSubmitted, oFailed.Status);
                }
                finally
                {
                    Forget(oFailed, oReported);
                }
            }
        }

        [Fact]
        public void FeedbackWithoutACommentIsRefusedThenSent()
        {
            string sMark = Guid.NewGuid().ToString("N");
            int nTries = 0, nMessages = 0;
            using (frmMain oForm = NewMainWindow())
            using (new ModalAnswers(f =>
            {
                // The empty Submit opens a refusal message. Equal counts keep the form from being
                // submitted again until that message has been closed.
                if (f is frmReportError && nTries == nMessages)
                {
                    // First Submit with an empty comment, then with one.
                    if (nTries++ == 1)
                        ModalAnswers.Field<TextBox>(f, "txtComments").Text = sMark;
                    f.BeginInvoke((MethodInvoker)delegate { ModalAnswers.Call(f, "btnSubmit_Click", f, EventArgs.Empty); });
                }
                else if (ModalAnswers.IsMessageBox(f))
                {
                    nMessages++;
                    f.Close();
                }
            }))
            {
                ModalAnswers.Call(oForm, "btnSubmitFeedback_Click", oForm, EventArgs.Empty);
            }
            // One refused try, then one sent.
            Assert.Equal(2, nTries);
            // The comment arrives as the comments field, directly followed by urls.
            Assert.Contains("comments=" + sMark + "&urls=", LastReport());
        }

        [Fact]
        public void ReportTheServiceCannotTakeIsNotMarkedSent()
        {
            // Port 0 gets a free port from the system. Stopping the listener leaves a port where
            // connections are refused.
            TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
            oListener.Start();
            Program.nPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
            oListener.Stop();
            try
            {
                using (frmReportError oReport = new frmReportError())
                {
                    oReport.UrlListToSubmit = new Dictionary<string, string>() { { "id1", "https://www.youtube.com/watch?v=gone" } };
                    using (new ModalAnswers(f =>
                    {
                        if (ModalAnswers.IsMessageBox(f))
                            f.Close();
                        else if (f == oReport && f.Tag == null)
                        {
                            f.Tag = "submitted";
                            // Close is posted from inside the Submit call, so it runs after Submit
                            // and any message box it opened. Closing ends ShowDialog.
                            f.BeginInvoke((MethodInvoker)delegate { ModalAnswers.Call(f, "btnSubmit_Click", f, EventArgs.Empty); f.BeginInvoke((MethodInvoker)f.Close); });
                        }
                    }))
                    {
                        oReport.ShowDialog();
                    }
                    Assert.False(oReport.SubmitSuccess);
                    Assert.Empty(oReport.SubmittedIds);
                }
            }
            finally
            {
                // Program.nPort is global, so the WebStandIn port is put back for later tests.
                Program.nPort = nWebPort;
            }
        }

        /// <summary>The main window's green button counts the trial's days down from the install day, then says it expired.</summary>
        [Fact]
        public void DaysRemainingButtonShowsTheTrialDaysLeftThenExpired()
        {
            int nSaved = Program.nInstalldate;
            try
            {
                using (frmMain oForm = NewMainWindow())
                {
                    Program.nInstalldate = Program.GetCurrentDate();
                    // The button text is set when the window is shown. A later change needs
                    // SetRegistrationState to run again.
                    oForm.Show();
                    Assert.Equal("Days left: 7", ModalAnswers.Field<Control>(oForm, "btnDaysRemaining").Text);
                    // Installed today gives 7 days left. Eight days before today is past the
                    // trial.
                    Program.nInstalldate = Program.GetCurrentDate() - 8;
                    ModalAnswers.Call(oForm, "SetRegistrationState");
                    Assert.Equal("Trial expired", ModalAnswers.Field<Control>(oForm, "btnDaysRemaining").Text);
                }
            }
            finally
            {
                Program.nInstalldate = nSaved;
            }
        }

        [Fact]
        public void CloseGoesToTheTrayUnlessThatSettingIsOff()
        {
            bool bOldTray = Program.bCloseToSystemTray;
            try
            {
                using (frmMain oForm = NewMainWindow())
                {
                    bool bClosed = false;
                    oForm.FormClosed += delegate { bClosed = true; };
                    // Forces the window handle. Without one, Close would dispose the form without
                    // raising FormClosed.
                    IntPtr hWnd = oForm.Handle;
                    Program.bCloseToSystemTray = true;
                    ModalAnswers.Call(oForm, "btnClose_Click", oForm, EventArgs.Empty);
                    Assert.False(bClosed);
                    Assert.False(oForm.Visible);

                    // A double click on the tray icon with another button than the left one does nothing.
                    ModalAnswers.Call(oForm, "notifyIcon1_MouseDoubleClick", oForm, new MouseEventArgs(MouseButtons.Right, 2, 0, 0, 0));
                    Assert.False(oForm.Visible);

                    Program.bCloseToSystemTray = false;
                    ModalAnswers.Call(oForm, "btnClose_Click", oForm, EventArgs.Empty);
                    Assert.True(bClosed);
                }
            }
            finally
            {
                Program.bCloseToSystemTray = bOldTray;
            }
        }

        [Fact]
        public void ExitAsksFirstWhileADownloadRuns()
        {
            using (frmMain oForm = NewMainWindow())
            {
                VideoDownloader oRunning = Download(oForm, "https://www.youtube.com/watch?v=clip", VideoDownloader.enumDownloadState.Downloading, false);
                int nAsked = 0;
                using (new ModalAnswers(f =>
                {
                    if (ModalAnswers.IsMessageBox(f))
                    {
                        // Closing the question is not a Yes: the program keeps running.
                        nAsked++;
                        f.Close();
                    }
                }))
                {
                    // Wrapped in an array, so null reaches CheckAndClose as its argument and is
                    // not taken as the argument list.
                    Assert.False((bool)ModalAnswers.Call(oForm, "CheckAndClose", new object[] { null }));
                }
                Assert.Equal(1, nAsked);
                oRunning.DownloadState = VideoDownloader.enumDownloadState.Completed;
                // With nothing running, no question is asked.
                Assert.True((bool)ModalAnswers.Call(oForm, "CheckAndClose", new object[] { null }));
            }
        }

        [Fact]
        public void LanguageMenuSavesANewLanguageOnlyAndAsksToRestart()
        {
            string sOldCode = Program.sLanguageCode;
            int nAsked = 0;
            try
            {
                Program.sLanguageCode = "en";
                using (frmMain oForm = NewMainWindow())
                using (new ModalAnswers(f =>
                {
                    if (ModalAnswers.IsMessageBox(f))
                    {
                        nAsked++;
                        f.Close();
                    }
                }))
                {
                    ModalAnswers.Call(oForm, "btnFlag_Click", oForm, EventArgs.Empty);
                    // The menu opened by the click is closed, and its items are handled through
                    // the click handler directly.
                    ModalAnswers.Field<ContextMenuStrip>(oForm, "mnuLanguage").Close();
                    ModalAnswers.Call(oForm, "mnuLanguageItem_Click", ModalAnswers.Field<ContextMenuStrip>(oForm, "mnuLanguage").Items["mnuEnglish"], EventArgs.Empty);
                    // Choosing the language already in use saves and asks nothing.
                    Assert.Equal(0, nAsked);
                    ModalAnswers.Call(oForm, "mnuLanguageItem_Click", ModalAnswers.Field<ContextMenuStrip>(oForm, "mnuLanguage").Items["mnuGerman"], EventArgs.Empty);
                }
                Assert.Equal(1, nAsked);
                using (RegistryKey oKey = Registry.CurrentUser.OpenSubKey(Program.sRegistryLocation))
                    Assert.Equal("de", oKey.GetValue("Language"));
            }
            finally
            {
                Program.sLanguageCode = sOldCode;
                // Restores both the value in memory and the saved one.
                Program.SaveSetting("Language", sOldCode);
            }
        }

        [Fact]
        public void AboutOpensOverTheMainWindowAndItsLinksNeedNoBrowser()
        {
            string sVersion = null;
            using (frmMain oForm = NewMainWindow())
            using (new ModalAnswers(f =>
            {
                if (f is frmAbout && sVersion == null)
                {
                    sVersion = ModalAnswers.Field<Label>(f, "lblVersionLabel").Text;
                    f.BeginInvoke((MethodInvoker)delegate
                    {
                        // No link is passed. The click must still end without a browser.
                        ModalAnswers.Call(f, "lnkEula_LinkClicked", f, new LinkLabelLinkClickedEventArgs(null));
                        ModalAnswers.Call(f, "btnClose_Click", f, EventArgs.Empty);
                    });
                }
            }))
            {
                ModalAnswers.Call(oForm, "aboutToolStripMenuItem_Click", oForm, EventArgs.Empty);
            }
            // The label reads About_Version followed by the assembly's informational version.
            string sProductVersion = typeof(Program).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
            Assert.Equal(YouTubeDownloader.Properties.Resources.About_Version + sProductVersion, sVersion);
        }

        [Fact]
        public void HelpAndSupportedSitesWithoutABrowserAreLoggedNotThrown()
        {
            string sLog = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Program.sApplicationProductWithoutSpace, "ErrorLog.txt");
            // The log keeps earlier runs, so only lines added after this count are checked.
            int nBefore = File.Exists(sLog) ? File.ReadAllLines(sLog).Length : 0;
            using (frmMain oForm = NewMainWindow())
            {
                ModalAnswers.Call(oForm, "helpToolStripMenuItem_Click", oForm, EventArgs.Empty);
                ModalAnswers.Call(oForm, "lnkSupportedSites_LinkClicked", oForm, new LinkLabelLinkClickedEventArgs(null));
            }
            // No program opens web addresses here (no xdg-open): Process.Start fails and the window logs it.
            string[] sAdded = File.ReadAllLines(sLog).Skip(nBefore).ToArray();
            // Each logged failure carries its method name followed by "|".
            Assert.Contains(sAdded, l => l.Contains("frmMain.ShowHelp|"));
            Assert.Contains(sAdded, l => l.Contains("frmMain.ShowSupportedsites|"));
        }

        [Fact]
        public void RecordTabStartsNothingWhenTheNagIsClosed()
        {
            bool bOldRegistered = Program.bRegistered;
            bool bNagged = false;
            try
            {
                Program.bRegistered = false;
                using (frmMain oForm = NewMainWindow())
                using (new ModalAnswers(f =>
                {
                    if (f is frmRecordNag && !bNagged)
                    {
                        bNagged = true;
                        f.BeginInvoke((MethodInvoker)delegate { ModalAnswers.Call(f, "btnClose_Click", f, EventArgs.Empty); });
                    }
                }))
                {
                    ModalAnswers.Call(oForm, "btnTabRecord_Click", oForm, EventArgs.Empty);
                    Assert.True(bNagged);
                    // An unchanged window state is the sign that nothing was started.
                    Assert.NotEqual(FormWindowState.Minimized, oForm.WindowState);
                }
            }
            finally
            {
                Program.bRegistered = bOldRegistered;
            }
        }
    }

    /// <summary>
    /// Program.Main run as the README starts it, in a home of its own, against a running copy that
    /// this test stands for (the hand-over file names a port the test listens on).
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// xUnit makes an instance per test, so each test gets its own home.
        /// </summary>
        readonly string sHome = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));

        /// <summary>Starts the downloader with sArgs and returns the "message action" line it hands over.</summary>
        string Start(string sArgs, out Process oProcess)
        {
            // With XDG_DATA_HOME removed, the program's data folder under HOME is .local/share.
            string sDataDir = Path.Combine(sHome, ".local", "share", Program.sApplicationProductWithoutSpace);
            Directory.CreateDirectory(sDataDir);
            TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
            oListener.Start();
            // The port file makes the started program believe a copy is already running on this
            // port.
            File.WriteAllText(Path.Combine(sDataDir, "running.port"), ((IPEndPoint)oListener.LocalEndpoint).Port.ToString());

            ProcessStartInfo oInfo = new ProcessStartInfo("mono", "\"" + typeof(Program).Assembly.Location + "\" " + sArgs) { UseShellExecute = false };
            oInfo.EnvironmentVariables["HOME"] = sHome;
            // Lets Mono resolve paths regardless of case and with backslashes.
            oInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            oInfo.EnvironmentVariables.Remove("XDG_DATA_HOME");
            oProcess = Process.Start(oInfo);
            try
            {
                Task<TcpClient> oAccept = oListener.AcceptTcpClientAsync();
                // Fails after 30 s if the program never connects.
                Assert.True(oAccept.Wait(30000), "the start reached no running copy");
                using (TcpClient oClient = oAccept.Result)
                {
                    NetworkStream oStream = oClient.GetStream();
                    // Reads the one line the program sends, then answers "ok".
                    string sLine = new StreamReader(oStream).ReadLine();
                    new StreamWriter(oStream) { AutoFlush = true }.WriteLine("ok");
                    return sLine;
                }
            }
            finally
            {
                // Stopped also when the wait failed, so the port is freed.
                oListener.Stop();
            }
        }

        [Fact]
        public void SecondStartBringsTheFirstForwardAndEnds()
        {
            Process oProcess;
            // A plain start hands over " 1"; with /uninstall it hands over " 2".
            Assert.Equal(Win32Apis.msgShowMe + " 1", Start(string.Empty, out oProcess));
            Assert.True(oProcess.WaitForExit(30000));
            // After the hand-over this copy ends with exit code 0.
            Assert.Equal(0, oProcess.ExitCode);
            Directory.Delete(sHome, true);
        }

        [Fact]
        public void UninstallStartClosesTheRunningCopyThenAsksBeforeUninstall()
        {
            Process oProcess;
            Assert.Equal(Win32Apis.msgShowMe + " 2", Start("/uninstall", out oProcess));
            try
            {
                // Unregistered, it now waits on frmBeforeUninstall instead of ending.
                Assert.False(oProcess.WaitForExit(5000));
            }
            finally
            {
                // Still waiting after the check, so it is killed before the home is removed.
                if (!oProcess.HasExited)
                    oProcess.Kill();
                oProcess.WaitForExit();
                Directory.Delete(sHome, true);
            }
        }
    }
}
