/*
 * Handles the download list's lifecycle in the main form: events raised by VideoDownloader objects
 * when a download completes or is cancelled, the Stop, Resume/Pause, Remove and Open Folder
 * buttons, custom painting of the grid's progress and title cells, and restoring saved quality and
 * subtitle choices into the option controls. Every grid action finds its targets by reading the
 * checkbox in column 0 of each row, then looks up the row's "Id" cell in oDownloadDict to get the
 * VideoDownloader. It may also use the cVideoConvertor in oDictConvertorList and the thumbnail in
 * oDictPathWiseImage. SetButtonState fills nResumeButtonState and the bStopDisabled,
 * bPauseResumeDisabled and bRemoveDisabled flags, and the button handlers read them to choose or
 * block actions. The completion and removal paths call CheckForPendingDownloadAndStart so that a
 * freed slot can be handed to a Pending download.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Management;
using System.Runtime.Serialization.Json;
using System.Web;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using YouTubeDownloader.Properties;
using System.ServiceProcess;

#endregion

namespace YouTubeDownloader
{
	public partial class frmMain : Form
    {

        #region Download Events

        #region VideoDownloader_Complete Event
        /// <summary>
        /// Runs when a VideoDownloader finishes. It either hands the file to a registered converter
        /// or marks the row as done and turns its Status cell into a "play" link. Then it refreshes
        /// the buttons and tries to start the next Pending download.
        /// </summary>
        private void oVideoDownloader_Complete(object sender, EventArgs e)
        {
            try
            {
                // Downloaders can raise this event from a worker thread, and grid cells may only
                // be touched on the UI thread. So the call is re-posted through Invoke with the
                // same sender and args, and this pass returns at once.
                if (InvokeRequired)
                {
                    this.Invoke(new EventHandler(oVideoDownloader_Complete), new object[] { sender, e });
                    return;
                }


                VideoDownloader oVideoDownloader = (VideoDownloader)sender;

                // VideoUrl is read here but not used later in this handler.
                string VideoUrl = oVideoDownloader.Videourl;
                string VideoID = oVideoDownloader.Id;

                bool bDownloadConversion = false;

                // A converter keyed by the same Id means the user asked for conversion. The
                // finished file path is passed to it before StartVideoConversion, and the state
                // becomes ConvertVideo rather than Completed.
                if (oDictConvertorList.ContainsKey(VideoID))
                {
                    cVideoConvertor oVideoConverstion = oDictConvertorList[VideoID];
                    oVideoConverstion.SelectedFileFullPath = oVideoDownloader.FileName;
                    oVideoConverstion.StartVideoConversion();
                    bDownloadConversion = true;

                    oVideoDownloader.DownloadState = VideoDownloader.enumDownloadState.ConvertVideo;                    
                }

                // Scans rows for the matching Id and stops at the first match. A row whose Id cell
                // is null throws on ToString, and the outer catch only logs it.
                foreach (DataGridViewRow Dr in gvDownloadList.Rows)
                {
                    if (Dr.Cells["Id"].Value.ToString() == VideoID)
                    {
                        if (bDownloadConversion)
                            Dr.Cells["Status"].Value = oVideoDownloader.Status = Resources.Main_ConvertingVideo;
                        else
                        {
                            // Only the non-conversion path forces Progress to 100. A converting
                            // row keeps its last value until the converter reports.
                            Dr.Cells["Progress"].Value = 100;
                            Dr.Cells["Status"].Value = oVideoDownloader.Status = Resources.Main_StatusDownloadCompleted;

                            Image img;

                            // Uses the cached thumbnail for this Id when there is one, and
                            // otherwise the bundled default image; it is only used by the
                            // completion popup below.
                            if (oDictPathWiseImage.ContainsKey(VideoID))
                                img = oDictPathWiseImage[VideoID];
                            else
                                img = ((Image)Resources.video_thumb);


                            // The status is set to the completed text and then to the play text on
                            // the same cell. The cell object itself is then replaced by a link
                            // cell, so only the link's value is finally shown.
                            Dr.Cells["Status"].Value = Resources.Main_PlayVideo;

                            // A DataGridViewLinkCell replaces the plain Status cell so the text
                            // can be clicked to play the file. All three link colours are set to
                            // the same green and visited state is not tracked, so the link never
                            // changes colour after a click.
                            DataGridViewLinkCell cell = new DataGridViewLinkCell();
                            cell.TrackVisitedState = false;
                            cell.Value = Resources.Main_PlayVideo;
                            cell.ActiveLinkColor =
                            cell.LinkColor = cell.VisitedLinkColor = Color.FromArgb(0, 123, 24);
                            Dr.Cells["Status"] = cell;

                            // The completion popup appears only when the Program-level setting
                            // allows it. It gets the title, thumbnail, URL and file path so it can
                            // show and open the result.
                            if (Program.ShowDownloadComplete)
                            {
                                frmDownloadComplete fDownloadComplete = new frmDownloadComplete();
                                fDownloadComplete.VideoTitle = oVideoDownloader.VideoTitle;
                                fDownloadComplete.VideoImage = img;
                                fDownloadComplete.VideoUrl = oVideoDownloader.Videourl;
                                fDownloadComplete.FileName = oVideoDownloader.FileName;

                                fDownloadComplete.ShowAnimated();
                            }
                        }

                        // Runs for both the converting and the completed branches, after the cell
                        // may have been replaced, so the colour applies to the new link cell.
                        SetStatusCellColor(Dr.Cells["Status"], oVideoDownloader);
                        break;
                    }
                }

                EnableActionButtons();

                // A finished download frees a slot, so this may start the next Pending item.
                // tmrFreeMemory is then switched on if it was off.
                CheckForPendingDownloadAndStart();
                if (tmrFreeMemory.Enabled == false)
                    tmrFreeMemory.Enabled = true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("oVideoDownloader_Complete", ex.Message);
            }
        }

        /// <summary>
        /// Starts at most one Pending download, and only for registered users. It first counts how
        /// many downloads occupy a slot. Any state other than Completed, Pending, Scheduled and
        /// ErrorOccured counts, and so does ErrorOccured with RetryCountForError of 3 or less.
        /// </summary>
        private void CheckForPendingDownloadAndStart()
        {
            try
            {
                int nDownloadingVideos = 0;

                foreach (var oVideo in oDownloadDict.Values)
                {
                    if (oVideo.DownloadState != VideoDownloader.enumDownloadState.Completed &&
                        oVideo.DownloadState != VideoDownloader.enumDownloadState.Pending &&
                        oVideo.DownloadState != VideoDownloader.enumDownloadState.Scheduled &&
                        oVideo.DownloadState != VideoDownloader.enumDownloadState.ErrorOccured)
                    {
                        nDownloadingVideos += 1;
                    }
                    else if (oVideo.DownloadState == VideoDownloader.enumDownloadState.ErrorOccured && oVideo.RetryCountForError <= 3)
                    {
                        nDownloadingVideos += 1;
                    }
                }

                // Unregistered users never get a Pending download started here; that happens only
                // through explicit Resume clicks.
                if (Program.bRegistered)
                {
                    // Because && binds tighter than ||, this reads as (max == 0 && n <
                    // nSafelimitForDownload) || n < max. A max of 0 means no user limit, and then
                    // the safe limit applies; n < 0 is never true. Example: max 3 with 2 active
                    // starts one more, while max 3 with 3 active starts none.
                    if (Program.nMaxActiveDownload == 0 && nDownloadingVideos < nSafelimitForDownload ||
                        nDownloadingVideos < Program.nMaxActiveDownload)
                    {
                        foreach (var oVideo in oDownloadDict.Values)
                        {
                            // Takes the first Pending entry in the dictionary's enumeration order.
                            // It sets the state to Downloading before DownloadVideo so a second
                            // call cannot pick the same entry.
                            if (oVideo.DownloadState == VideoDownloader.enumDownloadState.Pending)
                            {
                                oVideo.DownloadState = VideoDownloader.enumDownloadState.Downloading;
                                oVideo.DownloadVideo();
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("CheckForPendingDownloadAndStart", ex.Message);
            }
        }
        #endregion

        #region VideoDownloader_Cancelled Event
        /// <summary>
        /// Runs when a downloader stops without finishing. The row shows "paused" if the downloader
        /// is in the Paused state and "aborted" for any other state.
        /// </summary>
        private void oVideoDownloader_Cancelled(object sender, EventArgs e)
        {
            try
            {
                // Same UI-thread marshalling as the completion handler: the call re-enters through
                // Invoke and this pass returns.
                if (InvokeRequired)
                {
                    this.Invoke(new EventHandler(oVideoDownloader_Cancelled), new object[] { sender, e });
                    return;
                }

                VideoDownloader oVideoDownloader = (VideoDownloader)sender;

                string VideoUrl = oVideoDownloader.Videourl;
                string VideoID = oVideoDownloader.Id;
                foreach (DataGridViewRow Dr in gvDownloadList.Rows)
                {
                    if (Dr.Cells["Id"].Value.ToString() == VideoID)
                    {
                        if (oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.Paused)
                        {
                            Dr.Cells["Status"].Value = oVideoDownloader.Status = Resources.Main_StatusDownloadPaused;
                        }
                        else
                            Dr.Cells["Status"].Value = oVideoDownloader.Status = Resources.Main_StatusDownloadAborted;
                        SetStatusCellColor(Dr.Cells["Status"], oVideoDownloader);
                        break;
                    }
                }

                EnableActionButtons();
                // A cancellation frees memory just like a completion, so the memory timer is
                // turned back on if needed.
                if (tmrFreeMemory.Enabled == false)
                    tmrFreeMemory.Enabled = true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("oVideoDownloader_Cancelled", ex.Message);
            }
        }
        #endregion

	    #endregion

        #region Main Button Events

        #region Stop Button Click
        /// <summary>
        /// Stops every checked row. A converting row has its conversion cancelled. A row that is
        /// downloading, paused, pending or not started is cancelled, set to Stopped and its
        /// progress reset to 0. Rows in any other state are left as they are.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty grid gets a message and no further work.
                if (gvDownloadList.Rows.Count == 0)
                {
                    MessageBox.Show(Resources.Main_DownloadListEmpty, Program.sApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                bool bSelected = false;

                for (int i = 0; i < gvDownloadList.RowCount; i++)
                {
                    bool bVal = false;

                    // EditedFormattedValue is read instead of Value so that a checkbox the user
                    // just ticked, but has not committed yet, still counts as selected.
                    if (gvDownloadList.Rows[i].Cells[0].EditedFormattedValue != null)
                        bVal = Convert.ToBoolean(gvDownloadList.Rows[i].Cells[0].EditedFormattedValue);

                    if (bVal)
                    {
                        // bStopDisabled is set by SetButtonState and does not change inside this
                        // loop. So when it is true the handler returns at the first checked row,
                        // before any row has been changed.
                        if (bStopDisabled)
                        {
                            MessageBox.Show(Resources.Main_SelectedNoStop, Program.sApplicationName,
                                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }

                        bSelected = true;

                        string VideoID = gvDownloadList.Rows[i].Cells["Id"].Value.ToString();
                        // sVideoUrl is read but not used later in this loop.
                        string sVideoUrl = gvDownloadList.Rows[i].Cells["VideoUrl"].Value.ToString();

                        if (oDownloadDict.ContainsKey(VideoID))
                        {
                            VideoDownloader oVideoDownloader = (VideoDownloader)oDownloadDict[VideoID];
                            // A video in ConvertVideo is already downloaded. Only its converter is
                            // stopped, and the downloader's own state is not changed here.
                            if (oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.ConvertVideo)
                            {
                                if (oDictConvertorList.ContainsKey(oVideoDownloader.Id))
                                {
                                    cVideoConvertor oVideoConversion = oDictConvertorList[oVideoDownloader.Id];
                                    oVideoConversion.Cancel = true;
                                    oVideoConversion.ProgressState = eProgressState.eStopped;
                                    oVideoConversion.Status = Resources.Conversion_Abort;
                                    gvDownloadList.Rows[i].Cells["Progress"].Value = 0;
                                    gvDownloadList.Rows[i].Cells["Status"].Value = Resources.Conversion_Abort;

                                    gvDownloadList.Refresh();
                                    oVideoDownloader.SaveDetail();
                                }
                            }
                            else if (oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.Downloading ||
                                oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.Paused ||
                                oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.Pending ||
                                oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.NotStarted)
                            {
                                // Cancel signals the downloader to stop. IsScheduledDownload is
                                // cleared so a schedule does not restart a download the user
                                // stopped.
                                oVideoDownloader.Cancel = true;

                                oVideoDownloader.IsScheduledDownload = false;

                                oVideoDownloader.DownloadState = VideoDownloader.enumDownloadState.Stopped;
                                oVideoDownloader.Status = Resources.Main_StatusDownloadAborted;
                                gvDownloadList.Rows[i].Cells["Status"].Value = oVideoDownloader.Status;
                                gvDownloadList.Rows[i].Cells["Progress"].Value = 0;

                                gvDownloadList.Refresh();
                                oVideoDownloader.Progress = 0;
                                // SaveDetail runs after Progress is reset so the stored record
                                // keeps the Stopped state with 0 progress.
                                oVideoDownloader.SaveDetail();
                            }
                        }
                    }
                }

                // Ticked rows are required. With no selection the user gets a message and the
                // button state is not refreshed.
                if (bSelected == false)
                {
                    MessageBox.Show(Resources.Main_SelectVideo, Program.sApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                EnableActionButtons();


                // Three forced collections follow a stop, the same pattern btnRemove_Click uses.
                GC.Collect();
                GC.Collect();
                GC.Collect();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("btnStop_Click", ex.Message);
            }
        }
        #endregion

        #region Resume Button Click
        /// <summary>
        /// A two-way button. nResumeButtonState is 2 when SetButtonState saw a Downloading or
        /// ConvertVideo selection, and then downloading rows are paused. Otherwise checked rows are
        /// started or resumed, subject to the unregistered cap of 5 and the registered
        /// nMaxActiveDownload limit. Conversion-error and conversion-stopped rows restart their
        /// conversion in either mode.
        /// </summary>
        private void btnResume_Click(object sender, EventArgs e)
        {
            try
            {
                if (gvDownloadList.Rows.Count == 0)
                {
                    MessageBox.Show(Resources.Main_DownloadListEmpty, Program.sApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Only the Downloading state counts here. This is narrower than the slot count in
                // CheckForPendingDownloadAndStart, which also counts Paused, Stopped and other
                // active states.
                int nDownloadingVideos = 0;

                foreach (var oVideo in oDownloadDict.Values)
                {
                    if (oVideo.DownloadState == VideoDownloader.enumDownloadState.Downloading)
                        nDownloadingVideos += 1;
                }


                // In start mode, an unregistered user with 5 or more active downloads gets the
                // register prompt before any row is touched.
                if (nResumeButtonState != 2 && nDownloadingVideos >= 5 &&
                    Program.bRegistered == false)
                {
                    ShowRegisterNagOther(1);
                    return;
                }

                bool blimitReached = false;
                bool bSelected = false;
                for (int i = 0; i < gvDownloadList.RowCount; i++)
                {
                    bool bVal = false;

                    if (gvDownloadList.Rows[i].Cells[0].EditedFormattedValue != null)
                        bVal = Convert.ToBoolean(gvDownloadList.Rows[i].Cells[0].EditedFormattedValue);

                    if (bVal)
                    {
                        // Like bStopDisabled, the flag does not change in the loop, so a blocked
                        // action returns before any row is changed.
                        if (bPauseResumeDisabled)
                        {
                            MessageBox.Show(Resources.Main_SelectedNoPauseResume, Program.sApplicationName,
                                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }

                        bSelected = true;

                        string VideoID = gvDownloadList.Rows[i].Cells["Id"].Value.ToString();

                        if (oDownloadDict.ContainsKey(VideoID))
                        {
                            VideoDownloader oVideoDownloader = (VideoDownloader)oDownloadDict[VideoID];
                            // A failed or stopped conversion restarts from the downloaded file. If
                            // the converter lost its source path, the downloader's FileName fills
                            // it in before StartVideoConversion.
                            if (oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.ConversionError ||
                                oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.ConversionStopped)
                            {
                                if (oDictConvertorList.ContainsKey(oVideoDownloader.Id))
                                {
                                    cVideoConvertor oVideoConversion = oDictConvertorList[oVideoDownloader.Id];
                                    if (string.IsNullOrEmpty(oVideoConversion.SelectedFileFullPath))
                                        oVideoConversion.SelectedFileFullPath = oVideoDownloader.FileName;

                                    oVideoDownloader.DownloadState = VideoDownloader.enumDownloadState.ConvertVideo;
                                    oVideoConversion.Cancel = false;
                                    oVideoConversion.ProgressState = eProgressState.eProgress;
                                    oVideoConversion.Status = Resources.Conversion_started;
                                    gvDownloadList.Rows[i].Cells["Progress"].Value = 0;
                                    gvDownloadList.Refresh();
                                    oVideoDownloader.SaveDetail();
                                    oVideoConversion.StartVideoConversion();
                                }
                            }
                            else if (nResumeButtonState == 2
                                && oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.Downloading)
                            {
                                oVideoDownloader.DownloadState = VideoDownloader.enumDownloadState.Paused;
                                oVideoDownloader.Pause = true;
                                Application.DoEvents();
                            }
                            else if (nResumeButtonState == 2 || oVideoDownloader.DownloadState != VideoDownloader.enumDownloadState.Downloading)
                            {
                                if (nResumeButtonState != 2)
                                {
                                    if (oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.Completed)
                                    {
                                        // Restarting a completed video needs confirmation.
                                        // Answering No returns from the whole handler, so later
                                        // checked rows and EnableActionButtons are skipped.
                                        DialogResult dResult = MessageBox.Show(Resources.Main_FileAlreadyDownloaded,
                                                                               Program.sApplicationName,
                                                                               MessageBoxButtons.YesNo,
                                                                               MessageBoxIcon.Asterisk);
                                        if (dResult == DialogResult.No)
                                            return;
                                    }

                                    VerifyRegistrationBeforeProceeding();

                                    bool blimitExceed = false;

                                    // nDownloadingVideos rises with each row started in this
                                    // click. An unregistered user's fifth active download stops
                                    // the loop, and the register prompt is shown after it.
                                    if (nDownloadingVideos >= 5 && Program.bRegistered == false)
                                    {
                                        blimitReached = true;
                                        break;
                                    }
                                    // A registered user at or over the limit has the row queued
                                    // instead of started. When max is 0, n >= max is always true,
                                    // so only the safe limit decides. Example: max 2 and 2
                                    // downloading means exceeded, so the row becomes Pending.
                                    if (Program.bRegistered && nDownloadingVideos >= Program.nMaxActiveDownload)
                                    {
                                        if (Program.nMaxActiveDownload == 0 && nDownloadingVideos >= nSafelimitForDownload ||
                                            Program.nMaxActiveDownload != 0)
                                            blimitExceed = true;

                                    }

                                    if (blimitExceed == false)
                                    {
                                        // Paused, errored and pending downloads continue with
                                        // Resume set. Any other state, such as Stopped or
                                        // Completed, starts fresh with both Resume and Pause
                                        // cleared.
                                        if (oVideoDownloader.DownloadState ==
                                            VideoDownloader.enumDownloadState.Paused
                                            || oVideoDownloader.DownloadState ==
                                            VideoDownloader.enumDownloadState.ErrorOccured
                                            || oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.Pending)
                                            oVideoDownloader.Resume = true;
                                        else
                                        {
                                            oVideoDownloader.Resume = false;
                                            oVideoDownloader.Pause = false;
                                        }

                                        // Clearing the retry counters gives a manual restart a
                                        // full set of retries. Clearing IsScheduledDownload stops
                                        // the schedule from starting it again.
                                        oVideoDownloader.RetryCountForError = 0;
                                        oVideoDownloader.nMpdDashFailedCount = 0;
                                        oVideoDownloader.IsScheduledDownload = false;

                                        oVideoDownloader.DownloadState =
                                            VideoDownloader.enumDownloadState.Downloading;
                                        oVideoDownloader.Status = Resources.Main_StatusDownloadNotStarted;
                                        // Counting the new download right away makes the limit
                                        // checks for later checked rows in the same click see it.
                                        nDownloadingVideos += 1;

                                        Application.DoEvents();

                                        // A non-empty Videourl means a video page download through
                                        // DownloadVideo. An empty one means a plain file download
                                        // through StartFileDownload.
                                        if (!string.IsNullOrEmpty(oVideoDownloader.Videourl))
                                            oVideoDownloader.DownloadVideo();
                                        else
                                            oVideoDownloader.StartFileDownload();
                                    }
                                    else
                                    {
                                        // Rows over the limit are marked Pending.
                                        // CheckForPendingDownloadAndStart picks them up later when
                                        // a slot frees.
                                        oVideoDownloader.DownloadState =
                                        VideoDownloader.enumDownloadState.Pending;
                                        oVideoDownloader.Status = Resources.Main_Pending;
                                        gvDownloadList.Rows[i].Cells["Status"].Value = Resources.Main_Pending;
                                        Application.DoEvents();
                                    }
                                }
                            }
                        }
                    }
                }



                if (blimitReached)
                {
                    ShowRegisterNagOther(1);
                    return;
                }

                if (bSelected == false)
                {
                    MessageBox.Show(Resources.Main_SelectVideo, Program.sApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                EnableActionButtons();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("btnResume_Click", ex.Message);
            }
        }
        #endregion

        #region Grid Cell Paint

        /// <summary>
        /// Owner-draws two columns and sets e.Handled so the grid skips its default painting.
        /// Column 7 draws a progress bar with a percent label, or a live icon for live streams.
        /// Column 3 draws a 32x32 thumbnail followed by the trimmed title text. The header row
        /// (RowIndex -1) and all other columns keep default painting.
        /// </summary>
        private void gvDownloadList_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1)
                {
                    if (e.ColumnIndex == 7) // Progress Col
                    {
                        bool bLive = false;

                        if (gvDownloadList.Rows[e.RowIndex].Cells["Id"].Value != null)
                        {
                            string sId = Convert.ToString(gvDownloadList.Rows[e.RowIndex].Cells["Id"].Value);
                            if (oDownloadDict.ContainsKey(sId))
                            {
                                bLive = oDownloadDict[sId].IsLiveStream;
                            }
                        }

                        // Live streams have no known length, so they get an icon instead of a bar.
                        // Rows whose Id is not in oDownloadDict are treated as not live.
                        if (bLive == false)
                        {
                            int nProg = 0;

                            if (e.Value != null)
                                nProg = Convert.ToInt32(e.Value.ToString());

                            // Paints background, border, focus and selection first but leaves out
                            // the content part. The bar and the text are then drawn over a clean
                            // cell.
                            e.Paint(e.CellBounds,
                                    DataGridViewPaintParts.Background | DataGridViewPaintParts.Border |
                                    DataGridViewPaintParts.Focus | DataGridViewPaintParts.SelectionBackground);

                            // The bar is a fixed 88x16 rectangle, 10 px from the cell's left edge
                            // and centred vertically.
                            Rectangle oRect = new Rectangle(e.CellBounds.X + 10,
                                                            e.CellBounds.Y + (e.CellBounds.Height - 16) / 2,
                                                            88, 16);
                            ProgressBarRenderer.DrawHorizontalBar(e.Graphics, oRect);

                            Color oForeColor = e.CellStyle.ForeColor;
                            if ((e.State & DataGridViewElementStates.Selected)
                                == DataGridViewElementStates.Selected)
                                oForeColor = e.CellStyle.SelectionForeColor;

                            // Fills the space inside the 1 px border, 86 px wide, in proportion to
                            // progress. Example: 50% gives 50 * 0.86 = 43 px. Values above 100
                            // would draw past the bar.
                            int xWidth = Convert.ToInt32((nProg * (((double)oRect.Width - 2) / 100)));

                            ProgressBarRenderer.DrawHorizontalChunks(e.Graphics,
                                                                     new Rectangle(oRect.X + 1, oRect.Y + 1, xWidth,
                                                                                   oRect.Height - 2));

                            // The percent text starts at X + 100, just right of the 88 px bar that
                            // begins at X + 10, and shares the bar's vertical offset.
                            e.Graphics.DrawString(String.Format("{0}%", nProg), e.CellStyle.Font,
                                                  new SolidBrush(oForeColor),
                                                  new Point(e.CellBounds.X + 100,
                                                            e.CellBounds.Y + (e.CellBounds.Height - 16) / 2));
                        }
                        else
                        {
                            Color oForeColor = e.CellStyle.ForeColor;
                            if ((e.State & DataGridViewElementStates.Selected)
                                == DataGridViewElementStates.Selected)
                                oForeColor = e.CellStyle.SelectionForeColor;

                            e.Paint(e.CellBounds,
                                    DataGridViewPaintParts.Background | DataGridViewPaintParts.Border |
                                    DataGridViewPaintParts.Focus | DataGridViewPaintParts.SelectionBackground);

                            // The live icon is centred vertically using its own height instead of
                            // a fixed 16.
                            e.Graphics.DrawImage((Image)Resources.live_video, e.CellBounds.X + 10,
                                             e.CellBounds.Y +
                                             (e.CellBounds.Height - Resources.live_video.Height) / 2);
                        }

                        e.Handled = true;
                    }
                    else if (e.ColumnIndex == 3) // Video Title
                    {
                        e.Paint(e.CellBounds,
                            DataGridViewPaintParts.Background | DataGridViewPaintParts.Border |
                            DataGridViewPaintParts.Focus | DataGridViewPaintParts.SelectionBackground);

                        string sId = string.Empty;

                        if (gvDownloadList.Rows[e.RowIndex].Cells["Id"].Value != null)
                            sId = Convert.ToString(gvDownloadList.Rows[e.RowIndex].Cells["Id"].Value);

                        Image imgCell;

                        if (string.IsNullOrEmpty(sId) == false)
                        {
                            // The thumbnail cache is looked up with the lowercased Id, while the
                            // completion handler looks it up with the Id as-is. A row with no Id
                            // draws no image at all.
                            string sIdLower = sId.ToLower();
                            imgCell = (Image)Resources.video_thumb;
                            if (oDictPathWiseImage.ContainsKey(sIdLower))
                                imgCell = oDictPathWiseImage[sIdLower];

                            // The thumbnail takes 32x32 px at X + 10, so the caption below starts
                            // at X + 52 to leave a gap after it.
                            e.Graphics.DrawImage(imgCell, new Rectangle(e.CellBounds.X + 10, e.CellBounds.Y + (e.CellBounds.Height - 32) / 2, 32, 32));
                        }

                        string sCaption = string.Empty;

                        if (e.Value != null)
                            sCaption = Convert.ToString(e.Value);

                        // EllipsisCharacter trimming, inside the width-limited RectangleF, ends
                        // long titles with "..." instead of clipping them mid-character.
                        StringFormat format = new StringFormat();
                        format.Trimming = StringTrimming.EllipsisCharacter;

                        Color oForeColor = e.CellStyle.ForeColor;

                        if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                            oForeColor = e.CellStyle.SelectionForeColor;

                        e.Graphics.DrawString(sCaption, e.CellStyle.Font, new SolidBrush(oForeColor),
                                              new RectangleF(e.CellBounds.X + 52,
                                                             e.CellBounds.Y + (e.CellBounds.Height - 16) / 2, e.CellBounds.Width - 52, 16), format);

                        e.Handled = true;


                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("gvDownloadList_CellPainting", ex.Message);
            }
        }
        #endregion

        #endregion

        #region Options Menu Events
        #region Options MenuButton
        /// <summary>
        /// Opens the options context menu just below the link label, 2 px under its bottom edge,
        /// and only for a left click.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                    mnuOptionsContextMenu.Show(linkLabel1, new Point(0, linkLabel1.Height + 2));
            }
            catch (Exception ex)
            {
                oErrorLog.Write("linkLabel1_LinkClicked", ex.Message);
            }
        }
        #endregion
        #endregion

        #region SetButtonState
        /// <summary>
        /// Sets the Pause/Resume button's look and the per-selection permission flags from one
        /// download state. The flags are bPauseResumeDisabled, bRemoveDisabled and bStopDisabled.
        /// nResumeButtonState becomes 2 (pause mode) for Downloading and ConvertVideo, 1 for Paused
        /// and 0 for all others.
        /// </summary>
        private void SetButtonState(VideoDownloader.enumDownloadState oState)
        {
            // Marshals onto the UI thread through delSetButtonState. This check sits outside the
            // try, so an exception from Invoke is not caught here.
            if (InvokeRequired)
            {
                this.Invoke(new delSetButtonState(SetButtonState), new object[] { oState });
                return;
            }

            try
            {
                // Resets to start mode first. A state with no case keeps mode 0 and the Start
                // tooltip, but its three flags keep whatever values they had before.
                nResumeButtonState = 0;
                string sPauseResumeToolTip = Resources.Main_Start;
                switch (oState)
                {
                    case VideoDownloader.enumDownloadState.NotStarted:
                        sPauseResumeToolTip = Resources.Main_Start;
                        bPauseResumeDisabled = true;
                        bRemoveDisabled = false;
                        bStopDisabled = true;

                        break;
                    case VideoDownloader.enumDownloadState.Downloading:
                        sPauseResumeToolTip = Resources.Main_Pause;
                        nResumeButtonState = 2;
                        bPauseResumeDisabled = false;
                        bRemoveDisabled = true;
                        bStopDisabled = false;
                        break;
                    case VideoDownloader.enumDownloadState.Paused:
                        sPauseResumeToolTip = Resources.Main_Resume;
                        nResumeButtonState = 1;
                        bPauseResumeDisabled = false;
                        bRemoveDisabled = true;
                        bStopDisabled = false;
                        break;
                    case VideoDownloader.enumDownloadState.Stopped:
                        sPauseResumeToolTip = Resources.Main_Start;
                        nResumeButtonState = 0;
                        bPauseResumeDisabled = false;
                        bRemoveDisabled = false;
                        bStopDisabled = true;
                        break;
                    case VideoDownloader.enumDownloadState.Completed:
                        sPauseResumeToolTip = Resources.Main_Start;
                        nResumeButtonState = 0;
                        bPauseResumeDisabled = true;
                        bRemoveDisabled = false;
                        bStopDisabled = true;
                        break;
                    case VideoDownloader.enumDownloadState.ErrorOccured:
                        sPauseResumeToolTip = Resources.Main_Start;
                        nResumeButtonState = 0;
                        bPauseResumeDisabled = false;
                        bRemoveDisabled = false;
                        bStopDisabled = true;
                        break;
                    case VideoDownloader.enumDownloadState.Pending:
                    case VideoDownloader.enumDownloadState.Scheduled:
                        sPauseResumeToolTip = Resources.Main_Start;
                        nResumeButtonState = 0;
                        bPauseResumeDisabled = false;
                        bRemoveDisabled = false;
                        bStopDisabled = true;
                        break;
                    case VideoDownloader.enumDownloadState.ConversionError:

                        sPauseResumeToolTip = Resources.Main_Start;
                        nResumeButtonState = 0;
                        bPauseResumeDisabled = false;
                        bRemoveDisabled = false;
                        bStopDisabled = true;
                        break;
                    case VideoDownloader.enumDownloadState.ConversionStopped:

                        sPauseResumeToolTip = Resources.Main_Start;
                        nResumeButtonState = 0;
                        bPauseResumeDisabled = false;
                        bRemoveDisabled = false;
                        bStopDisabled = true;
                        break;
                    // Conversion shows the Pause look with mode 2 but disables Pause/Resume. Only
                    // Stop is allowed, which cancels the converter.
                    case VideoDownloader.enumDownloadState.ConvertVideo:
                        sPauseResumeToolTip = Resources.Main_Pause;
                        nResumeButtonState = 2;
                        bPauseResumeDisabled = true;
                        bRemoveDisabled = true;
                        bStopDisabled = false;
                        break;
                }

                // Chooses the icon set by comparing the chosen tooltip text. Start and Resume
                // share the play icons, and Pause gets the pause icons and menu text.
                if (sPauseResumeToolTip == Resources.Main_Start || sPauseResumeToolTip == Resources.Main_Resume)
                {
                    btnPauseResume.NormalImage = Resources.start_video_n;
                    btnPauseResume.HoverImage = Resources.start_video_h;
                    btnPauseResume.DownImage = Resources.start_video_d;
                    btnPauseResume.DisabledImage = Resources.start_video_dis;
                    mnuGridPlayPause.Text = Resources.Main_Start + " / " + Resources.Main_Resume;
                }
                else
                {
                    btnPauseResume.NormalImage = Resources.pause_video_n;
                    btnPauseResume.HoverImage = Resources.pause_video_h;
                    btnPauseResume.DownImage = Resources.pause_video_d;
                    btnPauseResume.DisabledImage = Resources.pause_video_dis;
                    mnuGridPlayPause.Text = Resources.Main_Pause;
                }

                toolTip1.SetToolTip(btnPauseResume, sPauseResumeToolTip);
                btnPauseResume.Refresh();

                // Open Folder is enabled for every handled state.
                btnOpenFolder.Enabled = true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("SetButtonState", ex.Message);
            }
        }
        #endregion

        #region btnRemove_Click

        /// <summary>
        /// Removes checked rows from the list and their downloaders from memory. It also drops them
        /// from the schedule groups and bumps the history counter. Schedule groups that end up
        /// empty are handed to CleanVideoSchedule, and a Pending download may be started in a freed
        /// slot.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                bool bFileRemoved = false;
                bool bSelected = false;
                // Collects schedule Ids whose last video was removed. They are cleaned after the
                // loop and not while iterating.
                List<string> oListVideoSchedule = new List<string>();
                // Rows are collected and removed after the loop because removing by index inside
                // it would shift later rows and skip some.
                List<DataGridViewRow> oListRemovedVideos = new List<DataGridViewRow>();

                if (gvDownloadList.Rows.Count == 0)
                {
                    MessageBox.Show(Resources.Main_DownloadListEmpty, Program.sApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                for (int i = 0; i < gvDownloadList.Rows.Count; i++)
                {
                    bool bVal = false;

                    if (gvDownloadList.Rows[i].Cells[0].EditedFormattedValue != null)
                        bVal = Convert.ToBoolean(gvDownloadList.Rows[i].Cells[0].EditedFormattedValue);

                    if (bVal)
                    {
                        // The flag does not change inside the loop, so a blocked remove returns
                        // before any row or downloader is changed.
                        if (bRemoveDisabled)
                        {
                            MessageBox.Show(Resources.Main_SelectedNoRemove, Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }

                        bSelected = true;
                        
                        oListRemovedVideos.Add(gvDownloadList.Rows[i]);
                        string VideoID = gvDownloadList.Rows[i].Cells["Id"].Value.ToString();

                        if (oDownloadDict.ContainsKey(VideoID))
                        {
                            VideoDownloader oVideoDownloader = (VideoDownloader)oDownloadDict[VideoID];

                            // The converter entry is dropped before the downloader's Remove so
                            // that a later completion for this Id will not start a conversion.
                            if (oDictConvertorList.ContainsKey(VideoID))
                                oDictConvertorList.Remove(VideoID);


                            oVideoDownloader.Remove();
                           
                            oDownloadDict.Remove(VideoID);

                            string sScheId = oVideoDownloader.ScheduleId;

                            // Only scheduled downloads with a non-empty ScheduleId, a type other
                            // than None and an existing group are detached from
                            // oScheduleWiseDownloads.
                            if (!string.IsNullOrEmpty(sScheId) && oVideoDownloader.ScheduleType != VideoDownloader.enumScheduleType.None &&
                            oScheduleWiseDownloads.ContainsKey(sScheId))
                            {
                                List<VideoDownloader> oListSheduledDownloads = oScheduleWiseDownloads[sScheId];

                                oListSheduledDownloads.Remove(oVideoDownloader);

                                // When this was the group's last video, the group key is removed
                                // and its Id is queued for CleanVideoSchedule.
                                if (oListSheduledDownloads.Count == 0)
                                {
                                    oScheduleWiseDownloads.Remove(sScheId);
                                    oListVideoSchedule.Add(sScheId);
                                }
                                else
                                    oScheduleWiseDownloads[sScheId] = oListSheduledDownloads;
                            }

                            oVideoDownloader = null;

                            bFileRemoved = true;

                            // The history count rises once for each removed downloader and the
                            // label is updated each time. Checked rows with no dictionary entry
                            // leave the grid without changing the count.
                            Program.nHistoryCount += 1;
                            lblVideoHistoryCount.Text = string.Format(Resources.Main_VideoHistory, Program.nHistoryCount);
                        }
                    }
                }

                if (bSelected == false)
                {
                    MessageBox.Show(Resources.Main_SelectVideo, Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                foreach (var item in oListRemovedVideos)
                {
                    gvDownloadList.Rows.Remove(item);
                }

                oListRemovedVideos.Clear();
                oListRemovedVideos = null;

                ShowHideFeedBackErrorButton();
                UpdateDownloadCount();
                CleanVideoSchedule(oListVideoSchedule);
                oListVideoSchedule.Clear();
                oListVideoSchedule = null;

                // Only removing a real downloader can free a download slot. Only then does the
                // method try to start a Pending one.
                if (bFileRemoved)
                    CheckForPendingDownloadAndStart();
                ShowHideEmptyVideoFrame();
                EnableActionButtons();

                GC.Collect();
                GC.Collect();
                GC.Collect();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("btnRemove_Click", ex.Message);
            }
        }
        #endregion

        #region btnOpenFolder_Click

        /// <summary>
        /// Opens Explorer for the checked rows. A row whose file exists is highlighted in its
        /// folder, and a row with no file on disk opens its Location folder. An empty grid, or one
        /// with no checked row, opens the default download location in Program.sLocation.
        /// </summary>
        private void btnOpenFolder_Click(object sender, EventArgs e)
        {
            try
            {
                bool bOpenFolderTriggered = false;

                if (gvDownloadList.Rows.Count == 0)
                {
                    Process.Start("explorer.exe", Program.sLocation);
                    return;
                }

                for (int i = 0; i < gvDownloadList.RowCount; i++)
                {
                    bool bVal = false;

                    if (gvDownloadList.Rows[i].Cells[0].EditedFormattedValue != null)
                        bVal = Convert.ToBoolean(gvDownloadList.Rows[i].Cells[0].EditedFormattedValue);

                    if (bVal)
                    {
                        bOpenFolderTriggered = true;
                        string VideoID = gvDownloadList.Rows[i].Cells["Id"].Value.ToString();

                        if (oDownloadDict.ContainsKey(VideoID))
                        {
                            VideoDownloader oVideoDownloader = (VideoDownloader)oDownloadDict[VideoID];

                            if (!File.Exists(oVideoDownloader.FileName))
                            {
                                // Process.Start on a folder path opens it through the shell. This
                                // lets a partial or missing download still show its target folder.
                                Process.Start(oVideoDownloader.Location);
                            }
                            else
                            {
                                // Show the file highlighted on the screen itself
                                OpenInExplorer.HighlightFile(oVideoDownloader.FileName);
                            }
                        }
                    }
                }

                // Checked rows whose Id is not in oDownloadDict still count as triggered, so such
                // a selection opens nothing.
                if (bOpenFolderTriggered == false)
                {
                    Process.Start("explorer.exe", Program.sLocation);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("btnOpenFolder_Click", ex.Message);
            }
        }
        #endregion

        #region SetDefaultVideoQuality

        /// <summary>
        /// Selects the quality option matching the saved Program.sQuality string. Best Available is
        /// checked first so that any value not listed below leaves it selected.
        /// </summary>
        private void SetDefaultVideoQuality()
        {
            try
            {
                optQBestAvailable.Checked = true;

                if (Program.sQuality == "8k")
                    optQ8K.Checked = true;
                else if (Program.sQuality == "4k")
                    optQ4K.Checked = true;
                else if (Program.sQuality == "Highres")
                    optQHighRes.Checked = true;
                else if (Program.sQuality == "HD 1080")
                    optQHd1080.Checked = true;
                else if (Program.sQuality == "HD 720")
                    optQHD720.Checked = true;
                else if (Program.sQuality == "Large")
                    optQLarge.Checked = true;
                else if (Program.sQuality == "Medium")
                    optQMedium.Checked = true;
                else if (Program.sQuality == "Small")
                    optQSmall.Checked = true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("SetDefaultVideoQuality", ex.Message);
            }
        }
        #endregion

        #region SetDefaultSubtitleLang
        /// <summary>
        /// Checks each subtitle list item whose key appears in the saved comma-separated language
        /// list and unchecks the rest. An empty saved value leaves the list untouched.
        /// </summary>
        private void SetDefaultSubtitleLang()
        {
            try
            {
                if (string.IsNullOrEmpty(Program.sSelectedSubLang) == false)
                {
                    sTempSelectedSubLang = Program.sSelectedSubLang;
                    // Lowercases the list and adds a trailing comma so each key, with its own
                    // comma added, can be matched. Example: "EN,de" becomes "en,de,"; key "de"
                    // tests "de," and is checked, while key "fr" tests "fr," and is unchecked.
                    string sSubLangItems = sTempSelectedSubLang.ToLower() + ",";
                    for (int iItem = 0; iItem < cmbSubtitle.Items.Count; iItem++)
                    {
                        // Items are expected to be KeyValuePair<string, string> with the language
                        // code as the key. Any other item type makes the cast throw, and the catch
                        // logs it.
                        KeyValuePair<string, string> kvp = (KeyValuePair<string, string>)cmbSubtitle.Items[iItem];
                        string sLang = kvp.Key + ",";
                        sLang = sLang.ToLower();
                        if (sSubLangItems.Contains(sLang))
                        {
                            cmbSubtitle.SetItemChecked(iItem, true);
                        }
                        else
                        {
                            cmbSubtitle.SetItemChecked(iItem, false);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("SetDefaultSubtitleLang", ex.Message);
            }
        }
        #endregion
    }
}
