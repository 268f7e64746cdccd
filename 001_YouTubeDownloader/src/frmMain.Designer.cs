using System.Collections.Generic;
using Microsoft.Win32.TaskScheduler;
using System.ServiceProcess;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using System.IO;
using System;
using System.Data;
using System.Xml.XPath;
using Screen = System.Windows.Forms.Screen;
namespace YouTubeDownloader
{
        public partial class frmMain : Form
        {
                private bool CheckAndClose(FormClosingEventArgs e)
                {
                        bool retValue = false;
                        try
                        {
                                bool Downloading = false;
                                foreach (VideoDownloader oDownLoad in oDownloadDict.Values)
                                {
                                        if (oDownLoad.DownloadState == VideoDownloader.enumDownloadState.Downloading)
                                        {
                                                if (!Downloading)
                                                {
                                                        if (MessageBox.Show(YouTubeDownloader.Properties.Resources.Main_VideoDownloadProgressClose, Program.sApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) != DialogResult.Yes)
                                                        {
                                                                if (e != null)
                                                                {
                                                                        e.Cancel = true;
                                                                }
                                                                return retValue;
                                                        }
                                                }
                                                Downloading = true;
                                        }
                                        if (oDownLoad.DownloadState == VideoDownloader.enumDownloadState.ConvertVideo)
                                        {
                                                if (!Downloading)
                                                {
                                                        if (MessageBox.Show(YouTubeDownloader.Properties.Resources.Main_VideoConvertProgressClose, Program.sApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) != DialogResult.Yes)
                                                        {
                                                                if (e != null)
                                                                {
                                                                        e.Cancel = true;
                                                                }
                                                                return retValue;
                                                        }
                                                }
                                                if (oDictConvertorList.ContainsKey(oDownLoad.Id))
                                                {
                                                        cVideoConvertor oConvertor = oDictConvertorList[oDownLoad.Id];
                                                        oConvertor.Cancel = true;
                                                        oConvertor.ProgressState = eProgressState.eStopped;
                                                        oConvertor.Status = YouTubeDownloader.Properties.Resources.Conversion_Abort;
                                                        oDownLoad.SaveDetail();
                                                }
                                                Downloading = true;
                                        }
                                }
                                notifyIcon1.Dispose();
                                retValue = true;
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("CheckAndClose", ex.Message);
                        }
                        return retValue;
                }

                private void frmMain_VisibleChanged(object sender, EventArgs e)
                {
                        try
                        {
                                if (!Visible)
                                {
                                        notifyIcon1.ShowBalloonTip(1);
                                }

                                if (Visible)
                                {
                                        if (bAutostartminimized && !(Program.bRegistered) && !(bFormShown) && !(tmrHide.Enabled))
                                        {
                                                tmrRegister.Enabled = true;
                                        }

                                        if (bAutostartminimized && (Program.bRegistered) && !(bFormShown) && !(tmrHide.Enabled))
                                        {
                                                Program.GetCurrentDate();
                                        }
                                }
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("frmMain_VisibleChanged", ex.Message);
                        }
                }

                private void notifyIcon1_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
                {
                        try
                        {
                                if (e.Button == MouseButtons.Left)
                                {
                                        ShowMe();
                                }
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("notifyIcon1_MouseDoubleClick", ex.Message);
                        }
                }

                private void checkForUpdateToolStripMenuItem_Click(object sender, EventArgs e)
                {
                        try
                        {
                                frmModalBackground oModFrm = new frmModalBackground();
                                oModFrm.Show(this);
                                oModFrm.BringToFront();
                                frmDownload oForm = new frmDownload();
                                oForm.CheckFFmpeg = false;
                                oForm.StartPosition = FormStartPosition.CenterParent;
                                oForm.ShowDialog(this);
                                oForm.Dispose();
                                oModFrm.Hide();
                                oModFrm.Dispose();
                                Activate();
                                BringToFront();
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("checkForUpdateToolStripMenuItem_Click", ex.Message);
                        }
                }

                private void mnuSettings_Click(object sender, EventArgs e)
                {
                        try
                        {
                                ShowSettingsForm();
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("mnuSettings_Click", ex.Message);
                        }
                }

