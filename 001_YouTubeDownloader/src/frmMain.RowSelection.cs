/*
 * Handles the main form's links and menu items for help, about, supported sites, recommended
 * software and conversion. It also covers feedback and error reporting, the language menu,
 * one-shot timed dialogs, resuming downloads, and the download grid's check-box row selection.
 * Most handlers catch exceptions and write the message to an error log instead of letting it
 * escape; a few drop errors silently and the language handler rethrows. The grid uses the column 0
 * check box instead of the built-in selection: the built-in selection is cleared,
 * EnableActionButtons repaints every row from its check state and reduces the checked rows'
 * download states to one state for SetButtonState, and row enter/leave recolor only unchecked
 * rows. Downloads are looked up in oDownloadDict by each row's Id cell, which the feedback,
 * resume, play and button logic share.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Resources;
using YouTubeDownloader.Properties;

namespace YouTubeDownloader
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// show supported sites
        /// </summary>
        private void ShowSupportedsites()
        {
            // Any exception from starting the supported-sites URL is written to the error log with
            // the method and form name instead of reaching the user.
            try
            {
                // Process.Start with a URL string passes it to the shell, which opens it in the
                // default handler for that kind of address.
                System.Diagnostics.Process.Start(Program.sSupportedsitesUrl);
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ShowSupportedsites", ex.Message, "frmMain");
            }
        }

        /// <summary>
        /// about link label click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnlAbout_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowAbout();
        }
        /// <summary>
        /// help link click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowHelp();
        }
        /// <summary>
        /// The link label and the menu item below both route to ShowSupportedsites, so that
        /// behaviour only has to change in one place.
        /// </summary>
        private void lnkSupportedSites_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowSupportedsites();
        }
        void supportedSitesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ShowSupportedsites();
        }
        /// <summary>
        /// show about dilaog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ShowAbout();
        }

        /// <summary>
        /// show help menu item click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void helpToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// separeter paint
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnusettingseperator3_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Draws a one-pixel horizontal gray line (RGB 157, 157, 157) along the top edge of
                // the separator, from x = 0 to its full width at y = 0.
                e.Graphics.DrawLine(new Pen(new SolidBrush(System.Drawing.Color.FromArgb(157, 157, 157))), 0, 0, mnusettingseperator3.Width, 0);
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("mnusettingseperator3_Paint", ex.Message, "frmMain");
            }
        }
        /// <summary>
        /// convert downloaded video to mp3 file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void convertDownloadedVideoToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The conversion dialog opens from either this menu item or the link label below;
                // each caller logs under its own name, so the log shows which entry point failed.
                ShowConvertDialog();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("convertDownloadedVideoToolStripMenuItem_Click", ex.Message, "frmMain");
            }
        }
        /// <summary>
        /// convert dowloaded video link label link clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnlConvert_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                ShowConvertDialog();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lnlConvert_LinkClicked", ex.Message, "frmMain");
            }
        }
        /// <summary>
        /// show recommended software
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabRecommended_Click(object sender, EventArgs e)
        {
            // Unlike most handlers here, exceptions are dropped without logging;
            // ShowRecommendedSoftware already logs its own failures, so only errors outside it go
            // unrecorded.
            try
            {
                ShowRecommendedSoftware();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// reccomended software
        /// </summary>
        private void ShowRecommendedSoftware()
        {
            try
            {
                // Same shell-open pattern as ShowSupportedsites, with the recommended-software
                // address.
                System.Diagnostics.Process.Start(Program.sRecommendedSoftwareUrl);
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ShowRecommendedSoftware", ex.Message, "frmMain");
            }
        }
        /// <summary>
        /// download count label click go to download list page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblDownloadCount_Click(object sender, EventArgs e)
        {
            try
            {
                // Selects the download-list tab by setting its Checked state, the same assignment
                // StartPendingDownloads makes after resuming downloads.
                tabDownloadList.Checked = true;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lblDownloadCount_Click", ex.Message, "frmMain");
            }
        }

        /// <summary>
        /// submit feedback btn click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSubmitFeedback_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing true opens the form in plain feedback mode with no URL list, so
                // ShowFeedBackForm skips marking downloads as reported afterwards.
                ShowFeedBackForm(true);
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnSubmitFeedback_Click", ex.Message, "frmMain");
            }
        }
        /// <summary>
        /// show feed back form
        /// </summary>
        private void ShowFeedBackForm(bool bSubmitFeedbackonly)
        {
            // Plain-feedback overload: forwards a null URL list, which the three-argument version
            // passes to the form unchanged.
            ShowFeedBackForm(bSubmitFeedbackonly, null);
        }
        /// <summary>
        /// show feed back to submit failed urls
        /// </summary>
        /// <param name="dictUrlList"></param>
        private void ShowFeedBackForm(Dictionary<string, string> dictUrlList)
        {
            // Error-report overload: forwards false so the form's result is checked and the
            // submitted downloads are marked after it closes.
            ShowFeedBackForm(false, dictUrlList);
        }
        /// <summary>
        /// show feedback form
        /// </summary>
        /// <param name="bSubmitFeedbackonly"></param>
        /// <param name="dictUrlList"></param>
        private void ShowFeedBackForm(bool bSubmitFeedbackonly, Dictionary<string, string> dictUrlList)
        {
            try
            {
                // A new dialog is created for each call; ShowSubmit and UrlListToSubmit are set
                // before ShowDialog, which blocks until the user closes the form.
                frmReportError ofrmReportError = new frmReportError();
                ofrmReportError.ShowSubmit = bSubmitFeedbackonly;
                ofrmReportError.UrlListToSubmit = dictUrlList;
                ofrmReportError.ShowDialog();
                // Only the error-report mode (bSubmitFeedbackonly false) reads the form's result;
                // plain feedback goes straight to reactivating the main form.
                if (!bSubmitFeedbackonly)
                {
                    if (ofrmReportError.SubmitSuccess)
                    {
                        // SubmittedIds may be null or empty even after a successful submit; then
                        // no downloader changes and the error button is not refreshed.
                        if (ofrmReportError.SubmittedIds != null && ofrmReportError.SubmittedIds.Count > 0)
                        {
                            // Each downloader whose Id was submitted is flagged as reported, gets
                            // the submitted status text, persists it through SaveDetail and is
                            // passed to its own UpdateStatusHandler. The reported flag is what
                            // keeps btnSubmitError_Click from offering that download again.
                            foreach (VideoDownloader oVideoDownloader in oDownloadDict.Values)
                            {
                                if (ofrmReportError.SubmittedIds.Contains(oVideoDownloader.Id))
                                {
                                    oVideoDownloader.IsErrorReported = true;
                                    oVideoDownloader.Status = Properties.Resources.Main_ErrorSubmitted;
                                    oVideoDownloader.SaveDetail();
                                    oVideoDownloader.UpdateStatusHandler(oVideoDownloader);
                                }
                            }
                            // Called once after the loop, so the error button is evaluated against
                            // the reported flags just set.
                            ShowHideFeedBackErrorButton();
                        }
                    }
                }
                // Returns focus to the main form and raises it after the modal dialog closes.
                Activate();
                this.BringToFront();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ShowFeedBackForm", ex.Message, "frmMain");
            }
        }
        /// <summary>
        /// submit error click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSubmitError_Click(object sender, EventArgs e)
        {
            try
            {
                // Builds an Id to video URL map of downloads that ended in ErrorOccured, are not
                // flagged NotAvailableInUnregisteredVersion and were not reported yet. For
                // example, three errored downloads of which one was already reported give a
                // two-entry map; an empty map still opens the form.
                Dictionary<string, string> dictUrlList = new Dictionary<string, string>();
                foreach (VideoDownloader oVideoDownloader in oDownloadDict.Values)
                {
                    if (oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.ErrorOccured && !oVideoDownloader.NotAvailableInUnregisteredVersion && !oVideoDownloader.IsErrorReported)
                    {
                        // Dictionary.Add throws on a repeated Id; that exception is logged by the
                        // catch below and the feedback form is not shown.
                        dictUrlList.Add(oVideoDownloader.Id, oVideoDownloader.Videourl);
                    }
                }
                ShowFeedBackForm(dictUrlList);
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnSubmitError_Click", ex.Message, "frmMain");
            }
        }
        /// <summary>
        /// show/hide empty video frame
        /// </summary>
        private void ShowHideEmptyVideoFrame()
        {
            try
            {
                // With zero rows the placeholder panel is shown and raised above the grid;
                // otherwise it is hidden, and Visible is only written when it is currently true.
                if (gvDownloadList.RowCount == 0)
                {
                    pnlEmptyVideoList.Visible = true;
                    pnlEmptyVideoList.BringToFront();
                }
                else
                {
                    if (pnlEmptyVideoList.Visible)
                    {
                        pnlEmptyVideoList.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ShowEmptyVideoFrame", ex.Message, "frmMain");
            }
        }
        /// <summary>
        /// emty list more videos link click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkListAddVideoUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Switches to the add-URL tab from the empty-list placeholder's link.
                tabAddUrl.Checked = true;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lnkListAddVideoUrl_LinkClicked", ex.Message, "frmMain");
            }
        }
        /// <summary>
        /// darrow click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFlag_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the language menu below the flag button: the point is in the button's
                // coordinates, so x = 0 aligns it with the button's left edge and y = Height + 2
                // leaves a 2-pixel gap under its bottom edge.
                mnuLanguage.Show(btnFlag, new Point(0, btnFlag.Height + 2));
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnFlag_Click", ex.Message, "frmMain");
            }
        }
        /// <summary>
        /// language click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuLanguageItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Starts as "en", so a sender whose Name matches none of the branches below
                // behaves like the English item.
                string sLangCode = "en";
                // The sender must be a ToolStripMenuItem; any other sender makes the cast throw,
                // and the catch rethrows it.
                ToolStripMenuItem omnuItem = (ToolStripMenuItem)sender;
                // The chain matches on the menu item's Name only, so a menu item renamed in the
                // designer falls through to the "en" default.
                if (omnuItem.Name == "mnuEnglish")
                {
                    sLangCode = "en";
                }
                else if (omnuItem.Name == "mnuDanish")
                {
                    sLangCode = "da";
                }
                else if (omnuItem.Name == "mnuDutch")
                {
                    sLangCode = "nl";
                }
                else if (omnuItem.Name == "mnuFinish")
                {
                    sLangCode = "fi";
                }
                else if (omnuItem.Name == "mnuFrench")
                {
                    sLangCode = "fr";
                }
                else if (omnuItem.Name == "mnuGerman")
                {
                    sLangCode = "de";
                }
                else if (omnuItem.Name == "mnuItalian")
                {
                    sLangCode = "it";
                }
                else if (omnuItem.Name == "mnuNorwegian")
                {
                    sLangCode = "no";
                }
                else if (omnuItem.Name == "mnuPortuguese")
                {
                    sLangCode = "pt";
                }
                else if (omnuItem.Name == "mnuSpanish")
                {
                    sLangCode = "es";
                }
                else if (omnuItem.Name == "mnuSwedish")
                {
                    sLangCode = "sv";
                }
                else if (omnuItem.Name == "mnuRussian")
                {
                    sLangCode = "ru";
                }
                else if (omnuItem.Name == "mnuJapanese")
                {
                    sLangCode = "ja";
                }
                else if (omnuItem.Name == "mnuChineseSimplified")
                {
                    sLangCode = "zh-CHS";
                }
                else if (omnuItem.Name == "mnuChineseTraditional")
                {
                    sLangCode = "zh-CHT";
                }
                else if (omnuItem.Name == "mnuHindi")
                {
                    sLangCode = "hi";
                }
                else if (omnuItem.Name == "mnuTurkish")
                {
                    sLangCode = "tr";
                }
                else if (omnuItem.Name == "mnuPolish")
                {
                    sLangCode = "pl";
                }
                // Nothing happens when the chosen code equals the running Program.sLanguageCode.
                // Otherwise the code is saved before the prompt, so it applies on the next start
                // even if the user answers No.
                if (sLangCode != Program.sLanguageCode)
                {
                    SaveLanguagueSettings(sLangCode);
                    if (MessageBox.Show(string.Format(Resources.Settings_RestartForLanguageChange, Program.sApplicationName), Program.sApplicationName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // The tray icon is disposed first so it does not stay in the notification
                        // area after this process ends.
                        CloseNotifyIcon();
                        // Application.Restart launches a new instance; Environment.Exit(0) then
                        // ends this process at once with exit code 0, without the normal
                        // form-closing path.
                        Application.Restart();
                        System.Environment.Exit(0);
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows with the original stack, so errors here reach the caller instead of
                // being logged like in the other handlers.
                throw;
            }
        }
        /// <summary>
        /// save language settings
        /// </summary>
        /// <param name="sLangCode"></param>
        /// <returns></returns>
        private bool SaveLanguagueSettings(string sLangCode)
        {
            // The result is true only when the Language value was actually written.
            bool bReturn = false;
            // Opens HKEY_CURRENT_USER\Software with write access; if that key cannot be opened,
            // sk1 is null and the method returns false without writing.
            RegistryKey sk1 = Registry.CurrentUser.OpenSubKey("Software", true);
            RegistryKey sk2 = null;
            RegistryKey sk3 = null;

            try
            {
                if (sk1 != null)
                {
                    // CreateSubKey opens the application's subkey under Software, creating it when
                    // missing, and returns it writable.
                    sk2 = sk1.CreateSubKey(Program.sRegistrySubLocation);
                    if (sk2 != null)
                    {
                        // Stored as a string value named Language under the application's subkey.
                        sk2.SetValue("Language", sLangCode);
                        bReturn = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Registry errors such as denied access are logged and the method returns false.
                oErrorLog.Write("SaveSettings", ex.Message);
            }
            finally
            {
                // Keys are closed in finally so their registry handles are released on every path,
                // including after an exception.
                if (sk2 != null)
                {
                    sk2.Close();
                    sk2 = null;
                }
                if (sk1 != null)
                {
                    sk1.Close();
                    sk1 = null;
                }
                if (sk3 != null)
                {
                    sk3.Close();
                    sk3 = null;
                }
            }
            return bReturn;
        }
        /// <summary>
        /// show free key dialog
        /// </summary>
        private void ShowFreeKeyDialog()
        {
            try
            {
                // A minimized main form is restored first so the modal dialog and its background
                // appear over a visible window.
                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Normal;
                }
                // The background form is shown owned by this form and raised, then the free-key
                // dialog is shown modally on top. When the dialog closes the background is hidden
                // and disposed and focus returns to the main form; showoffer and the update and
                // giveaway timers repeat this sequence.
                frmModalBackground ofrmModalBackground = new frmModalBackground();
                ofrmModalBackground.Show(this);
                ofrmModalBackground.BringToFront();
                frmFreeKey ofrmFreeKey = new frmFreeKey();
                ofrmFreeKey.ShowDialog(this);
                ofrmModalBackground.Hide();
                ofrmModalBackground.Dispose();
                Activate();
                this.BringToFront();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("ShowFreeKeyDialog", ex.Message);
            }
        }
        /// <summary>
        /// no.of tick for free key download alert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmrFreeKey_Tick(object sender, EventArgs e)
        {
            try
            {
                // Disabled first so the timer fires only once: ShowDialog runs a message loop that
                // keeps delivering timer ticks, which would otherwise reopen the dialog.
                tmrFreeKey.Enabled = false;
                ShowFreeKeyDialog();
                // tmrFfmpeg is enabled only after the free-key dialog has closed, and not at all
                // when bAutostartminimized is set.
                if (!bAutostartminimized)
                    tmrFfmpeg.Enabled = true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("tmrFreeKey_Tick", ex.Message);
            }
        }
        /// <summary>
        /// start pending download/restart stopped download
        /// </summary>
        public void StartPendingDownloads()
        {
            try
            {
                // Entries in Downloading, Paused or Pending are all restarted; entries in any
                // other state are left untouched.
                foreach (VideoDownloader oVideoDownloader in oDownloadDict.Values)
                {
                    if (oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.Downloading || oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.Paused || oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.Pending)
                    {
                        // Resume is set and the state forced to Downloading before the download
                        // call starts.
                        oVideoDownloader.Resume = true;
                        oVideoDownloader.DownloadState = VideoDownloader.enumDownloadState.Downloading;
                        // DoEvents lets the form process queued messages between entries, so it
                        // stays responsive while many downloads start one after another.
                        Application.DoEvents();
                        // An entry with a video URL goes through DownloadVideo; an entry with a
                        // null or empty URL goes straight to StartFileDownload.
                        if (!string.IsNullOrEmpty(oVideoDownloader.Videourl))
                        {
                            oVideoDownloader.DownloadVideo();
                        }
                        else
                        {
                            oVideoDownloader.StartFileDownload();
                        }
                    }
                }
                // After the loop the form is shown and the download list selected, even when no
                // entry was resumed.
                ShowMe();
                tabDownloadList.Checked = true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartPendingDownloads", ex.Message);
            }
        }
        /// <summary>
        /// no.of tick for offer alert
        /// </summary>
        private void tmrOffer_Tick(object sender, EventArgs e)
        {
            try
            {
                // The standard time zone name is lowercased and searched for "india"; a match sets
                // Program.sCurrentLocation to "in", otherwise the location keeps its previous
                // value. For example, a standard name containing "India" matches after ToLower.
                string sOfferTab = System.TimeZone.CurrentTimeZone.StandardName;
                if (!string.IsNullOrEmpty(sOfferTab))
                    sOfferTab = sOfferTab.ToLower();
                if (sOfferTab.Contains("india"))
                {
                    Program.sCurrentLocation = "in";
                }
                // Disabled before the offer dialog, so the modal message loop cannot trigger a
                // second offer.
                tmrOffer.Enabled = false;
                showoffer();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("tmrOffer_Tick", ex.Message);
            }
        }
        /// <summary>
        /// show explanation window for offer
        /// </summary>
        private void showoffer()
        {
            try
            {
                // Same restore, modal background, dialog, dispose and reactivate sequence as
                // ShowFreeKeyDialog, with the offer form.
                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Normal;
                }
                frmModalBackground ofrmModalBackground = new frmModalBackground();
                ofrmModalBackground.Show(this);
                ofrmModalBackground.BringToFront();
                frmOffer ofrmOffer = new frmOffer();
                ofrmOffer.ShowDialog(this);
                ofrmModalBackground.Hide();
                ofrmModalBackground.Dispose();
                Activate();
                this.BringToFront();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("showoffer", ex.Message);
            }
        }
        /// <summary>
        /// closeNotifyIcon
        /// </summary>
        public void CloseNotifyIcon()
        {
            try
            {
                // Disposing the NotifyIcon removes its icon from the notification area; the
                // language restart calls this before the process exits.
                notifyIcon1.Dispose();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("CloseNotifyIcon", ex.Message);
            }
        }
        /// <summary>
        /// individual checkbox cell checked/unchecked
        /// </summary>
        /// <param name="sender"></param>
        void oCell_CheckedChanged(object sender)
        {

            try
            {
                // Any check change on a custom cell recolors the grid and recomputes the action
                // buttons through EnableActionButtons.
                EnableActionButtons();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("oCell_CheckedChanged", ex.Message);
            }
        }
        /// <summary>
        /// gvDownloadList checkbox and status column clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvDownloadList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // RowIndex -1 is the column header row, which is ignored.
                if (e.RowIndex != -1)
                {
                    if (e.ColumnIndex == 0)
                    {
                        // Holding Shift while clicking a column 0 check box fills the range from
                        // the previous clicked row before the anchor moves to this row.
                        if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                        {
                            SelectAdjacentRows(e.RowIndex);
                        }
                        // The anchor is updated after SelectAdjacentRows, so each range is taken
                        // from the previous click to this one.
                        nLastSelectedRowIndex = e.RowIndex;
                        EnableActionButtons();
                    }
                    else if (e.ColumnIndex == 8)
                    {
                        // handle download complete register click
                        if (gvDownloadList.Rows[e.RowIndex].Cells[8].EditedFormattedValue != null)
                        {
                            // Column 8 shows a status text; the click action depends on which
                            // resource string the edited value equals, and a status matching
                            // neither does nothing.
                            if (gvDownloadList.Rows[e.RowIndex].Cells[8].EditedFormattedValue.ToString() == Resources.Main_StatusCompleteDownloadRegister)
                            {
                                ShowRegisterDialog();
                            }
                            else if (gvDownloadList.Rows[e.RowIndex].Cells[8].EditedFormattedValue.ToString() == Resources.Main_PlayVideo)
                            {
                                // The row's Id cell links the row to its entries in
                                // oConversionCompleteList and oDownloadDict.
                                string sVideoid = gvDownloadList.Rows[e.RowIndex].Cells["Id"].Value.ToString();
                                // A finished conversion is preferred and its output file is
                                // played; only when there is none is the downloaded file played.
                                if (oConversionCompleteList.ContainsKey(sVideoid))
                                {
                                    // play download video file
                                    cVideoConvertor oVideoConvertor = oConversionCompleteList[sVideoid];
                                    // The path is wrapped in double quotes so spaces in it do not
                                    // split it into several arguments.
                                    Program.PlayVideo("\"" + oVideoConvertor.DestinationFileFullPath + "\"");
                                }
                                else if (oDownloadDict.ContainsKey(sVideoid))
                                {
                                    VideoDownloader oVideoDownloader = oDownloadDict[sVideoid];
                                    Program.PlayVideo("\"" + oVideoDownloader.FileName + "\"");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("gvDownloadList_CellContentClick", ex.Message);
            }
        }
        /// <summary>
        /// select rows between last checked and current row
        /// </summary>
        /// <param name="nRowIndex"></param>
        private void SelectAdjacentRows(int nRowIndex)
        {
            try
            {
                // A range fill needs a valid previous anchor: not -1, still below the current row
                // count (rows may have been removed since), and a different row than the one
                // clicked.
                if (nLastSelectedRowIndex != -1 && nLastSelectedRowIndex < gvDownloadList.RowCount && nLastSelectedRowIndex != nRowIndex)
                {
                    bool bLastSelectedRow = false;
                    // EditedFormattedValue is read instead of Value so a check box that is still
                    // being edited is seen in its current state.
                    if (gvDownloadList.Rows[nLastSelectedRowIndex].Cells[0].EditedFormattedValue != null)
                    {
                        bLastSelectedRow = Convert.ToBoolean(gvDownloadList.Rows[nLastSelectedRowIndex].Cells[0].EditedFormattedValue);
                    }

                    bool bCurrentSelectedRow = false;
                    if (gvDownloadList.Rows[nRowIndex].Cells[0].EditedFormattedValue != null)
                    {
                        bCurrentSelectedRow = Convert.ToBoolean(gvDownloadList.Rows[nRowIndex].Cells[0].EditedFormattedValue);
                    }
                    // The range changes only when both ends have the same check state, and rows
                    // strictly between the ends take that state. Example: anchor row 2 checked,
                    // shift-click checks row 6, so rows 3, 4 and 5 become checked; rows 2 and 6
                    // are not changed here.
                    if (bLastSelectedRow == bCurrentSelectedRow)
                    {

                        int nfirstrow = nLastSelectedRowIndex;
                        int nlastrow = nRowIndex;
                        // The ends are swapped when the anchor lies below the clicked row, so the
                        // loop always runs upward.
                        if (nLastSelectedRowIndex > nRowIndex)
                        {
                            nfirstrow = nRowIndex;
                            nlastrow = nLastSelectedRowIndex;
                        }
                        // Adjacent ends (difference 1) have no rows between them, so nothing is
                        // filled.
                        if (nlastrow - nfirstrow > 1)
                        {

                            nfirstrow = nfirstrow + 1;
                            for (int i = nfirstrow; i < nlastrow; i++)
                            {
                                // Both Value and EditingCellFormattedValue are set so the stored
                                // value and the shown check agree, even for a cell in edit mode.
                                DataGridViewCheckBoxCell oCheckbox = (DataGridViewCheckBoxCell)gvDownloadList.Rows[i].Cells["colCheck"];
                                oCheckbox.Value = bCurrentSelectedRow;
                                oCheckbox.EditingCellFormattedValue = bCurrentSelectedRow;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("SelectAdjacentRows", ex.Message);
            }
        }
        /// <summary>
        /// enable/disable action buttons
        /// </summary>
        private void EnableActionButtons()
        {
            try
            {
                // All four disabled flags are reset to true on every call; SetButtonState below
                // runs only when at least one checked row has an entry in oDownloadDict.
                bPauseResumeDisabled = bStopDisabled = bRemoveDisabled = bOpenFolderDisabled = true;
                // Ends up holding the state of the last counted checked row, which is used
                // directly when exactly one row is checked.
                VideoDownloader.enumDownloadState oTemDownLoadstate = VideoDownloader.enumDownloadState.NotStarted;
                bool bConversion = false;
                bool bDownloading = false;
                bool bPaused = false;
                bool bComplete = false;
                bool bError = false;
                bool bStop = false;
                bool bConvsersionError = false;
                bool bConvsersionStop = false;
                bool bPending = false;
                bool bNotstarded = false;
                int nCheckedCount = 0;
                oTemDownLoadstate = VideoDownloader.enumDownloadState.NotStarted;
                // The grid's built-in selection is cleared so only the colors set in this loop
                // mark rows.
                gvDownloadList.ClearSelection();
                // Every row is repainted from its column 0 check state: checked rows get the
                // selected colors, unchecked rows the normal colors, or the focus colors when they
                // are the current row.
                for (int i = 0; i < gvDownloadList.Rows.Count; i++)
                {
                    bool bChekFlag = false;
                    if (gvDownloadList.Rows[i].Cells[0].EditedFormattedValue != null)
                    {
                        bChekFlag = Convert.ToBoolean(gvDownloadList.Rows[i].Cells[0].EditedFormattedValue);

                    }
                    // A checked row whose Id has no entry in oDownloadDict is still colored as
                    // selected, but it is not counted and sets no state flag.
                    if (bChekFlag)
                    {
                        gvDownloadList.Rows[i].DefaultCellStyle.BackColor = oGridBackColorSelected;
                        gvDownloadList.Rows[i].DefaultCellStyle.SelectionBackColor = oGridBackColorSelected; ;
                        gvDownloadList.Rows[i].DefaultCellStyle.ForeColor = oGridForeColorSelected;
                        gvDownloadList.Rows[i].DefaultCellStyle.SelectionForeColor = oGridForeColorSelected;
                        foreach (DataGridViewCell oCell in gvDownloadList.Rows[i].Cells)
                        {
                            oCell.Style.BackColor = oGridBackColorSelected;
                            oCell.Style.SelectionBackColor = oGridBackColorSelected;
                            // Cells outside column 8 always take the new fore color. In column 8
                            // the fore color is replaced only when it currently equals one of the
                            // three grid fore colors, so a different color given to the status
                            // cell elsewhere is kept.
                            if (oCell.OwningColumn.Index != 8 || !(oCell.Style.ForeColor != oGridForeColorSelected) || !(oCell.Style.ForeColor != oGridForeColorFocus) || !(oCell.Style.ForeColor != oGridForeColorNormal))
                            {
                                oCell.Style.ForeColor = oGridForeColorSelected;
                                oCell.Style.SelectionForeColor = oGridForeColorSelected;
                            }
                        }
                        string currentRowVideoid = gvDownloadList.Rows[i].Cells["Id"].Value.ToString();

                        if (oDownloadDict.ContainsKey(currentRowVideoid))
                        {
                            nCheckedCount = nCheckedCount + 1;
                            VideoDownloader oVideoDownloader = oDownloadDict[currentRowVideoid];
                            oTemDownLoadstate = oVideoDownloader.DownloadState;
                            // Each counted row sets one flag for its state; any state not listed
                            // here, such as NotStarted, sets bNotstarded.
                            if (oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.ConvertVideo)
                            {
                                bConversion = true;
                            }
                            else if (oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.Downloading)
                            {
                                bDownloading = true;
                            }
                            else if (oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.Paused)
                            {
                                bPaused = true;
                            }
                            else if (oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.Completed)
                            {
                                bComplete = true;
                            }
                            else if (oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.ErrorOccured)
                            {
                                bError = true;
                            }
                            else if (oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.Stopped)
                            {
                                bStop = true;
                            }
                            else if (oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.ConversionError)
                            {
                                bConvsersionError = true;
                            }
                            else if (oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.ConversionStopped)
                            {
                                bConvsersionStop = true;
                            }
                            else if (oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.Pending)
                            {
                                bPending = true;
                            }
                            else
                            {
                                bNotstarded = true;
                            }
                        }
                        // Checked rows skip the block below, which recolors unchecked rows only.
                        continue;
                    }
                    {
                        Color oBackColor = oGridBackColorNormal;
                        Color oBackForeColor = oGridForeColorNormal;
                        // The current row, when unchecked, gets the focus colors instead of the
                        // normal ones.
                        if (gvDownloadList.CurrentRow.Index == i)
                        {
                            oBackColor = oGridBackColorFocus;
                            oBackForeColor = oGridForeColorFocus;
                        }
                        gvDownloadList.Rows[i].DefaultCellStyle.BackColor = oBackColor;
                        gvDownloadList.Rows[i].DefaultCellStyle.ForeColor = oBackForeColor;
                        gvDownloadList.Rows[i].DefaultCellStyle.SelectionBackColor = oBackColor; ;
                        gvDownloadList.Rows[i].DefaultCellStyle.SelectionForeColor = oBackForeColor;
                        foreach (DataGridViewCell oCell in gvDownloadList.Rows[i].Cells)
                        {
                            oCell.Style.BackColor = oBackColor;
                            oCell.Style.SelectionBackColor = oBackColor;
                            if (oCell.OwningColumn.Index != 8 || !(oCell.Style.ForeColor != oGridForeColorSelected) || !(oCell.Style.ForeColor != oGridForeColorFocus) || !(oCell.Style.ForeColor != oGridForeColorNormal))
                            {
                                oCell.Style.ForeColor = oBackForeColor;
                                oCell.Style.SelectionForeColor = oBackForeColor;
                            }
                        }
                    }
                }

                //if there is only one row selected enable/disable corresponding action button
                if (nCheckedCount == 1)
                {
                    SetButtonState(oTemDownLoadstate);
                }
                else if (nCheckedCount > 1)
                {
                    // Several checked rows are reduced to one state. Any Downloading row wins;
                    // otherwise, if all rows share one state, that state is used. In a mix, any
                    // Paused row gives Paused; otherwise any Stopped, Pending, error or
                    // conversion-error/stop row gives Stopped; otherwise NotStarted or Completed
                    // gives Completed. Examples: Paused + Completed gives Paused, Downloading +
                    // Completed gives Downloading, Pending + Completed gives Stopped.
                    if (bDownloading)
                    {
                        oTemDownLoadstate = VideoDownloader.enumDownloadState.Downloading;
                    }
                    else if (bConversion && !bDownloading && !bPaused && !bComplete && !bError && !bStop && !bConvsersionError && !bConvsersionStop && !bPending && !bNotstarded)
                    {
                        oTemDownLoadstate = VideoDownloader.enumDownloadState.ConvertVideo;
                    }
                    else if (!bConversion && !bDownloading && bPaused && !bComplete && !bError && !bStop && !bConvsersionError && !bConvsersionStop && !bPending && !bNotstarded)
                    {
                        oTemDownLoadstate = VideoDownloader.enumDownloadState.Paused;
                    }
                    else if (!bConversion && !bDownloading && !bPaused && bComplete && !bError && !bStop && !bConvsersionError && !bConvsersionStop && !bPending && !bNotstarded)
                    {
                        oTemDownLoadstate = VideoDownloader.enumDownloadState.Completed;
                    }
                    else if (!bConversion && !bDownloading && !bPaused && !bComplete && bError && !bStop && !bConvsersionError && !bConvsersionStop && !bPending && !bNotstarded)
                    {
                        oTemDownLoadstate = VideoDownloader.enumDownloadState.ErrorOccured;
                    }
                    else if (!bConversion && !bDownloading && !bPaused && !bComplete && !bError && bStop && !bConvsersionError && !bConvsersionStop && !bPending && !bNotstarded)
                    {
                        oTemDownLoadstate = VideoDownloader.enumDownloadState.Stopped;
                    }
                    else if (!bConversion && !bDownloading && !bPaused && !bComplete && !bError && !bStop && bConvsersionError && !bConvsersionStop && !bPending && !bNotstarded)
                    {
                        oTemDownLoadstate = VideoDownloader.enumDownloadState.ConversionError;
                    }
                    else if (!bConversion && !bDownloading && !bPaused && !bComplete && !bError && !bStop && !bConvsersionError && bConvsersionStop && !bPending && !bNotstarded)
                    {
                        oTemDownLoadstate = VideoDownloader.enumDownloadState.ConversionStopped;
                    }
                    else if (!bConversion && !bDownloading && !bPaused && !bComplete && !bError && !bStop && !bConvsersionError && !bConvsersionStop && bPending && !bNotstarded)
                    {
                        oTemDownLoadstate = VideoDownloader.enumDownloadState.Pending;
                    }
                    else if (!bConversion && !bDownloading && !bPaused && !bComplete && !bError && !bStop && !bConvsersionError && !bConvsersionStop && !bPending && bNotstarded)
                    {
                        oTemDownLoadstate = VideoDownloader.enumDownloadState.NotStarted;
                    }
                    else if (bPaused)
                    {
                        oTemDownLoadstate = VideoDownloader.enumDownloadState.Paused;
                    }
                    else if (bStop || bPending || bError || bConvsersionError || bConvsersionStop)
                    {
                        oTemDownLoadstate = VideoDownloader.enumDownloadState.Stopped;
                    }
                    else if (bNotstarded || bComplete)
                    {
                        oTemDownLoadstate = VideoDownloader.enumDownloadState.Completed;
                    }
                    // SetButtonState is called once with the reduced state; when no checked row
                    // was counted, neither call happens.
                    SetButtonState(oTemDownLoadstate);
                }

            }
            catch (Exception ex)
            {

                oErrorLog.Write("EnableActionButtons", ex.Message);
            }
        }
        /// <summary>
        /// gvDownloadList currend cell changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvDownloadList_CurrentCellChanged(object sender, EventArgs e)
        {
            try
            {
                // Clearing the selection on every current-cell change keeps the built-in highlight
                // from showing, so the check-box colors set elsewhere stay visible.
                gvDownloadList.ClearSelection();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("gvDownloadList_CurrentCellChanged", ex.Message);
            }
        }
        /// <summary>
        /// gvDownloadList row enter event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvDownloadList_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1)
                {
                    bool bChekFlag = false;
                    if (gvDownloadList.Rows[e.RowIndex].Cells[0].EditedFormattedValue != null)
                    {
                        bChekFlag = Convert.ToBoolean(gvDownloadList.Rows[e.RowIndex].Cells[0].EditedFormattedValue);
                    }
                    // Only unchecked rows take the focus colors on entry; checked rows keep the
                    // selected colors from EnableActionButtons.
                    if (!bChekFlag)
                    {
                        gvDownloadList.Rows[e.RowIndex].DefaultCellStyle.BackColor = oGridBackColorFocus;
                        gvDownloadList.Rows[e.RowIndex].DefaultCellStyle.SelectionBackColor = oGridBackColorFocus; ;
                        gvDownloadList.Rows[e.RowIndex].DefaultCellStyle.ForeColor = oGridForeColorFocus;
                        gvDownloadList.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor = oGridForeColorFocus;
                        foreach (DataGridViewCell oCell in gvDownloadList.Rows[e.RowIndex].Cells)
                        {
                            oCell.Style.BackColor = oGridBackColorFocus;
                            oCell.Style.SelectionBackColor = oGridBackColorFocus;
                            // Applies the same column 8 fore color rule as EnableActionButtons.
                            if (oCell.OwningColumn.Index != 8 || !(oCell.Style.ForeColor != oGridForeColorSelected) || !(oCell.Style.ForeColor != oGridForeColorFocus) || !(oCell.Style.ForeColor != oGridForeColorNormal))
                            {
                                oCell.Style.ForeColor = oGridForeColorFocus;
                                oCell.Style.SelectionForeColor = oGridForeColorFocus;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("gvDownloadList_RowEnter", ex.Message);
            }
        }
        /// <summary>
        /// gvdownload list row leave event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvDownloadList_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1)
                {
                    bool bChekFlag = false;
                    if (gvDownloadList.Rows[e.RowIndex].Cells[0].EditedFormattedValue != null)
                    {
                        bChekFlag = Convert.ToBoolean(gvDownloadList.Rows[e.RowIndex].Cells[0].EditedFormattedValue);
                    }
                    // On leave, an unchecked row returns to the normal colors; a checked row keeps
                    // the selected colors.
                    if (!bChekFlag)
                    {
                        gvDownloadList.Rows[e.RowIndex].DefaultCellStyle.BackColor = oGridBackColorNormal;
                        gvDownloadList.Rows[e.RowIndex].DefaultCellStyle.ForeColor = oGridForeColorNormal;
                        gvDownloadList.Rows[e.RowIndex].DefaultCellStyle.SelectionBackColor = oGridBackColorNormal; ;
                        gvDownloadList.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor = oGridForeColorNormal;
                        foreach (DataGridViewCell oCell in gvDownloadList.Rows[e.RowIndex].Cells)
                        {
                            oCell.Style.BackColor = oGridBackColorNormal;
                            oCell.Style.SelectionBackColor = oGridBackColorNormal;
                            if (oCell.OwningColumn.Index != 8 || !(oCell.Style.ForeColor != oGridForeColorSelected) || !(oCell.Style.ForeColor != oGridForeColorFocus) || !(oCell.Style.ForeColor != oGridForeColorNormal))
                            {
                                oCell.Style.SelectionForeColor = oGridForeColorNormal;
                                oCell.Style.ForeColor = oGridForeColorNormal;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("gvDownloadList_RowEnter", ex.Message);
            }
        }
        /// <summary>
        /// gvDownloadList cell double click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvDownloadList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Column 0 is excluded because a click there already toggles the check box itself.
                if (e.RowIndex != -1 && e.ColumnIndex != 0)
                {
                    bool bChekFlag = false;
                    if (gvDownloadList.Rows[e.RowIndex].Cells[0].EditedFormattedValue != null)
                    {
                        bChekFlag = Convert.ToBoolean(gvDownloadList.Rows[e.RowIndex].Cells[0].EditedFormattedValue);
                    }
                    // Writes the inverted check state to Value, then EnableActionButtons recolors
                    // the rows and recomputes the buttons.
                    gvDownloadList.Rows[e.RowIndex].Cells[0].Value = !bChekFlag;
                    EnableActionButtons();
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("gvDownloadList_CellDoubleClick", ex.Message);
            }
        }
        /// <summary>
        /// gvDownloadList cell content double click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvDownloadList_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1)
                {
                    bool bChekFlag = false;
                    if (gvDownloadList.Rows[e.RowIndex].Cells[0].EditedFormattedValue != null)
                    {
                        bChekFlag = Convert.ToBoolean(gvDownloadList.Rows[e.RowIndex].Cells[0].EditedFormattedValue);
                    }
                    // Reapplies colors to the double-clicked cell and its row: the selected colors
                    // if the row is checked, otherwise the focus colors.
                    Color oTemStyleCellbackColor = oGridBackColorFocus;
                    Color oTemStyleCellorecolor = oGridForeColorFocus;
                    if (bChekFlag)
                    {
                        oTemStyleCellbackColor = oGridBackColorSelected;
                        oTemStyleCellorecolor = oGridForeColorSelected;
                    }
                    gvDownloadList.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = oTemStyleCellbackColor;
                    gvDownloadList.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.SelectionBackColor = oTemStyleCellbackColor;
                    // Applies the same column 8 fore color rule to this single cell.
                    if (e.ColumnIndex != 8 || !(gvDownloadList.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor != oGridForeColorSelected) || !(gvDownloadList.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor != oGridForeColorFocus) || !(gvDownloadList.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor != oGridForeColorNormal))
                    {
                        gvDownloadList.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor = oTemStyleCellorecolor;
                        gvDownloadList.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.SelectionForeColor = oTemStyleCellorecolor;
                    }
                    gvDownloadList.Rows[e.RowIndex].DefaultCellStyle.BackColor = oTemStyleCellbackColor;
                    gvDownloadList.Rows[e.RowIndex].DefaultCellStyle.ForeColor = oTemStyleCellorecolor;
                    gvDownloadList.Rows[e.RowIndex].DefaultCellStyle.SelectionBackColor = oTemStyleCellbackColor;
                    gvDownloadList.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor = oTemStyleCellorecolor;
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("gvDownloadList_CellContentDoubleClick", ex.Message);
            }
        }
        /// <summary>
        /// pendign download no.of tick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmrPendingDownload_Tick(object sender, EventArgs e)
        {
            try
            {
                // nTickCount goes up by one on each tick. When it reaches exactly 5, the timer
                // stops and the pending-download popup is shown with the three stored downloaders,
                // so the popup appears on the fifth tick; the counter is not reset here.
                nTickCount = nTickCount + 1;
                if (nTickCount == 5)
                {
                    tmrPendingDownload.Enabled = false;
                    frmPendingDownload sPending = new frmPendingDownload();
                    sPending.oVideoDownloaderFirst = oVideoDownloaderPendingFirst;
                    sPending.oVideoDownloaderSecond = oVideoDownloaderPendingSecond;
                    sPending.oVideoDownloaderThird = oVideoDownloaderPendingThird;
                    sPending.ShowAnimated();
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("gvDownloadList_CellContentDoubleClick", ex.Message);
            }
        }
        /// <summary>
        /// udated form after successful checking of new version
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmrUpdated_Tick(object sender, EventArgs e)
        {
            try
            {
                // One-shot: the timer is disabled before the update notice is shown, and any
                // exception is dropped without logging.
                tmrUpdated.Enabled = false;
                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Normal;
                }
                // Same modal background sequence as ShowFreeKeyDialog, with the update notice
                // form.
                frmModalBackground ofrmModalBackground = new frmModalBackground();
                ofrmModalBackground.Show(this);
                ofrmModalBackground.BringToFront();
                frmUpdated ofrmUpdated = new frmUpdated();
                ofrmUpdated.ShowDialog(this);
                ofrmModalBackground.Hide();
                ofrmModalBackground.Dispose();
                Activate();
                this.BringToFront();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// no of tick for gp offer alert
        /// </summary>
        private void tmrGpOffer_Tick(object sender, EventArgs e)
        {
            try
            {
                // One-shot like tmrUpdated_Tick: disabled first, same modal background sequence
                // with the giveaway form, and errors dropped silently.
                tmrGpOffer.Enabled = false;
                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Normal;
                }
                frmModalBackground ofrmModalBackground = new frmModalBackground();
                ofrmModalBackground.Show(this);
                ofrmModalBackground.BringToFront();
                frmGiveawayPurchase ofrmGiveawayPurchase = new frmGiveawayPurchase();
                ofrmGiveawayPurchase.ShowDialog(this);
                ofrmModalBackground.Hide();
                ofrmModalBackground.Dispose();
                Activate();
                this.BringToFront();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// custom title bar minimize click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMinimize_Click(object sender, EventArgs e)
        {
            try
            {
                // The custom title bar minimizes by setting WindowState directly.
                WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("btnMinimize_Click", ex.Message);
            }
        }
        /// <summary>
        /// custom title bar close button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // With close-to-tray off, bCloseFromContextMenu is set before Close() so the
                // form's closing handling, which Close() runs synchronously, sees it; with
                // close-to-tray on, the flag is left unchanged.
                if (!Program.bCloseToSystemTray)
                {
                    bCloseFromContextMenu = true;
                }
                Close();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("btnClose_Click", ex.Message);
            }
        }
    }
}
