using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using YouTubeDownloader;

namespace Tests
{
    /// <summary>The downloader's history, pending-download and download-complete windows, filled from
    /// saved downloads as the main window and frmHistory read them.</summary>
    [Collection("Main window")]
    public class HistoryTests
    {
        internal static object Call(object oTarget, string sMethod, params object[] arrArgs)
        {
            return oTarget.GetType().GetMethod(sMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oTarget, arrArgs);
        }

        internal static T Find<T>(Form oForm, string sName) where T : Control
        {
            return (T)oForm.Controls.Find(sName, true)[0];
        }

        /// <summary>Saves a download of the stand-in's site in the given state, titled after its id.</summary>
        static VideoDownloader Saved(string sVideoId, VideoDownloader.enumDownloadState eState)
        {
            VideoDownloader oVD = new VideoDownloader("https://www.youtube.com/watch?v=" + sVideoId, "Best Available", "/tmp", false, string.Empty, 0);
            typeof(VideoDownloader).GetField("m_VideoTitle", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(oVD, "Title " + sVideoId);
            oVD.DownloadState = eState;
            oVD.SaveDetail();
            return oVD;
        }

        /// <summary>A main window as the program makes its one; its constructor fills the program's
        /// schedule-type list, which an earlier window of this test run has filled already (the
        /// tests that make one share the "Main window" collection, so they never run at once).</summary>
        internal static frmMain NewMain()
        {
            Program.oScheduleTypeDict.Clear();
            return new frmMain();
        }

        internal static void Delete(params VideoDownloader[] arrDownloads)
        {
            using (RegistryKey oKey = Registry.CurrentUser.OpenSubKey(Program.sRegistryLocation + "\\DownloadList", true))
            {
                foreach (VideoDownloader oVD in arrDownloads)
                {
                    oKey.DeleteValue(oVD.Id, false);
                }
            }
        }

        /// <summary>
        /// Deletes the saved downloads of sUrl: a download test's threads may still save it after the test
        /// ended, and every saved download is loaded by the main window's list (LoadCurrentList).
        /// </summary>
        internal static void ForgetSaved(string sUrl)
        {
            using (RegistryKey oKey = Registry.CurrentUser.OpenSubKey(Program.sRegistryLocation + "\\DownloadList", true))
            {
                foreach (string sId in oKey == null ? new string[0] : oKey.GetValueNames())
                {
                    VideoDownloader oVD = new VideoDownloader(true);
                    oVD.LoadDetail(System.Text.Encoding.Unicode.GetString((byte[])oKey.GetValue(sId)));
                    if (oVD.Videourl == sUrl)
                        oKey.DeleteValue(sId, false);
                }
            }
        }

        [Fact]
        public void HistoryListsTheRemovedDownloadsOnly()
        {
            VideoDownloader oRemoved = Saved("clip", VideoDownloader.enumDownloadState.Completed);
            VideoDownloader oKept = Saved("second", VideoDownloader.enumDownloadState.Completed);
            try
            {
                // The main window's Remove marks the download as history.
                oRemoved.Remove();
                using (frmHistory oHistory = new frmHistory())
                {
                    List<string> oIds = new List<string>();
                    foreach (DataGridViewRow oRow in Find<DataGridView>(oHistory, "gvDownloadList").Rows)
                    {
                        oIds.Add(Convert.ToString(oRow.Cells["Id"].Value));
                        if (Convert.ToString(oRow.Cells["Id"].Value) == oRemoved.Id)
                        {
                            Assert.Equal("Title clip", oRow.Cells["VideoTitle"].Value);
                        }
                    }
                    Assert.Contains(oRemoved.Id, oIds);
                    Assert.DoesNotContain(oKept.Id, oIds);
                }
            }
            finally
            {
                Delete(oRemoved, oKept);
            }
        }

        [Fact]
        public void UnfinishedDownloadIsOfferedOnTheFifthTickAfterTheStart()
        {
            VideoDownloader oPaused = Saved("clip", VideoDownloader.enumDownloadState.Downloading);
            // A download that ended in an error (the trial's limit, an unavailable video) is not offered.
            VideoDownloader oFailed = Saved("gone", VideoDownloader.enumDownloadState.ErrorOccured);
            frmMain oMain = NewMain();
            try
            {
                Program.oFrmMain = oMain;
                Call(oMain, "LoadCurrentList");
                for (int i = 0; i < 4; i++)
                {
                    Call(oMain, "tmrPendingDownload_Tick", null, EventArgs.Empty);
                }
                Assert.Empty(OpenForms<frmPendingDownload>());
                Call(oMain, "tmrPendingDownload_Tick", null, EventArgs.Empty);
                frmPendingDownload oPending = Assert.Single(OpenForms<frmPendingDownload>());
                List<string> oTitles = new List<string> { Find<Label>(oPending, "lblTitle").Text, Find<Label>(oPending, "lblTitle2").Text, Find<Label>(oPending, "lblTitle3").Text };
                Assert.Contains("Title clip", oTitles);
                Assert.DoesNotContain("Title gone", oTitles);
                oPending.Close();
            }
            finally
            {
                Program.oFrmMain = null;
                oMain.Dispose();
                Delete(oPaused, oFailed);
            }
        }

        [Fact]
        public void FinishedDownloadShowsTheCompleteWindowWithItsTitle()
        {
            VideoDownloader oDone = Saved("clip", VideoDownloader.enumDownloadState.Downloading);
            frmMain oMain = NewMain();
            try
            {
                Program.ShowDownloadComplete = true;
                Call(oMain, "AddDownloaderToList", oDone);
                oDone.DownloadState = VideoDownloader.enumDownloadState.Completed;
                Call(oMain, "oVideoDownloader_Complete", oDone, EventArgs.Empty);
                frmDownloadComplete oComplete = Assert.Single(OpenForms<frmDownloadComplete>());
                Assert.Equal("Title clip", Find<Label>(oComplete, "lblTitle").Text);
                oComplete.Close();
            }
            finally
            {
                oMain.Dispose();
                Delete(oDone);
            }
        }

        static List<T> OpenForms<T>() where T : Form
        {
            List<T> oForms = new List<T>();
            foreach (Form oForm in Application.OpenForms)
            {
                if (oForm is T)
                {
                    oForms.Add((T)oForm);
                }
            }
            return oForms;
        }
    }
}
