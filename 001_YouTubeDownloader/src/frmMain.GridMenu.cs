/*
 * Handles the main window's mouse drag, menu clicks, timer ticks, quality-label clicks and its
 * custom maximize/restore layout. The grid context menu either forwards to the existing toolbar
 * button handlers or calls SelectRecords, which ticks the check boxes of rows whose downloader is
 * in a chosen state. The counter timers share one pattern: each tick bumps a field and acts once
 * at a fixed count. The message timer starts a background thread that fetches a page, parses a
 * list of URLs and marshals back to the UI thread to show a form. MaximizeRestoreApp sets the
 * window bounds first and then calls ResizeApp, which reads Width and Height to place every
 * control.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.IO;
using System.Management;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using YouTubeDownloader.CustomControls;

#endregion

namespace YouTubeDownloader
{
    public partial class frmMain
    {
        /// <summary>
        /// Lets the search panel act as a drag handle for the window by passing the mouse event to
        /// Program.DragForm.
        /// </summary>
        private void pnlSearch_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Any exception is written to the error log, so a failed drag leaves the window
                // where it was.
                Program.DragForm(this, e);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("pnlSearch_MouseDown", ex.Message);
            }
        }

        /// <summary>
        /// The logo is a second drag handle and shares the same DragForm call as the search panel.
        /// </summary>
        private void picLogo_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                Program.DragForm(this, e);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("picLogo_MouseDown", ex.Message);
            }
        }

        private void btnTopRegisterNow_Click(object sender, EventArgs e)
        {
            try
            {
                // ShowRegisterDialog does all the work; this handler only adds logging around it.
                ShowRegisterDialog();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("btnTopRegisterNow_Click", ex.Message);
            }
        }

        private void tmrWiseoffer_Tick(object sender, EventArgs e)
        {
            try
            {
                // The timer turns itself off on every tick, so a later tick runs only after
                // something enables the timer again.
                tmrWiseoffer.Enabled = false;
                // The count persists in a field across ticks, and the offer form is created only
                // on the tick that brings it to exactly 5.
                nWiseTickCount++;
                if (nWiseTickCount == 5)
                {
                    tmrWiseoffer.Enabled = false;

                    frmWiseOffer frm = new frmWiseOffer();
                    frm.ShowAnimated();
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("tmrWiseoffer_Tick", ex.Message);
            }
        }

        private void cmbScheduleType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A null or zero selected value turns off the four start date and time controls;
                // any other value turns them on. Convert.ToInt32 throws if the value is not
                // numeric, and the catch then leaves the controls as they were.
                if (cmbScheduleType.SelectedValue != null && Convert.ToInt32(cmbScheduleType.SelectedValue) != 0)
                {
                    lblStartDate.Enabled = true;
                    dtStartDate.Enabled = true;
                    lblStartTime.Enabled = true;
                    dtStartTime.Enabled = true;
                }
                else
                {
                    lblStartDate.Enabled = false;
                    dtStartDate.Enabled = false;
                    lblStartTime.Enabled = false;
                    dtStartTime.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("cmbScheduleType_SelectedIndexChanged", ex.Message);
            }
        }

        private void tmrIndividualDownload_Tick(object sender, EventArgs e)
        {
            try
            {
                // Disabled first so the timer acts as a one-shot and the download is started no
                // more than once per enable.
                tmrIndividualDownload.Enabled = false;

                // Environment.GetCommandLineArgs puts the executable path at index 0, so the URL
                // is the second argument passed to the program and needs a length of at least 3.
                string[] args = Environment.GetCommandLineArgs();
                if (args.Length > 2)
                {
                    string sUrl = args[2];
                    StartIndividualDownloadFromSchedule(sUrl);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("tmrIndividualDownload_Tick", ex.Message);
            }
        }

        private void mnuWebsite_Click(object sender, EventArgs e)
        {
            try
            {
                // Exceptions from Process.Start are swallowed here without being logged, unlike in
                // the other handlers.
                System.Diagnostics.Process.Start(Program.sAboutUrl);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Stops itself on the fifth tick and shows the combo offer. Counts past 5 do not recur,
        /// because the timer is then disabled.
        /// </summary>
        private void tmrComboOffer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Unlike the other offer timer, this one stays enabled while it counts, so ticks 1
                // to 4 only bump the field.
                nComboTickCount++;
                if (nComboTickCount == 5)
                {
                    tmrComboOffer.Enabled = false;
                    frmComboOffer oComboOffer = new frmComboOffer();
                    oComboOffer.ShowAnimated();
                }
            }
            catch (Exception) { }
        }

        private void tmrFreeMemory_Tick(object sender, EventArgs e)
        {
            try
            {
                // After the fifth tick the timer is disabled, so the three forced collections
                // below run once per enable.
                nFreememorytickcount++;
                if (nFreememorytickcount == 5)
                {
                    tmrFreeMemory.Enabled = false;
                    GC.Collect();
                    GC.Collect();
                    GC.Collect();
                }
            }
            catch (Exception) { }
        }

        private void gvDownloadList_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Only a right click opens the grid's context menu, placed at the click point
                // relative to the grid.
                if (e.Button == MouseButtons.Right)
                {
                    mnuContextGrid.Show(gvDownloadList, e.Location);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("gvDownloadList_MouseClick", ex.Message);
            }
        }

        private void mnuGridSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing true selects every row that has a downloader entry, whatever its state;
                // the NotStarted argument is not used in that case.
                SelectRecords(VideoDownloader.enumDownloadState.NotStarted, true);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("mnuGridSelectAll_Click", ex.Message);
            }
        }

        private void mnuGridClear_Click(object sender, EventArgs e)
        {
            try
            {
                // NotStarted with false can never match in SelectRecords, so every row with a
                // downloader entry is unchecked.
                SelectRecords(VideoDownloader.enumDownloadState.NotStarted, false);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("mnuGridClear_Click", ex.Message);
            }
        }

        private void mnuGridSelectCompleted_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks rows whose downloader is Completed and unchecks every other row that has
                // a downloader entry.
                SelectRecords(VideoDownloader.enumDownloadState.Completed, false);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("mnuGridSelectCompleted_Click", ex.Message);
            }
        }

        private void mnuGridSelectDownloading_Click(object sender, EventArgs e)
        {
            try
            {
                SelectRecords(VideoDownloader.enumDownloadState.Downloading, false);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("mnuGridSelectDownloading_Click", ex.Message);
            }
        }

        private void mnuGridSelectedPending_Click(object sender, EventArgs e)
        {
            try
            {
                SelectRecords(VideoDownloader.enumDownloadState.Pending, false);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("mnuGridSelectedPending_Click", ex.Message);
            }
        }

        private void mnuGridSelectPaused_Click(object sender, EventArgs e)
        {
            try
            {
                SelectRecords(VideoDownloader.enumDownloadState.Paused, false);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("mnuGridSelectPaused_Click", ex.Message);
            }
        }

        private void mnuGridSelectStopped_Click(object sender, EventArgs e)
        {
            try
            {
                SelectRecords(VideoDownloader.enumDownloadState.Stopped, false);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("mnuGridSelectStopped_Click", ex.Message);
            }
        }

        private void mnuGridSelectError_Click(object sender, EventArgs e)
        {
            try
            {
                SelectRecords(VideoDownloader.enumDownloadState.ErrorOccured, false);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("mnuGridSelectError_Click", ex.Message);
            }
        }

        private void mnuGridPlayPause_Click(object sender, EventArgs e)
        {
            try
            {
                // Reuses the toolbar pause/resume handler and passes the toolbar button as sender,
                // so the context menu behaves exactly like that button.
                btnResume_Click(btnPauseResume, e);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("mnuGridPlayPause_Click", ex.Message);
            }
        }

        private void mnuGridStop_Click(object sender, EventArgs e)
        {
            try
            {
                // Forwards to the toolbar stop handler with the stop button as sender.
                btnStop_Click(btnStop, e);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("mnuGridStop_Click", ex.Message);
            }
        }

        private void mnuGridRemove_Click(object sender, EventArgs e)
        {
            try
            {
                // Forwards to the toolbar remove handler with the remove button as sender.
                btnRemove_Click(btnRemove, e);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("mnuGridRemove_Click", ex.Message);
            }
        }

        /// <summary>
        /// Sets each row's check box from its downloader's state and then refreshes the action
        /// buttons. With bSelectAll true every matched row is checked; otherwise a row is checked
        /// only when oStateToMatch is not NotStarted and equals that row's state, and every other
        /// matched row is unchecked. Example: rows in states Paused, Completed and Paused with
        /// oStateToMatch Paused end up checked, unchecked and checked.
        /// </summary>
        private void SelectRecords(VideoDownloader.enumDownloadState oStateToMatch, bool bSelectAll)
        {
            try
            {
                for (int i = 0; i < gvDownloadList.RowCount; i++)
                {
                    // The hidden Id column is the key into oDownloadDict; a null Id cell throws
                    // here and the catch stops the loop early.
                    string sId = gvDownloadList.Rows[i].Cells["Id"].Value.ToString();

                    // Rows with no entry in the dictionary are skipped and keep their current
                    // check mark.
                    if (oDownloadDict.ContainsKey(sId))
                    {
                        VideoDownloader oDownloader = oDownloadDict[sId];
                        DataGridViewCheckBoxCell oCheckbox = (DataGridViewCheckBoxCell)gvDownloadList.Rows[i].Cells["colCheck"];

                        if (bSelectAll || (oStateToMatch != VideoDownloader.enumDownloadState.NotStarted && oStateToMatch == oDownloader.DownloadState))
                        {
                            oCheckbox.Value = true;
                            // EditingCellFormattedValue is set as well as Value so that a cell in
                            // edit mode also shows the new check state.
                            oCheckbox.EditingCellFormattedValue = true;
                        }
                        else
                        {
                            oCheckbox.Value = false;
                            oCheckbox.EditingCellFormattedValue = false;
                        }
                    }
                }

                // Runs after every row is updated so the action buttons reflect the final set of
                // checked rows.
                EnableActionButtons();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("SelectRecords", ex.Message);
            }
        }

        private void tmrMessage_Tick(object sender, EventArgs e)
        {
            try
            {
                // The day count is measured from a fixed reference date, and both dates have no
                // time part, so TotalDays is a whole number.
                DateTime oDate = new DateTime(2013, 07, 10);
                DateTime oToday = DateTime.Now.Date;
                TimeSpan oTS = oToday.Subtract(oDate);

                // On the day that equals the stored install day number the timer stops without
                // fetching anything.
                if (Convert.ToInt32(oTS.TotalDays) == Program.nInstalldate)
                {
                    tmrMessage.Enabled = false;
                    return;
                }

                // No fetch until more than three days have passed since the stored check day.
                // Example: with nMessageCheckdate 100, day 103 stops the timer and day 104 goes on
                // to count ticks.
                if (Convert.ToInt32(oTS.TotalDays) <= Program.nMessageCheckdate + 3)
                {
                    tmrMessage.Enabled = false;
                    return;
                }

                // Ticks one to three raise the count from 0 to 3, and the fourth tick resets it,
                // stops the timer and starts the fetch, so the fetch waits three full intervals.
                if (nMessageTickCount >= 3)
                {
                    nMessageTickCount = 0;
                    tmrMessage.Enabled = false;
                    // The fetch runs on a background thread so the network call does not block the
                    // UI; IsBackground keeps it from holding the process open on exit.
                    Thread thrd = new Thread(checkMessages) { IsBackground = true };
                    // The thread is set to STA before Start, since the apartment state must be set
                    // before the thread runs.
                    thrd.SetApartmentState(ApartmentState.STA);
                    thrd.Start();
                }
                else { nMessageTickCount++; }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs on the background thread. It downloads the message page, pulls the recommended URLs
        /// out of a hidden block and then asks the UI thread to show the message form. Fetch or
        /// parse errors are swallowed, and in that case the form is not shown.
        /// </summary>
        private void checkMessages()
        {
            try
            {
                string sDisclaimerContent;

                // Fetches nothing unless the user has not opted out of messages and
                // Program.CheckForMessage approves.
                if (!Program.bDoNotShowMessage && Program.CheckForMessage())
                {
                    // A fresh list is assigned before parsing, so the form gets only the URLs from
                    // this fetch.
                    oRecommendUrlListMessage = new List<string>();
                    sDisclaimerContent = GetStringFromUrl(Program.sMessageUrl, "Mozilla/5.0 (Windows NT 6.1; rv:59.0) Gecko/20100101 Firefox/59.0");

                    // The lazy group takes everything from the opening hidden div up to the next
                    // occurrence of the closing marker; Singleline lets it span newlines.
                    string sPattern = "<div id=\"recommendedurls\" style=\"display:none\">(.*?)recommendedurls";
                    Match oMatch = Regex.Match(sDisclaimerContent, sPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (null != oMatch && !string.IsNullOrEmpty(oMatch.Value) && oMatch.Groups.Count > 1)
                    {
                        string sRecommendedUrls = oMatch.Groups[1].Value;

                        if (!string.IsNullOrEmpty(sRecommendedUrls))
                        {
                            // Split on '\n' only, so any '\r' before a newline stays at the end of
                            // each piece.
                            string[] oRecommendUrls = sRecommendedUrls.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string str in oRecommendUrls)
                            {
                                if (!string.IsNullOrEmpty(str))
                                {
                                    // Pieces of 12 characters or fewer are skipped; without this
                                    // check, lengths below 11 would give Substring a negative
                                    // length and throw.
                                    if (str.Length > 12)
                                    {
                                        // Drops the first 5 and the last 6 characters of each
                                        // line. Example: a 20-character line gives Substring(5,
                                        // 9), the characters at indexes 5 to 13.
                                        string sUrl = str.Substring(5, (str.Length - 11));
                                        oRecommendUrlListMessage.Add(sUrl);
                                    }
                                }
                            }
                        }
                    }

                    // Called even when no URLs were found, so the form can open with an empty
                    // list.
                    showMessageForm();
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void showMessageForm()
        {
            try
            {
                // When called from the background thread it re-enters itself through Invoke on the
                // main form's UI thread, and only the UI-thread call builds the form. Invoke
                // waits, so the fetch thread blocks until the form has been shown.
                if (Program.oFrmMain.InvokeRequired)
                {
                    MethodInvoker d = showMessageForm;
                    Program.oFrmMain.Invoke(d);
                }
                else
                {
                    frmMessage frmMessage = new frmMessage();
                    // Hands the shared field over directly, so the form holds the same list that
                    // checkMessages filled.
                    frmMessage.oRecommendUrlList = oRecommendUrlListMessage;
                    frmMessage.ShowAnimated();
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Shows one of two modal dialogs over a dimming background form, depending on whether
        /// Program.sTempRegData is empty. The empty case shows the offer dialog and then the
        /// registration nag when the dialog reports an expired key; the other case opens the
        /// registration dialog in free-key mode with the stored data filled in.
        /// </summary>
        private void ShowAvqOffer()
        {
            try
            {
                if (string.IsNullOrEmpty(Program.sTempRegData))
                {
                    // A minimized owner is restored first so the modal background and the dialog
                    // have a visible window to cover.
                    if (WindowState == FormWindowState.Minimized)
                    {
                        WindowState = FormWindowState.Normal;
                    }

                    frmModalBackground frmModalBG = new frmModalBackground();
                    // The background is shown owned by this form before the dialog and hidden and
                    // disposed after it, so it covers the window only while the dialog is open.
                    frmModalBG.Show(this);
                    frmModalBG.BringToFront();

                    frmAvqOffer frmAvqOffer = new frmAvqOffer();
                    frmAvqOffer.ShowDialog(this);
                    // Read after ShowDialog returns, because the dialog sets this flag while it is
                    // open.
                    bool bKeyExpired = frmAvqOffer.bKeyExpired;

                    frmModalBG.Hide();
                    frmModalBG.Dispose();
                    frmModalBG = null;

                    // Activate and BringToFront give focus back to the main window once both
                    // overlays are gone.
                    Activate();
                    BringToFront();

                    if (bKeyExpired)
                    {
                        // The nag is shown only after the background form is disposed, so the two
                        // do not stack.
                        ShowRegisterNagOther(2);
                    }
                }
                else
                {
                    if (WindowState == FormWindowState.Minimized)
                    {
                        WindowState = FormWindowState.Normal;
                    }

                    frmModalBackground frmModalBG = new frmModalBackground();
                    frmModalBG.Show(this);
                    frmModalBG.BringToFront();

                    // Constructor argument 0 and bFreeKey are set before ShowDialog so the dialog
                    // opens in its free-key mode with the temporary key filled in.
                    frmRegister frmReg = new frmRegister(0);
                    frmReg.sTempRegKey = Program.sTempRegData;
                    frmReg.bFreeKey = true;
                    frmReg.ShowDialog(this);

                    frmModalBG.Hide();
                    frmModalBG.Dispose();

                    Activate();
                    BringToFront();
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ShowAvqOffer", ex.Message, "frmMain");
            }
        }

        private void lblBestAvailable_Click(object sender, EventArgs e)
        {
            try
            {
                // Clicking the text next to a quality option checks that option, so the label
                // works as a larger click target; the labels below follow the same pattern.
                optQBestAvailable.Checked = true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("lblBestAvailable_Click", ex.Message);
            }
        }

        private void lbl8K_Click(object sender, EventArgs e)
        {
            try
            {
                optQ8K.Checked = true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("lbl8K_Click", ex.Message);
            }
        }

        private void lbl4k_Click(object sender, EventArgs e)
        {
            try
            {
                optQ4K.Checked = true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("lbl4k_Click", ex.Message);
            }
        }

        private void lblHighRes_Click(object sender, EventArgs e)
        {
            try
            {
                optQHighRes.Checked = true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("lblHighRes_Click", ex.Message);
            }
        }

        private void lblHd1080_Click(object sender, EventArgs e)
        {
            try
            {
                optQHd1080.Checked = true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("lblHd1080_Click", ex.Message);
            }
        }

        private void lblHD720_Click(object sender, EventArgs e)
        {
            try
            {
                optQHD720.Checked = true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("lblHD720_Click", ex.Message);
            }
        }

        private void lblLarge_Click(object sender, EventArgs e)
        {
            try
            {
                optQLarge.Checked = true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("lblLarge_Click", ex.Message);
            }
        }

        private void lblMedium_Click(object sender, EventArgs e)
        {
            try
            {
                optQMedium.Checked = true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("lblMedium_Click", ex.Message);
            }
        }

        private void lblSmall_Click(object sender, EventArgs e)
        {
            try
            {
                optQSmall.Checked = true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("lblSmall_Click", ex.Message);
            }
        }

        /// <summary>
        /// Returns true only when the service reports Running; every other status gives false. A
        /// missing service or denied access makes ServiceController throw, which is logged and also
        /// gives false.
        /// </summary>
        private bool IsServiceRunning(string sServiceName)
        {
            bool bReturn = false;
            try
            {
                System.ServiceProcess.ServiceController oPhSvc = new System.ServiceProcess.ServiceController(sServiceName);

                switch (oPhSvc.Status)
                {
                    case System.ServiceProcess.ServiceControllerStatus.Running:
                        bReturn = true;
                        break;
                    case System.ServiceProcess.ServiceControllerStatus.Stopped:
                    case System.ServiceProcess.ServiceControllerStatus.StopPending:
                    case System.ServiceProcess.ServiceControllerStatus.ContinuePending:
                    case System.ServiceProcess.ServiceControllerStatus.Paused:
                    default:
                        bReturn = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("IsServiceRunning", ex.Message);
            }

            return bReturn;
        }

        /// <summary>
        /// Starts the recorder program from the application folder. Unregistered users first see
        /// the record nag and can cancel the launch there.
        /// </summary>
        private void btnTabRecord_Click(object sender, EventArgs e)
        {
            try
            {
                string sRecord = Path.Combine(Application.StartupPath, "ScreenRecorder.exe");
                if (!Program.bRegistered)
                {
                    if (!ShowRecordNag())
                    {
                        return;
                    }
                }

                // The main window is minimized before launch so the recorder is not covered by it.
                WindowState = FormWindowState.Minimized;
                Process.Start(sRecord);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("btnTabRecord_Click", ex.Message);
            }
        }

        /// <summary>
        /// Shows the record nag modally and returns whether the caller should go on with recording.
        /// It returns false if the user chose to register (after the register dialog is shown) or
        /// closed the nag, and true otherwise. An exception leaves the initial true, so the launch
        /// still goes ahead.
        /// </summary>
        private bool ShowRecordNag()
        {
            bool bReturn = true;
            try
            {
                bool bShowReg = false;
                bool bClose = false;
                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Normal;
                }

                frmModalBackground frmModalBG = new frmModalBackground();
                frmModalBG.Show(this);
                frmModalBG.BringToFront();

                frmRecordNag frmEncNag = new frmRecordNag();
                frmEncNag.ShowDialog(this);
                bShowReg = frmEncNag.bShowRegisterDialog;
                bClose = frmEncNag.bClose;

                frmModalBG.Hide();
                frmModalBG.Dispose();

                Activate();
                BringToFront();

                // Choosing to register also returns false, so recording does not start even after
                // the register dialog closes.
                bReturn = !bShowReg;
                if (bShowReg)
                {
                    ShowRegisterDialog();
                }
                else if (bClose)
                {
                    bReturn = false;
                }

                // Focus is taken back a second time because ShowRegisterDialog may have opened
                // another window.
                Activate();
                BringToFront();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("ShowRecordNag", ex.Message);
            }

            return bReturn;
        }

        private void cmbVideoFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SetConvFormat does the work; the handler only adds logging, so every format
                // change goes through it.
                SetConvFormat();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("cmbVideoFormat_SelectedIndexChanged", ex.Message, "frmMain");
            }
        }

        private void cmbSubtitle_DropDownClosed(object sender, EventArgs e)
        {
            try
            {
                // Records that the user changed the subtitle choice and rebuilds the comma-joined
                // list of checked item keys. Example: checked keys "a" and "b" give "a,b", and
                // nothing checked gives an empty string.
                bSelectedSubLangChanged = true;
                sTempSelectedSubLang = string.Empty;
                foreach (KeyValuePair<string, string> oItem in cmbSubtitle.CheckedItems)
                {
                    if (!string.IsNullOrEmpty(sTempSelectedSubLang))
                    {
                        sTempSelectedSubLang += ",";
                    }

                    sTempSelectedSubLang += oItem.Key;
                }

                // Activate returns focus to the main form after the checkbox drop-down closes.
                Activate();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("cmbSubtitle_DropDownClosed", ex.Message, "frmMain");
            }
        }

        /// <summary>
        /// Lays out every control from the form's current Width and Height, so callers must set the
        /// window size first. Outer panels are placed by fixed offsets from the edges. The
        /// maximized branch scales the middle section by the ratio of the current size to 776 by
        /// 566, while the restore branch puts back fixed positions. Suspend and Resume around it
        /// batch the layout passes.
        /// </summary>
        private void ResizeApp()
        {
            try
            {
                SuspendLayout();

                label26.Height = Height;
                label24.Left = Width - label24.Width;
                label24.Height = Height;

                label2.Width = Width;
                label23.Width = Width;
                label23.Top = Height - label23.Height;

                pnlSearch.Width = Width;
                // The right-hand search controls are pinned by fixed distances from the panel's
                // right edge, so they follow the width.
                panel1.Left = pnlSearch.Width - 268;
                label27.Left = pnlSearch.Width - 88;
                panel6.Left = pnlSearch.Width - 80;

                pMainContainer.Width = Width;
                // The fixed offsets leave room for the bands above and below the main container.
                pMainContainer.Height = Height - 103;

                panel3.Width = Width;

                pBottom.Width = Width - 2;
                // Puts the bottom bar against the container's bottom edge; this Top is used later
                // in nRemainingDiff.
                pBottom.Top = pMainContainer.Height - pBottom.Height;
                btnDownload.Left = pBottom.Width - 240;

                pBottomPanel.Top = Height - 54;
                pBottomPanel.Width = Width + 9;
                wbMiddleHeader.Width = Width + 9;
                label17.Width = pBottom.Width + 4;
                label19.Width = pBottom.Width + 4;
                label20.Width = pBottom.Width + 4;

                pDownloadList.Width = Width - 5;
                pDownloadList.Height = Height - 147;

                panel2.Width = Width - 18;
                panel2.Height = Height - 213;

                label6.Height = panel2.Height;
                label16.Height = panel2.Height;
                label16.Left = panel2.Width - 1;
                label4.Width = panel2.Width;
                label5.Width = panel2.Width;
                label5.Top = panel2.Height - 1;

                pnlEmptyVideoList.Width = Width - 20;
                pnlEmptyVideoList.Height = Height - 215;

                pDownloadListButtonBack.Width = Width - 3;
                pDownloadListButtonBack.Top = pDownloadList.Height - 55;

                btnPauseResume.Left = pDownloadListButtonBack.Width - 252;
                btnStop.Left = pDownloadListButtonBack.Width - 214;
                btnRemove.Left = pDownloadListButtonBack.Width - 176;
                btnOpenFolder.Left = pDownloadListButtonBack.Width - 135;

                // Centers the empty-list link inside its panel. Example: panel width 756 and link
                // width 100 give Left 328.
                lnkListAddVideoUrl.Left = Convert.ToInt32((pnlEmptyVideoList.Width - lnkListAddVideoUrl.Width) / 2.0);
                lnkListAddVideoUrl.Top = Convert.ToInt32((pnlEmptyVideoList.Height - lnkListAddVideoUrl.Height) / 2.0);

                gvDownloadList.Width = panel2.Width - 2;
                gvDownloadList.Height = panel2.Height - 1;

                pSearchResult.Width = Width - 5;
                pSearchResult.Height = Height - 147;
                SearchResultControl.Width = Width - 4;
                SearchResultControl.Height = Height - 147;

                // Ratios are measured against 566 by 776, the size MaximizeRestoreApp restores to.
                // Example: a 1040 by 1920 working area gives yRatio of about 1.84 and xRatio of
                // about 2.47.
                float yRatio = Convert.ToSingle((double)Height / 566.0);
                float xRatio = Convert.ToSingle((double)Width / 776.0);

                if (bMaximized)
                {
                    btnPasteUrl.Left = Width - 176;
                    chkAutoPasteUrl.Left = Width - 176;

                    // These scale from the control's current position. That holds only because the
                    // restore branch resets the fixed values before the next maximize.
                    pConvert.Top = Convert.ToInt32((pConvert.Top * yRatio));
                    pConvert.Width = Width + 2;
                    pConvert.Height = Convert.ToInt32((pConvert.Height * yRatio));
                    // nRemainingDiff is the vertical gap left between the scaled convert panel and
                    // the bottom bar, and it is added below to push the upper controls down.
                    nRemainingDiff = pBottom.Top - (pConvert.Top + pConvert.Height);

                    panel5.Width = Width - 203;
                    // The scaled height plus how far the scaled top moved plus the gap. Example:
                    // height 71, top 100 and yRatio 1.5 give 106.5 + 50, which rounds to 157, plus
                    // nRemainingDiff.
                    panel5.Height = Convert.ToInt32((panel5.Height * yRatio) + ((panel5.Top * yRatio) - panel5.Top)) + nRemainingDiff;
                    label12.Height = panel5.Height;
                    label13.Height = panel5.Height;
                    label10.Width = panel5.Width;
                    label11.Width = panel5.Width;

                    txtVideoUrl.Width = panel5.Width - 2;
                    txtVideoUrl.Height = panel5.Height - 2;

                    pnlVideoQuality.Top = Convert.ToInt32((pnlVideoQuality.Top * yRatio) + (nRemainingDiff));
                    pnlVideoQuality.Width = Convert.ToInt32((pnlVideoQuality.Width * xRatio));

                    pictureBox4.Top = Convert.ToInt32((pictureBox4.Top * yRatio) + (nRemainingDiff));
                    label18.Top = pictureBox4.Top + 4;

                    lblBestAvailable.AutoSize = false;
                    lbl8K.AutoSize = false;
                    lbl4k.AutoSize = false;
                    lblHighRes.AutoSize = false;
                    lblHd1080.AutoSize = false;
                    lblHD720.AutoSize = false;
                    lblLarge.AutoSize = false;
                    lblMedium.AutoSize = false;

                    // Spreads extra width over the labels. Example: a panel width of 1460 gives
                    // (1460 - 730) / 8 = 91, and 91 / 6 = 15 with integer division, so each of the
                    // eight labels grows by 15 pixels.
                    int nSpare = (pnlVideoQuality.Width - 730) / 8;

                    // Growth is added to each label's current width, and AutoSize is turned off
                    // first so the new width is kept.
                    nSpare = nSpare / 6;
                    lblBestAvailable.Width = lblBestAvailable.Width + nSpare;
                    lbl8K.Width = lbl8K.Width + nSpare;
                    lbl4k.Width = lbl4k.Width + nSpare;
                    lblHighRes.Width = lblHighRes.Width + nSpare;
                    lblHd1080.Width = lblHd1080.Width + nSpare;
                    lblHD720.Width = lblHD720.Width + nSpare;
                    lblLarge.Width = lblLarge.Width + nSpare;
                    lblMedium.Width = lblMedium.Width + nSpare;

                    label13.Left = panel5.Width - 1;
                    label11.Top = panel5.Height - 1;
                    flpLocked.Top = Convert.ToInt32((flpLocked.Top * yRatio)) + nRemainingDiff;
                    // Centers the locked panel across the full form width.
                    flpLocked.Left = (Width - flpLocked.Width) / 2;

                    label14.Top = Convert.ToInt32(flpLocked.Top + 7);
                    label14.Width = Width + 2;
                    label15.Top = label14.Top + 1;
                    label15.Width = Width + 2;

                    // The convert panel was scaled earlier and is now moved down by the gap
                    // computed from that scaled position.
                    pConvert.Top = pConvert.Top + nRemainingDiff;

                    panel4.Top = Convert.ToInt32((panel4.Top * yRatio));
                    pbConvertFormat.Top = panel4.Top + 5;
                    lblConvertVideoFormat.Top = panel4.Top + 9;

                    flowLayoutPanel3.Top = Convert.ToInt32((flowLayoutPanel3.Top * yRatio));
                    pbConvertResolution.Top = flowLayoutPanel3.Top + 3;

                    cmbSubtitle.Top = Convert.ToInt32((cmbSubtitle.Top * yRatio));
                    pbSubtitle.Top = cmbSubtitle.Top;
                    lblSubtitle.Top = cmbSubtitle.Top + 5;

                    flowLayoutPanel4.Top = Convert.ToInt32((flowLayoutPanel4.Top * yRatio));
                    pbConvertSchedule.Top = flowLayoutPanel4.Top + 3;

                    // Half of any width past 756 goes to each of the two columns. Example: a grid
                    // width of 1356 gives 300, so the title column is 635 and the status column
                    // 450.
                    int nDiff = (gvDownloadList.Width - 756) / 2;
                    gvDownloadList.Columns["VideoTitle"].Width = 335 + nDiff;
                    gvDownloadList.Columns["Status"].Width = 150 + nDiff;
                }
                else
                {
                    // Restore puts back fixed design-time positions rather than dividing by the
                    // ratios, so each maximize starts from the same base.
                    btnPasteUrl.Left = 600;
                    chkAutoPasteUrl.Left = 600;

                    txtVideoUrl.Width = 567;
                    txtVideoUrl.Height = 69;

                    panel5.Width = 569;
                    panel5.Height = 71;
                    label12.Height = panel5.Height;
                    label13.Height = panel5.Height;
                    label10.Width = panel5.Width;
                    label11.Width = panel5.Width;

                    label13.Left = panel5.Width - 1;
                    label11.Top = panel5.Height - 1;

                    pnlVideoQuality.Top = 171;
                    pnlVideoQuality.Width = 730;
                    // Registered users get the quality panel 27 pixels lower than unregistered
                    // users.
                    if (Program.bRegistered)
                    {
                        pnlVideoQuality.Top = 198;
                    }

                    pictureBox4.Top = 172;
                    label18.Top = 176;

                    label14.Top = 220;
                    label14.Width = 778;
                    label15.Top = 221;
                    label15.Width = 778;

                    flpLocked.Top = 213;
                    flpLocked.Left = 164;

                    pConvert.Top = 222;
                    pConvert.Width = 778;
                    pConvert.Height = 176;

                    pbConvertFormat.Top = 23;
                    lblConvertVideoFormat.Top = 27;
                    panel4.Top = 18;
                    pbConvertResolution.Top = 64;
                    flowLayoutPanel3.Top = 61;
                    pbSubtitle.Top = 100;
                    lblSubtitle.Top = 105;
                    cmbSubtitle.Top = 100;
                    pbConvertSchedule.Top = 137;
                    flowLayoutPanel4.Top = 134;
                    wbMiddleHeader.Width = 785;

                    // The fixed widths are set before AutoSize is turned back on, so the labels
                    // then size themselves to their text.
                    lblBestAvailable.Width = 91;
                    lbl8K.Width = 26;
                    lbl4k.Width = 26;
                    lblHighRes.Width = 38;
                    lblHd1080.Width = 60;
                    lblHD720.Width = 53;
                    lblLarge.Width = 42;
                    lblMedium.Width = 56;

                    lblBestAvailable.AutoSize = true;
                    lbl8K.AutoSize = true;
                    lbl4k.AutoSize = true;
                    lblHighRes.AutoSize = true;
                    lblHd1080.AutoSize = true;
                    lblHD720.AutoSize = true;
                    lblLarge.AutoSize = true;
                    lblMedium.AutoSize = true;

                    gvDownloadList.Columns["VideoTitle"].Width = 335;
                    gvDownloadList.Columns["Status"].Width = 150;
                }

                ResumeLayout();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("ResizeApp", ex.Message, "frmMain");
            }
        }

        private void MaximizeRestoreApp()
        {
            try
            {
                // bMaximized is flipped first because ResizeApp reads it to choose a layout
                // branch.
                bMaximized = !bMaximized;

                if (bMaximized)
                {
                    btnRestore.Visible = true;
                    btnMaximize.Visible = false;

                    // The current position is saved so restore can return the window to where it
                    // was before maximizing.
                    nCurrentLeft = Left;
                    nCurrentTop = Top;

                    // Fills the primary screen's working area, which leaves out the taskbar,
                    // rather than using the normal maximized window state.
                    Left = Screen.PrimaryScreen.WorkingArea.Left;
                    Top = Screen.PrimaryScreen.WorkingArea.Top;
                    Height = Screen.PrimaryScreen.WorkingArea.Height;
                    Width = Screen.PrimaryScreen.WorkingArea.Width;
                }
                else
                {
                    btnMaximize.Visible = true;
                    btnRestore.Visible = false;

                    Left = Convert.ToInt32(nCurrentLeft);
                    Top = Convert.ToInt32(nCurrentTop);
                    // Restore always goes back to 776 by 566 at the saved position, whatever size
                    // the window had before maximizing.
                    Height = 566;
                    Width = 776;
                }

                // Runs after the bounds change because ResizeApp computes every position from the
                // new Width and Height.
                ResizeApp();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("MaximizeRestoreApp", ex.Message, "frmMain");
            }
        }

        private void btnMaximize_Click(object sender, EventArgs e)
        {
            try
            {
                // Both the maximize and restore buttons call the same toggle; only one of them is
                // visible at a time.
                MaximizeRestoreApp();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("btnMaximize_Click", ex.Message, "frmMain");
            }
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            try
            {
                MaximizeRestoreApp();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("btnRestore_Click", ex.Message, "frmMain");
            }
        }

        private void wbMiddleHeader_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Shows the offer data form modally over the dimming background, passing in the URL list.
        /// The parameter has the same name as the field, so the argument, not the field, is what
        /// the form receives.
        /// </summary>
        private void showOfferDataForm(List<string> oRecommendUrlListMessage)
        {
            try
            {
                frmModalBackground frmModalBG = new frmModalBackground();
                frmModalBG.Show(this);
                frmModalBG.BringToFront();

                frmOfferData frmOffer = new frmOfferData();
                frmOffer.oRecommendUrlList = oRecommendUrlListMessage;
                frmOffer.ShowDialog(this);

                frmModalBG.Hide();
                frmModalBG.Dispose();

                Activate();
                BringToFront();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Disposes the designer's component container only on an explicit dispose, then lets the
        /// base Form release the window and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