                public void ShowSettingsForm()
                {
                        try
                        {
                                //use modelbckground to prevent invoking from the notyfiyicon
                                frmModalBackground oModFrm = new frmModalBackground();
                                oModFrm.Show(this);
                                oModFrm.BringToFront();
                                frmSettings oFrm = new frmSettings();
                                oFrm.ShowDialog(this);
                                oModFrm.Hide();
                                oModFrm.Dispose();

                                lblMaxActiveDownloadLimit.Text = string.Format("{0} : {1}", YouTubeDownloader.Properties.Resources.Settings_MaxActiveDownload, Program.oMaxActiveValues[Program.nMaxActiveDownload]);
                                sTempSelectedSubLang = Program.sSelectedSubLang;
                                SetDefaultVideoQuality();
                                SetDefaultSubtitleLang();
                                Activate();
                                BringToFront();
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("ShowSettingsForm", ex.Message);
                        }
                }

                private void mnuScheduler_Click(object sender, EventArgs e)
                {
                        try
                        {
                                //use modelbckground to prevent invoking from the notyfiyicon
                                frmModalBackground oModFrm = new frmModalBackground();
                                oModFrm.Show(this);
                                oModFrm.BringToFront();
                                frmSchedule oFrm = new frmSchedule();
                                oFrm.ShowDialog(this);
                                oModFrm.Hide();
                                oModFrm.Dispose();
                                lblScheduleStatus.Text = Program.sScheduleStatus;
                                Activate();
                                BringToFront();
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("mnuScheduler_Click", ex.Message);
                        }
                }

                private void ShowHistoryForm()
                {
                        try
                        {
                                frmModalBackground oModFrm = new frmModalBackground();
                                oModFrm.Show(this);
                                oModFrm.BringToFront();
                                frmHistory oHistory = new frmHistory();
                                oHistory.ShowDialog(this);
                                oModFrm.Hide();
                                oModFrm.Dispose();

                                lblVideoHistoryCount.Text = String.Format(YouTubeDownloader.Properties.Resources.Main_VideoHistory, Program.nHistoryCount);
                                Activate();
                                BringToFront();
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("ShowHistoryForm", ex.Message);
                        }
                }

                private void mnuHistory_Click(object sender, EventArgs e)
                {
                        try
                        {
                                ShowHistoryForm();
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("mnuHistory_Click", ex.Message);
                        }
                }

                private void mnuSettingsSeperator1_Paint(object sender, PaintEventArgs e)
                {
                        try
                        {
                                e.Graphics.DrawLine(new Pen(new System.Drawing.SolidBrush(Color.FromArgb(157, 157, 157))), 0, 0, mnuSettingsSeperator1.Width, 0);
                        }
                        catch (Exception)
                        {
                        }
                }

                private void tmrStartDownload_Tick(object sender, EventArgs e)
                {
                        if (bInsideDownloadTime)
                        {
                                return;
                        }
                        tmrStartDownload.Enabled = false;
                        bInsideDownloadTime = true;
                        StartDownloadFromSchedule();
                        bInsideDownloadTime = false;
                }

                private void StopDownload(object state)
                {
                        try
                        {
                                foreach (VideoDownloader oDwlVideo in oDownloadDict.Values)
                                {
                                        if (oDwlVideo.DownloadState == VideoDownloader.enumDownloadState.Downloading)
                                        {
                                                oDwlVideo.DownloadState = VideoDownloader.enumDownloadState.Paused;
                                                oDwlVideo.Pause = true;
                                                System.Windows.Forms.Application.DoEvents();
                                        }
                                }
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("StopDownload", ex.Message);
                        }
                }

                private void registerToolStripMenuItem_Click(object sender, EventArgs e)
                {
                        try
                        {
                                ShowRegisterDialog();
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("registerToolStripMenuItem_Click", ex.Message);
                        }
                }

                private void tmrRegister_Tick(object sender, EventArgs e)
                {
                        try
                        {
                                bFormShown = true;
                                tmrRegister.Enabled = false;
                                int nArgs = 0;

                                if (Program.bExpired)
                                {
                                        nArgs = 2;
                                }

                                DateTime someDate1 = new DateTime(2013, 7, 10);
                                DateTime someDate2 = DateTime.Now.Date;
                                TimeSpan asda = someDate2.Subtract(someDate1);

                                if (nArgs == 2)
                                {
                                        ShowRegisterNagOther(nArgs);
                                }
                                else
                                {
                                        string setupsource = Program.sSetupSource ?? string.Empty;
                                        if (!string.IsNullOrEmpty(setupsource))
                                        {
                                                setupsource = setupsource.ToLower();
                                        }

                                        bool showregularnag = false;
                                        if (setupsource.Contains("gotd") || setupsource.Contains("kspl") || setupsource.Contains("sos"))
                                        {
                                                showregularnag = true;
                                        }
                                        else if (Convert.ToInt32(asda.TotalDays) <= (Program.nFreekey48hdate + 2))
                                        {
                                                ShowAvqOffer();
                                        }
                                        else
                                        {
                                                showregularnag = true;
                                        }
                                        if (showregularnag)
                                        {
                                                ShowRegisterNagStartup();
                                        }
                                }
                                tmrFfmpeg.Enabled = true;
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("tmrRegister_Tick", ex.Message);
                        }
                }

                private void ShowRegisterDialog()
                {
                        ShowRegisterDialog(0);
                }

                private void ShowRegisterDialog(int nState)
                {
                        try
                        {
                                if (WindowState == FormWindowState.Minimized)
                                {
                                        WindowState = FormWindowState.Normal;
                                }

                                frmModalBackground oModFrm = new frmModalBackground();
                                oModFrm.Show(this);
                                oModFrm.BringToFront();
                                frmRegister oForm;
                                oForm = new frmRegister(nState);
                                oForm.ShowDialog(this);
                                oModFrm.Hide();
                                oModFrm.Dispose();
                                Activate();
                                BringToFront();
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("ShowRegisterDialog", ex.Message);
                        }
                }

                private void ShowRegisterNagStartup()
                {
                        try
                        {
                                int nRes = 0;

                                if (WindowState == FormWindowState.Minimized)
                                {
                                        WindowState = FormWindowState.Normal;
                                }

                                frmModalBackground oModFrm = new frmModalBackground();
                                oModFrm.Show(this);
                                oModFrm.BringToFront();
                                frmRegisterNag1 oForm = new frmRegisterNag1();
                                oForm.ShowDialog(this);
                                oModFrm.Hide();
                                oModFrm.Dispose();
                                Activate();
                                BringToFront();
                                if (nRes != 0)
                                {
                                        ShowRegisterDialog();
                                }
                                Activate();
                                BringToFront();
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("ShowRegisterNagStartup", ex.Message);
                        }
                }

                private void ShowRegisterNagOther(int nState)
                {
                        try
                        {
                                if (WindowState == FormWindowState.Minimized)
                                {
                                        WindowState = FormWindowState.Normal;
                                }
                                frmModalBackground oModFrm = new frmModalBackground();
                                oModFrm.Show(this);
                                oModFrm.BringToFront();
                                frmRegisterNag2 oForm = new frmRegisterNag2();
                                oForm.nState = nState;
                                oForm.ShowDialog(this);
                                bool bShowRegister = oForm.bShowRegisterDialog;
                                oModFrm.Hide();
                                oModFrm.Dispose();
                                oModFrm = null;
                                Activate();
                                BringToFront();
                                if (bShowRegister)
                                {
                                        ShowRegisterDialog();
                                }
                                Activate();
                                BringToFront();
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("ShowRegisterDialog", ex.Message);
                        }
                }

                private void ShowRegisterNagFreekeyexpired()
                {
                        try
                        {
                                bool bShowRegister = false;

                                if (WindowState == FormWindowState.Minimized)
                                {
                                        WindowState = FormWindowState.Normal;
                                }

                                frmModalBackground oModFrm = new frmModalBackground();
                                oModFrm.Show(this);
                                oModFrm.BringToFront();
                                frmRegisterNag3 oForm = new frmRegisterNag3();
                                oForm.ShowDialog(this);
                                bShowRegister = oForm.bShowRegisterDialog;
                                oModFrm.Hide();
                                oModFrm.Dispose();
                                Activate();
                                BringToFront();
                                if (bShowRegister)
                                {
                                        ShowRegisterDialog();
                                }
                                Activate();
                                BringToFront();
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("ShowRegisterNagFreekeyexpired", ex.Message);
                        }
                }

                private void btnConvertVideo_Click(object sender, EventArgs e)
                {
                        try
                        {
                                ShowConvertDialog();
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("btnConvertVideo_Click", ex.Message);
                        }
                }

                private void ShowConvertDialog()
                {
                        try
                        {
                                //use modelbckground to prevent invoking from the notyfiyicon
                                frmModalBackground oModFrm = new frmModalBackground();
                                oModFrm.Show(this);
                                oModFrm.BringToFront();
                                frmConverter oForm = new frmConverter();
                                oForm.ShowDialog(this);
                                oForm.Dispose();
                                oModFrm.Hide();
                                oModFrm.Dispose();
                                Activate();
                                BringToFront();
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("ShowConvertDialog", ex.Message);
                        }
                }

                private void CheckFFMpeg()
                {
                        try
                        {
                                bool bZipExists = false;
                                bool bDownload = false;
                                string sFileToCheck = Path.Combine(Application.StartupPath, Program.sFFMPEGFileName);
                                string sSavedHelperZipFileLocation = Path.Combine(Application.StartupPath, Program.sFFMPEGZipFileName);
                                string sRoamingHelperZipFileLocation = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Program.sApplicationProductWithoutSpace), Program.sFFMPEGZipFileName);
                                string sHelper1FileNameToCheck = Path.Combine(Application.StartupPath, Program.sHelperFileName);
                                string sSavedHelper1ZipFileLocation = Path.Combine(Application.StartupPath, Program.sHelperZipFileName);
                                string sRoamingHelper1ZipFileLocation = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Program.sApplicationProductWithoutSpace), Program.sHelperZipFileName);
                                string sHelper2FileNameToCheck = Path.Combine(Application.StartupPath, Program.sVcredistFileName);
                                string sSavedHelper2ZipFileLocation = Path.Combine(Application.StartupPath, Program.sVcredistZipFileName);
                                string sRoamingHelper2ZipFileLocation = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Program.sApplicationProductWithoutSpace), Program.sVcredistZipFileName);
                                string sHelper3FileNameToCheck = Path.Combine(Application.StartupPath, Program.sHelper3FileNameToCheck);
                                string sSavedHelper3ZipFileLocation = Path.Combine(Application.StartupPath, Program.sHelper3ZipFileName);
                                string sRoamingHelper3ZipFileLocation = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Program.sApplicationProductWithoutSpace), Program.sHelper3ZipFileName);
                                string sHelper4FileNameToCheck = Path.Combine(Application.StartupPath, Program.sHelper4FileNameToCheck);
                                string sSavedHelper4ZipFileLocation = Path.Combine(Application.StartupPath, Program.sHelper4ZipFileName);
                                string sRoamingHelper4ZipFileLocation = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Program.sApplicationProductWithoutSpace), Program.sHelper4ZipFileName);
                                bool bDownloadFFmpeg = false;
                                bool bDownloadHFile1 = false;
                                bool bDownloadHFile2 = false;
                                bool bDownloadHFile3 = false;
                                bool bDownloadHFile4 = false;
                                int nWow = 1;
                                if (!File.Exists(sFileToCheck))
                                {
                                        if (!File.Exists(sSavedHelperZipFileLocation))
                                        {
                                                bDownload = true;
                                                bDownloadFFmpeg = true;
                                        }
                                        else
                                        {
                                                bZipExists = true;
                                        }
                                }
                                else
                                {
                                        FileInfo oFileInfo1 = new System.IO.FileInfo(sFileToCheck);
                                        if (oFileInfo1.Length != Program.m_RequiredFile1ExeSize)
                                        {
                                                bDownload = true;
                                                bDownloadFFmpeg = true;
                                        }
                                }
                                if (!File.Exists(sHelper1FileNameToCheck))
                                {
                                        if (!File.Exists(sSavedHelper1ZipFileLocation))
                                        {
                                                bDownload = true;
                                                bZipExists = false;
                                                bDownloadHFile1 = true;
                                        }
                                        else
                                        {
                                                if (!bDownload)
                                                {
                                                        bZipExists = true;
                                                }
                                        }
                                }

                                if (nWow != 0)
                                {
                                        if (!File.Exists(sHelper3FileNameToCheck))
                                        {
                                                if (!File.Exists(sSavedHelper3ZipFileLocation))
                                                {
                                                        bDownload = true;
                                                        bZipExists = false;
                                                        bDownloadHFile3 = true;
                                                }
                                                else
                                                {
                                                        if (!bDownload)
                                                        {
                                                                bZipExists = true;
                                                        }
                                                }
                                        }
                                }

                                if (!File.Exists(sHelper2FileNameToCheck))
                                {
                                        if (!File.Exists(sSavedHelper2ZipFileLocation))
                                        {
                                                bDownload = true;
                                                bZipExists = false;
                                                bDownloadHFile2 = true;
                                        }
                                        else
                                        {
                                                if (!bDownload)
                                                {
                                                        bZipExists = true;
                                                }
                                        }
                                }
                                if (!File.Exists(sHelper4FileNameToCheck))
                                {
                                        if (!File.Exists(sSavedHelper4ZipFileLocation))
                                        {
                                                bDownload = true;
                                                bZipExists = false;
                                                bDownloadHFile4 = true;
                                        }
                                        else
                                        {
                                                if (!bDownload)
                                                {
                                                        bZipExists = true;
                                                }
                                        }
                                }
                                if (bZipExists)
                                {
                                        string arguments = "extract";
                                        ProcessStartInfo psi = new ProcessStartInfo(Application.ExecutablePath);
                                        psi.Verb = "runas";
                                        psi.Arguments = arguments;
                                        psi.CreateNoWindow = true;
                                        psi.ErrorDialog = false;
                                        psi.UseShellExecute = true;
                                        Process processExtract = new Process()
                                        {
                                                StartInfo = psi,
                                                EnableRaisingEvents = true
                                        };
                                        processExtract.Start();
                                        processExtract.WaitForExit();
                                }
                                else if (bDownload)
                                {
                                        if (WindowState == FormWindowState.Minimized)
                                        {
                                                WindowState = FormWindowState.Normal;
                                        }

                                        frmModalBackground oModFrm1 = new frmModalBackground();
                                        oModFrm1.Show(this);
                                        oModFrm1.BringToFront();

                                        frmDownload oFrm;
                                        oFrm = new frmDownload();
                                        oFrm.CheckFFmpeg = true;
                                        oFrm.m_DownloadFFMpeg = bDownloadFFmpeg;
                                        oFrm.m_DownloadHelperFile1 = bDownloadHFile1;
                                        oFrm.m_DownloadHelperFile2 = bDownloadHFile2;
                                        oFrm.m_DownloadHelperFile3 = bDownloadHFile3;
                                        oFrm.m_DownloadHelperFile4 = bDownloadHFile4;
                                        if (WindowState == FormWindowState.Minimized)
                                        {
                                                oFrm.StartPosition = FormStartPosition.CenterScreen;
                                        }
                                        oFrm.ShowDialog(this);
                                        oModFrm1.Hide();
                                        oModFrm1.Dispose();
                                        Activate();
                                        BringToFront();
                                }
                                else if (!Program.bStartupScheduleFound)
                                {
                                        if (Program.bAutoUpdate)
                                        {
                                                tmrUpdate.Enabled = true;
                                        }
                                }
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("CheckFFMpeg", ex.Message);
                        }
                }

                private void tmrFfmpeg_Tick(object sender, EventArgs e)
                {
                        try
                        {
                                tmrFfmpeg.Enabled = false;
                                CheckFFMpeg();
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("tmrFfmpeg_Tick", ex.Message);
                        }
                }

                private void tmrHide_Tick(object sender, EventArgs e)
                {
                        try
                        {
                                tmrHide.Enabled = false;
                                Visible = false;
                                if (Program.ShowPendingDownload && oVideoDownloaderPendingFirst != null)
                                {
                                        tmrPendingDownload.Enabled = true;
                                }
                        }
                        catch (Exception ex)
                        {
                                oErrorLog.Write("tmrHide_Tick", ex.Message);
                        }
                }

                private void ShowMessageBox(DataRow oRow)
                {
                        try
                        {
                                if (this.InvokeRequired)
                                {
                                        Invoke(new delShowMessage(ShowMessageBox), oRow);
                                }
                                else
                                {
                                        DialogResult oResult = MessageBox.Show(string.Format(YouTubeDownloader.Properties.Resources.Download_UpdateAvailable, Program.sApplicationName), Program.sApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                                        if (oResult == DialogResult.Yes)
                                        {
                                                frmModalBackground oModFrm = new frmModalBackground();
                                                oModFrm.Show(this);
                                                oModFrm.BringToFront();

                                                frmDownload oForm = new frmDownload();
                                                oForm.CheckFFmpeg = false;
                                                oForm.bAutoUpdate = true;
                                                oForm.oUpdateItemRow = oRow;
                                                oForm.StartPosition = FormStartPosition.CenterParent;
                                                oForm.ShowDialog(this);
                                                oForm.Dispose();
                                                oModFrm.Hide();
                                                oModFrm.Dispose();
                                                Activate();
                                                BringToFront();
                                        }
                                }
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("ShowMessageBox", ex.Message, "frmMain");
                        }
                }

                private void tmrUpdate_Tick(object sender, EventArgs e)
                {
                        try
                        {
                                if (!(bUpdateChecked))
                                {
                                        bUpdateChecked = true;
                                        tmrUpdate.Enabled = false;
                                        if ((Program.GetCurrentDate() - Program.m_LastUpdateCheckdate) >= 3)
                                        {
                                                BackgroundWorker oBackgroundWorker = new BackgroundWorker();
                                                oBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(oBackgroundWorker_DoWork);
                                                oBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(oBackgroundWorker_RunWorkerCompleted);
                                                oBackgroundWorker.RunWorkerAsync();
                                        }
                                }
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("tmrUpdate_Tick", ex.Message, "frmMain");
                        }
                }

                private void oBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
                {
                        try
                        {
                                DataRow oUpdateRow = null;
                                if (Program.CheckUpdateVersion(out oUpdateRow))
                                {
                                        ShowMessageBox(oUpdateRow);
                                }
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("oBackgroundWorker_RunWorkerCompleted", ex.Message, "frmMain");
                        }
                }

                private void oBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
                {
                        try
                        {
                                string sLocation = string.Empty;
                                Program.CheckForUpdate(out sLocation);
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("oBackgroundWorker_DoWork", ex.Message, "frmMain");
                        }
                }

                private Dictionary<int, string> GetAppRes(int nConversionFormat)
                {
                        eConversonFormat eConvFormat = (eConversonFormat)nConversionFormat;
                        return GetAppRes(eConvFormat);
                }

                private Dictionary<int, string> GetAppRes(eConversonFormat oConvFormat)
                {
                        Dictionary<int, string> oDictionary = new Dictionary<int, string>();
                        oDictionary.Add(0, YouTubeDownloader.Properties.Resources.Main_SameAsoriginal);
                        try
                        {
                                switch (oConvFormat)
                                {
                                        case eConversonFormat.eSame:
                                        case eConversonFormat.eAndroid:
                                        case eConversonFormat.eAVI:
                                        case eConversonFormat.eMp4:
                                        case eConversonFormat.eMov:
                                        case eConversonFormat.eMkv:
                                        case eConversonFormat.eWmv:
                                                oDictionary.Add(1, "176x144");
                                                oDictionary.Add(2, "240x320");
                                                oDictionary.Add(3, "320x240");
                                                oDictionary.Add(4, "320x480");
                                                oDictionary.Add(5, "480x320");
                                                oDictionary.Add(6, "480x800");
                                                oDictionary.Add(7, "540x960");
                                                oDictionary.Add(8, "600×1024");
                                                oDictionary.Add(9, "640x480");
                                                oDictionary.Add(10, "720x1280");
                                                oDictionary.Add(11, "800x480");
                                                oDictionary.Add(12, "800x600");
                                                oDictionary.Add(13, "800×1280");
                                                oDictionary.Add(14, "854x480");
                                                oDictionary.Add(15, "960x540");
                                                oDictionary.Add(16, "1024x768");
                                                oDictionary.Add(17, "1080x1920");
                                                oDictionary.Add(18, "1280x720");
                                                oDictionary.Add(19, "1280x800");
                                                oDictionary.Add(20, "1920x1080");
                                                break;
                                        case eConversonFormat.eIphone:
                                                oDictionary.Add(4, "176x144");
                                                oDictionary.Add(3, "320x240");
                                                oDictionary.Add(2, "480x320");
                                                oDictionary.Add(1, "640x480");
                                                break;
                                        case eConversonFormat.e3gp:
                                                oDictionary.Add(1, "176x144");
                                                oDictionary.Add(2, "256x192");
                                                oDictionary.Add(3, "352x240");
                                                oDictionary.Add(4, "352x288");
                                                break;
                                        case eConversonFormat.ePSP:
                                                oDictionary.Add(1, "320x240");
                                                oDictionary.Add(2, "320x480");
                                                break;
                                }
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("GetAppRes", ex.Message, "frmMain");
                        }
                        return oDictionary;
                }

                private void optSameAsOriginal_CheckedChanged(object sender, EventArgs e)
                {
                        try
                        {
                                SetConvFormat();
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("optSameAsOriginal_CheckedChanged", ex.Message, "frmMain");
                        }
                }

                private void SetConvFormat()
                {
                        try
                        {

                                Dictionary<int, string> oDictionary;
                                eConversonFormat oConvFormat = eConversonFormat.eSame;
                                if (optSameAsOriginal.Checked)
                                {
                                        oConvFormat = eConversonFormat.eSame;
                                        cmbVideoFormat.Enabled = false;
                                }
                                else if (optIphone.Checked)
                                {
                                        oConvFormat = eConversonFormat.eIphone;
                                        cmbVideoFormat.Enabled = false;
                                }
                                else if (optAndroid.Checked)
                                {
                                        oConvFormat = eConversonFormat.eAndroid;
                                        cmbVideoFormat.Enabled = false;
                                }
                                else if (optOther.Checked)
                                {
                                        string sSelectedItem;
                                        cmbVideoFormat.Enabled = true;
                                        sSelectedItem = Convert.ToString(cmbVideoFormat.SelectedItem);
                                        if (sSelectedItem == "MP3")
                                        {
                                                oConvFormat = eConversonFormat.eMP3;
                                        }
                                        else if (sSelectedItem == "AVI")
                                        {
                                                oConvFormat = eConversonFormat.eAVI;
                                        }
                                        else if (sSelectedItem == "3GP")
                                        {
                                                oConvFormat = eConversonFormat.e3gp;
                                        }
                                        else if (sSelectedItem == "PSP")
                                        {
                                                oConvFormat = eConversonFormat.ePSP;
                                        }
                                        else if (sSelectedItem == "MP4")
                                        {
                                                oConvFormat = eConversonFormat.eMp4;
                                        }
                                        else if (sSelectedItem == "MOV")
                                        {
                                                oConvFormat = eConversonFormat.eMov;
                                        }
                                        else if (sSelectedItem == "MKV")
                                        {
                                                oConvFormat = eConversonFormat.eMkv;
                                        }
                                        else if (sSelectedItem == "WMV")
                                        {
                                                oConvFormat = eConversonFormat.eWmv;
                                        }
                                }
                                oSelectedConvFormat = oConvFormat;
                                oDictionary = GetAppRes(oConvFormat);
                                SetResolutions(oDictionary, oConvFormat);
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("SetConvFormat", ex.Message, "frmMain");
                        }
                }

                private void EnableDisableConversionControls(bool bEnable)
                {
                        try
                        {
                                optSameAsOriginal.Enabled = bEnable;
                                optIphone.Enabled = bEnable;
                                optAndroid.Enabled = bEnable;
                                optOther.Enabled = bEnable;
                                if (optOther.Checked)
                                {
                                        cmbVideoFormat.Enabled = bEnable;
                                }
                                else
                                {
                                        cmbVideoFormat.Enabled = false;
                                }
                                cmbConvFormatRes.Enabled = bEnable;
                                lblResolution.Enabled = bEnable;
                                lblConvertVideoFormat.Enabled = bEnable;
                                lblSchedule.Enabled = bEnable;
                                lblSchedule2.Enabled = bEnable;
                                cmbScheduleType.Enabled = bEnable;
                                lblScheduleStatus.Enabled = bEnable;
                                lnkChangeSchedule.Enabled = bEnable;
                                pbResIcon.Enabled = bEnable;
                                pbSetSchedule.Enabled = bEnable;
                                lblSubtitle.Enabled = bEnable;
                                cmbSubtitle.Enabled = bEnable;
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("EnableDisableConversionControls", ex.Message, "frmMain");
                        }
                }

                private void btnTabSettings_Click(object sender, EventArgs e)
                {
                        try
                        {
                                mnuOptionsContextMenu.Show(btnTabSettings, new Point(0, btnTabSettings.Height + 2));
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("btnTabSettings_Click", ex.Message, "frmMain");
                        }
                }

                private void lnkRegisterNow_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
                {
                        try
                        {
                                if (e.Button == MouseButtons.Left)
                                {
                                        ShowRegisterDialog();
                                }
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("lnkRegisterNow_LinkClicked", ex.Message, "frmMain");
                        }
                }

                private void lnkChangeSchedule_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
                {
                        try
                        {
                                if (e.Button == MouseButtons.Left)
                                {
                                        mnuScheduler_Click(this, new EventArgs());
                                }
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("lnkChangeSchedule_LinkClicked", ex.Message, "frmMain");
                        }
                }

                private void tabDownloadList_CheckedChanged(object sender, EventArgs e)
                {
                        try
                        {
                                if (tabDownloadList.Checked)
                                {
                                        pDownloadList.BringToFront();
                                        pDownloadList.Visible = true;
                                        ShowHideEmptyVideoFrame();
                                }
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("tabDownloadList_CheckedChanged", ex.Message, "frmMain");
                        }
                }

                public void ShowDownloadList()
                {
                        try
                        {
                                tabDownloadList.Checked = true;
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("ShowDownloadList", ex.Message, "frmMain");
                        }
                }

                private void tabAddUrl_CheckedChanged(object sender, EventArgs e)
                {
                        try
                        {
                                if (tabAddUrl.Checked)
                                {
                                        pDownloadList.Visible = false;
                                        pSearchResult.Visible = false;
                                }
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("tabAddUrl_CheckedChanged", ex.Message, "frmMain");
                        }
                }

                private void lnkSettings2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
                {
                        try
                        {
                                ShowSettingsForm();
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("lnkSettings2_LinkClicked", ex.Message, "frmMain");
                        }
                }

                private void tabSearchResult_CheckedChanged(object sender, EventArgs e)
                {
                        try
                        {
                                if (tabSearchResult.Checked)
                                {
                                        pSearchResult.BringToFront();
                                        pSearchResult.Visible = true;
                                        if (!bSearching)
                                        {
                                                bSearching = true;
                                                SearchResultControl.SearchVideo(Program.sLastSearch);
                                        }
                                }
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("lnkSettings2_LinkClicked", ex.Message, "frmMain");
                        }
                }

                private void SearchResultControl_DownloadVideo(object sender, string sVideoUrl, ref bool bSuccess)
                {
                        try
                        {
                                bSuccess = StartDownload(sVideoUrl, true);
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("SearchResultControl_DownloadVideo", ex.Message, "frmMain");
                        }
                }

                private void btnTabRegister_Click(object sender, EventArgs e)
                {
                        try
                        {
                                ShowRegisterDialog();
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("btnTabRegister_Click", ex.Message, "frmMain");
                        }
                }

                private void lnkViewHistory_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
                {
                        try
                        {
                                ShowHistoryForm();
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("lnkViewHistory_LinkClicked", ex.Message, "frmMain");
                        }
                }

                private void ShowAbout()
                {
                        try
                        {
                                frmModalBackground oModFrm = new frmModalBackground();
                                oModFrm.Show(this);
                                oModFrm.BringToFront();
                                frmAbout oAbout = new frmAbout();
                                oAbout.ShowDialog(this);
                                oModFrm.Hide();
                                oModFrm.Dispose();
                                Activate();
                                BringToFront();
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("ShowAbout", ex.Message, "frmMain");
                        }
                }

                private void ShowHelp()
                {
                        try
                        {
                                System.Diagnostics.Process.Start(Program.sHelpUrl);
                        }
                        catch (Exception ex)
                        {
                                Program.oErrorLog.Write("ShowHelp", ex.Message, "frmMain");
                        }
                }
        }
}
