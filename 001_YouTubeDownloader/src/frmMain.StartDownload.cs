using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using YouTubeDownloader.Properties;

namespace YouTubeDownloader
{
    public partial class frmMain : Form
    {
        #region Delegates and fields

        /// <summary>Marshals SetButtonState onto the UI thread.</summary>
        private delegate void delSetButtonState(VideoDownloader.enumDownloadState oState);

        /// <summary>Marshals ShowMessageBox (update offer) onto the UI thread.</summary>
        private delegate void delShowMessage(DataRow oRow);

        /// <summary>Active downloads an unregistered copy may run at once (the trial limit shown on the form).</summary>
        internal const int nTrialActiveDownloadLimit = 5;

        /// <summary>Registry key (under Program.sRegistryLocation) holding one subkey per video schedule.</summary>
        private const string sVideoScheduleKey = "VideoSchedule";

        /// <summary>Conversion format last chosen in the convert options; SetConvFormat keeps it.</summary>
        private eConversonFormat oSelectedConvFormat = eConversonFormat.eSame;

        #endregion

        #region Download button and StartDownload

        /// <summary>
        /// Starts a download for every URL typed (one a line) into the Add URL box, then shows the list.
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            try
            {
                // Both CRLF and bare LF line ends are split. Blank lines are dropped, but a line
                // of only spaces survives and later gets the enter-address message.
                string[] sUrls = txtVideoUrl.Text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                if (sUrls.Length == 0)
                {
                    // With no lines at all, the single-URL overload still runs so the user sees
                    // the enter-address message. It returns false.
                    StartDownload(string.Empty);
                    return;
                }
                bool bAdded = false;
                foreach (string sUrl in sUrls)
                {
                    // Each URL stays on the current page, and the tab switches once after the
                    // loop.
                    if (StartDownload(sUrl.Trim(), true))
                        bAdded = true;
                }
                // If any URL was added, the whole box is cleared, including lines that were
                // rejected.
                if (bAdded)
                {
                    txtVideoUrl.Text = string.Empty;
                    tabDownloadList.Checked = true;
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("btnDownload_Click", ex.Message);
            }
        }

        /// <summary>
        /// Adds a download for sUrl and shows the download list (frmSearchVideo's entry).
        /// </summary>
        public bool StartDownload(string sUrl)
        {
            bool bReturn = StartDownload(sUrl, false);
            try
            {
                if (bReturn)
                    tabDownloadList.Checked = true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartDownload", ex.Message);
            }
            return bReturn;
        }

        /// <summary>
        /// Checks sUrl, creates its VideoDownloader with the chosen location, quality, format, subtitles,
        /// schedule and proxy settings, adds its row and starts it within the active-download limit.
        /// bStayOnPage keeps the current tab (the search panel and the Add URL loop switch themselves).
        /// Returns true when the download was added.
        /// </summary>
        public bool StartDownload(string sUrl, bool bStayOnPage)
        {
            try
            {
                string sError = CheckVideoUrl(sUrl);
                if (!string.IsNullOrEmpty(sError))
                {
                    MessageBox.Show(sError, Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                // This only refreshes the display and may show the nag. It returns nothing, so the
                // download goes ahead either way.
                VerifyRegistrationBeforeProceeding();

                VideoDownloader oVideoDownloader = new VideoDownloader(sUrl.Trim(), GetSelectedQuality(), Program.sLocation,
                                                                       Program.bUseProxy, Program.sAddress, Program.nPort);
                // The pending subtitle choice is copied once, for the next download created, and
                // then cleared.
                if (bSelectedSubLangChanged)
                {
                    // The downloader reads the subtitle languages from Program when it starts.
                    Program.sSelectedSubLang = sTempSelectedSubLang;
                    bSelectedSubLangChanged = false;
                }
                oVideoDownloader.Status = Resources.Main_StatusDownloadNotStarted;

                // The order matters. AddVideoSchedule sets the Scheduled state and start-time
                // status before AddDownloaderToList copies Status into the new row. The conversion
                // is keyed by Id before any download event can fire.
                AddConversion(oVideoDownloader);
                bool bScheduled = AddVideoSchedule(oVideoDownloader);
                AddDownloaderToList(oVideoDownloader);

                // A scheduled download is not started now, and it is not counted against the
                // active limit.
                if (!bScheduled)
                {
                    if (CanStartDownload(CountActiveDownloads(), Program.bRegistered, Program.nMaxActiveDownload, nSafelimitForDownload))
                    {
                        oVideoDownloader.DownloadState = VideoDownloader.enumDownloadState.Downloading;
                        // The detail is saved as Downloading before the download starts. If the
                        // program ends mid-download, LoadCurrentList shows it as Paused.
                        oVideoDownloader.SaveDetail();
                        oVideoDownloader.DownloadVideo();
                    }
                    else
                    {
                        // With no free slot the download waits as Pending. The error and
                        // conversion-end handlers call CheckForPendingDownloadAndStart when a slot
                        // frees.
                        oVideoDownloader.DownloadState = VideoDownloader.enumDownloadState.Pending;
                        oVideoDownloader.Status = Resources.Main_Pending;
                        oVideoDownloader.SaveDetail();
                        UpdateRowStatus(oVideoDownloader);
                        if (!Program.bRegistered)
                            ShowRegisterNagOther(1);
                    }
                }
                if (!bStayOnPage)
                    tabDownloadList.Checked = true;
                EnableActionButtons();
                return true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartDownload", ex.Message);
            }
            return false;
        }

        /// <summary>
        /// The message to show for a URL that can't be downloaded (empty or malformed); empty when it is fine.
        /// </summary>
        internal static string CheckVideoUrl(string sUrl)
        {
            // A null, empty or whitespace-only URL gets the enter-address message.
            if (string.IsNullOrEmpty(sUrl) || sUrl.Trim().Length == 0)
                return "Please enter the address (URL) of the video to download.";
            Uri oUri;
            if (!Uri.TryCreate(sUrl.Trim(), UriKind.Absolute, out oUri) || (oUri.Scheme != Uri.UriSchemeHttp && oUri.Scheme != Uri.UriSchemeHttps))
                return string.Format("\"{0}\" is not a valid video address. Enter a URL beginning with http:// or https://.", sUrl.Trim());
            return string.Empty;
        }

        /// <summary>
        /// Whether one more download may start now: an unregistered copy runs at most the trial limit,
        /// a registered one its Max Active Downloads setting (0 = the safe limit).
        /// </summary>
        internal static bool CanStartDownload(int nActive, bool bRegistered, int nMaxActive, int nSafeLimit)
        {
            // An unregistered copy ignores nMaxActive. For example, 5 active returns false
            // whatever the setting. For a registered copy with nMaxActive 0 and nSafeLimit 4, 3
            // active returns true and 4 returns false.
            if (!bRegistered)
                return nActive < nTrialActiveDownloadLimit;
            if (nMaxActive == 0)
                return nActive < nSafeLimit;
            return nActive < nMaxActive;
        }

        /// <summary>Counts the downloads now running.</summary>
        private int CountActiveDownloads()
        {
            int nCount = 0;
            // If the enumeration throws, the count so far is returned.
            try
            {
                foreach (VideoDownloader oVideo in oDownloadDict.Values)
                {
                    if (oVideo.DownloadState == VideoDownloader.enumDownloadState.Downloading)
                        nCount++;
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("CountActiveDownloads", ex.Message);
            }
            return nCount;
        }

        /// <summary>The quality name (as Program.sQuality stores it) of the checked quality option.</summary>
        private string GetSelectedQuality()
        {
            if (optQ8K.Checked) return "8k";
            if (optQ4K.Checked) return "4k";
            if (optQHighRes.Checked) return "Highres";
            if (optQHd1080.Checked) return "HD 1080";
            if (optQHD720.Checked) return "HD 720";
            if (optQLarge.Checked) return "Large";
            if (optQMedium.Checked) return "Medium";
            if (optQSmall.Checked) return "Small";
            // When no quality option is checked, "Best Available" is used.
            return "Best Available";
        }

        /// <summary>
        /// Queues a conversion of the download when a format or resolution other than the original is
        /// chosen; oVideoDownloader_Complete starts it once the file is saved.
        /// </summary>
        private void AddConversion(VideoDownloader oVideoDownloader)
        {
            try
            {
                bool bSameFormat = oSelectedConvFormat == eConversonFormat.eSame;
                // SelectedIndex 0 (the first entry) and -1 (nothing selected) both keep the
                // original resolution.
                bool bSameResolution = cmbConvFormatRes.SelectedIndex <= 0;
                // With neither format nor resolution changed, no convertor is queued.
                if (bSameFormat && bSameResolution)
                    return;

                cVideoConvertor oConvertor = new cVideoConvertor();
                oConvertor.UniqueID = oVideoDownloader.Id;
                oConvertor.DestinationPath = oVideoDownloader.Location;
                oConvertor.SelectedConversionFormat = oSelectedConvFormat;
                oConvertor.SelectedResolution = cmbConvFormatRes.Text;
                oConvertor.FFMpegPath = Program.sFFMPEGPath;
                oConvertor.DoNotChangeFormat = bSameFormat;
                oConvertor.DoNotChangeResolution = bSameResolution;
                oConvertor.ProgressChanged += new cVideoConvertor.delProgressChanged(oVideoConvertor_ProgressChanged);
                // The indexer replaces any convertor already queued under this id.
                oDictConvertorList[oVideoDownloader.Id] = oConvertor;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("AddConversion", ex.Message);
            }
        }

        /// <summary>
        /// Adds the downloader to the dictionary and the grid and subscribes this form to its events.
        /// </summary>
        private void AddDownloaderToList(VideoDownloader oVideoDownloader)
        {
            try
            {
                oDownloadDict[oVideoDownloader.Id] = oVideoDownloader;

                int nRow = gvDownloadList.Rows.Add();
                DataGridViewRow oRow = gvDownloadList.Rows[nRow];
                oRow.Cells["VideoUrl"].Value = oVideoDownloader.Videourl;
                oRow.Cells["Quality"].Value = oVideoDownloader.Quality;
                // The URL stands in for the title until DownloadStarted supplies one.
                oRow.Cells["VideoTitle"].Value = string.IsNullOrEmpty(oVideoDownloader.VideoTitle) ? oVideoDownloader.Videourl : oVideoDownloader.VideoTitle;
                oRow.Cells["ImagePath"].Value = oVideoDownloader.ImagePath;
                oRow.Cells["nSize"].Value = string.Format("{0} MB", Program.GetMBFromBytes(oVideoDownloader.FileSize));
                oRow.Cells["Progress"].Value = oVideoDownloader.Progress;
                oRow.Cells["Status"].Value = oVideoDownloader.Status;
                oRow.Cells["Id"].Value = oVideoDownloader.Id;
                SetStatusCellColor(oRow.Cells["Status"], oVideoDownloader);

                // The handlers subscribe only after the row exists, so their FindRow finds it.
                // Downloads loaded from the registry are wired the same way.
                oVideoDownloader.DownloadStarted += oVideoDownloader_DownloadStarted;
                oVideoDownloader.ProgressChanged += oVideoDownloader_ProgressChanged;
                oVideoDownloader.Complete += oVideoDownloader_Complete;
                oVideoDownloader.Cancelled += oVideoDownloader_Cancelled;
                oVideoDownloader.DownloadError += oVideoDownloader_DownloadError;
                oVideoDownloader.UpdateStatus += oVideoDownloader_UpdateStatus;
                oVideoDownloader.QualityNotAvailable += oVideoDownloader_QualityNotAvailable;
                oVideoDownloader.AuthenticationRequired += oVideoDownloader_AuthenticationRequired;
                oVideoDownloader.CheckForMoreFiles += oVideoDownloader_CheckForMoreFiles;

                if (!string.IsNullOrEmpty(oVideoDownloader.ImagePath))
                    LoadThumbnail(oVideoDownloader.Id, oVideoDownloader.ImagePath);

                UpdateDownloadCount();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("AddDownloaderToList", ex.Message);
            }
        }

        /// <summary>The grid row of a download, or null.</summary>
        private DataGridViewRow FindRow(string sId)
        {
            foreach (DataGridViewRow oRow in gvDownloadList.Rows)
            {
                // Convert.ToString turns an empty cell into "", so rows without an id never match.
                // The comparison is case-sensitive.
                if (Convert.ToString(oRow.Cells["Id"].Value) == sId)
                    return oRow;
            }
            return null;
        }

        /// <summary>Shows the downloader's status text in its row, coloured by state.</summary>
        private void UpdateRowStatus(VideoDownloader oVideoDownloader)
        {
            DataGridViewRow oRow = FindRow(oVideoDownloader.Id);
            if (oRow != null)
            {
                oRow.Cells["Status"].Value = oVideoDownloader.Status;
                SetStatusCellColor(oRow.Cells["Status"], oVideoDownloader);
            }
        }

        /// <summary>
        /// Fetches a thumbnail on a worker thread into oDictPathWiseImage (by id, as the grid and the
        /// complete handler look it up) and repaints the grid.
        /// </summary>
        private void LoadThumbnail(string sId, string sImagePath)
        {
            try
            {
                Thread oThread = new Thread(delegate ()
                {
                    try
                    {
                        Image oImage = File.Exists(sImagePath) ? Image.FromFile(sImagePath) : Program.GetImageFromUrl(sImagePath);
                        if (oImage == null)
                            return;
                        // The dictionary and grid are touched only on the UI thread. If the form's
                        // handle is gone, BeginInvoke throws and the error is logged.
                        BeginInvoke(new MethodInvoker(delegate ()
                        {
                            oDictPathWiseImage[sId] = oImage;
                            // The image is also stored under the lower-case id, so a lookup that
                            // lowers the id still finds it.
                            oDictPathWiseImage[sId.ToLower()] = oImage;
                            gvDownloadList.Invalidate();
                        }));
                    }
                    catch (Exception ex)
                    {
                        oErrorLog.Write("LoadThumbnail", ex.Message);
                    }
                });
                // A background thread does not keep the process alive at exit while a slow
                // thumbnail fetch is still running.
                oThread.IsBackground = true;
                oThread.Start();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("LoadThumbnail", ex.Message);
            }
        }

        #endregion

        #region VideoDownloader events

        /// <summary>Shows the title, thumbnail and size once the downloader has read the video page.</summary>
        private void oVideoDownloader_DownloadStarted(object sender, string sTitle, string sImagePath)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new VideoDownloader.delDownloadStarted(oVideoDownloader_DownloadStarted), new object[] { sender, sTitle, sImagePath });
                    return;
                }
                VideoDownloader oVideoDownloader = (VideoDownloader)sender;
                DataGridViewRow oRow = FindRow(oVideoDownloader.Id);
                if (oRow == null)
                    return;
                if (!string.IsNullOrEmpty(sTitle))
                    oRow.Cells["VideoTitle"].Value = sTitle;
                oRow.Cells["ImagePath"].Value = sImagePath;
                oRow.Cells["nSize"].Value = string.Format("{0} MB", Program.GetMBFromBytes(oVideoDownloader.FileSize));
                // The chained assignment sets the downloader's Status and the cell to the same
                // text.
                oRow.Cells["Status"].Value = oVideoDownloader.Status = Resources.Main_StatusDownloadProgress;
                SetStatusCellColor(oRow.Cells["Status"], oVideoDownloader);
                if (!string.IsNullOrEmpty(sImagePath))
                    LoadThumbnail(oVideoDownloader.Id, sImagePath);
                EnableActionButtons();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("oVideoDownloader_DownloadStarted", ex.Message);
            }
        }

        /// <summary>Moves the row's progress bar and its size and downloaded figures.</summary>
        private void oVideoDownloader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (InvokeRequired)
                {
                    // BeginInvoke means the downloader thread does not wait for the grid to
                    // repaint on each tick. The other handlers use Invoke and block until the UI
                    // has handled the event.
                    BeginInvoke(new EventHandler<ProgressChangedEventArgs>(oVideoDownloader_ProgressChanged), new object[] { sender, e });
                    return;
                }
                VideoDownloader oVideoDownloader = (VideoDownloader)sender;
                DataGridViewRow oRow = FindRow(oVideoDownloader.Id);
                // Progress that arrives after a pause, cancel or completion is ignored. Otherwise
                // a late tick would overwrite the newer status.
                if (oRow == null || oVideoDownloader.DownloadState != VideoDownloader.enumDownloadState.Downloading)
                    return;
                oRow.Cells["Progress"].Value = e.Progress;
                // A size of 0 means not yet known, so the earlier size is kept.
                if (e.FileSize > 0)
                    oRow.Cells["nSize"].Value = string.Format("{0} MB", Program.GetMBFromBytes(e.FileSize));
                oRow.Cells["Downloaded"].Value = string.Format("{0} MB", Program.GetMBFromBytes(e.ReceivedSize));
                // The status cell and its colour are rewritten only when the text differs, not on
                // every tick.
                if (Convert.ToString(oRow.Cells["Status"].Value) != Resources.Main_StatusDownloadProgress)
                {
                    oRow.Cells["Status"].Value = oVideoDownloader.Status = Resources.Main_StatusDownloadProgress;
                    SetStatusCellColor(oRow.Cells["Status"], oVideoDownloader);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("oVideoDownloader_ProgressChanged", ex.Message);
            }
        }

        /// <summary>Shows the error in the row, offers error reporting and lets a queued download start.</summary>
        private void oVideoDownloader_DownloadError(object sender, Exception oEx)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new VideoDownloader.delDownloadError(oVideoDownloader_DownloadError), new object[] { sender, oEx });
                    return;
                }
                VideoDownloader oVideoDownloader = (VideoDownloader)sender;
                // An exception with no message keeps the downloader's previous status.
                if (oEx != null && !string.IsNullOrEmpty(oEx.Message))
                    oVideoDownloader.Status = oEx.Message;
                UpdateRowStatus(oVideoDownloader);
                ShowHideFeedBackErrorButton();
                EnableActionButtons();
                // A failed download frees a slot for a pending one.
                CheckForPendingDownloadAndStart();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("oVideoDownloader_DownloadError", ex.Message);
            }
        }

        /// <summary>Shows the downloader's new status text (merging, retrying, error reported...).</summary>
        private void oVideoDownloader_UpdateStatus(object sender)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new VideoDownloader.delUpdateStatus(oVideoDownloader_UpdateStatus), new object[] { sender });
                    return;
                }
                UpdateRowStatus((VideoDownloader)sender);
                EnableActionButtons();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("oVideoDownloader_UpdateStatus", ex.Message);
            }
        }

        /// <summary>
        /// The chosen quality isn't offered: lets the user pick one of the table's qualities (frmQuality).
        /// </summary>
        private void oVideoDownloader_QualityNotAvailable(object sender, DataTable oTable, ref string sSelectedQuality)
        {
            try
            {
                if (InvokeRequired)
                {
                    object[] oArgs = new object[] { sender, oTable, sSelectedQuality };
                    Invoke(new VideoDownloader.delQualityNotAvailable(oVideoDownloader_QualityNotAvailable), oArgs);
                    // Invoke hands the ref argument to the UI-thread call through oArgs, and the
                    // quality chosen there is written back into that array. It must be copied out
                    // here, or the downloader keeps its original quality.
                    sSelectedQuality = Convert.ToString(oArgs[2]);
                    return;
                }
                List<string> oQualities = new List<string>();
                foreach (DataRow oTableRow in oTable.Rows)
                {
                    // Column 2 of each row holds the quality name. Empty and repeated names are
                    // left out of the choice.
                    string sQuality = Convert.ToString(oTableRow.ItemArray[2]);
                    if (!string.IsNullOrEmpty(sQuality) && !oQualities.Contains(sQuality))
                        oQualities.Add(sQuality);
                }
                frmQuality oForm = new frmQuality();
                oForm.oAvailableQuality = oQualities;
                oForm.ShowDialog(this);
                // Closing the dialog without a choice keeps the quality the downloader passed in.
                if (!string.IsNullOrEmpty(oForm.sSelectedQuality))
                    sSelectedQuality = oForm.sSelectedQuality;
                // A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
                // disposed here.
                oForm.Dispose();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("oVideoDownloader_QualityNotAvailable", ex.Message);
            }
        }

        /// <summary>
        /// The site wants a login: asks for it (frmCredentials) and starts the download again once the
        /// helper has been authenticated.
        /// </summary>
        private void oVideoDownloader_AuthenticationRequired(object sender, VideoDownloader.enumWebsite oWebsite)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new VideoDownloader.delAuthenticationRequired(oVideoDownloader_AuthenticationRequired), new object[] { sender, oWebsite });
                    return;
                }
                VideoDownloader oVideoDownloader = (VideoDownloader)sender;
                frmCredentials oForm = new frmCredentials();
                oForm.VideoDownloaderobj = oVideoDownloader;
                oForm.ShowDialog(this);
                oForm.Dispose();
                // Without authentication the download is not restarted and keeps its current
                // state.
                if (Program.oYoutube.HelperAuthenticated)
                {
                    oVideoDownloader.DownloadState = VideoDownloader.enumDownloadState.Downloading;
                    oVideoDownloader.DownloadVideo();
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("oVideoDownloader_AuthenticationRequired", ex.Message);
            }
        }

        /// <summary>
        /// The page holds more videos than the one being downloaded: each further row of the table
        /// becomes a download of its own (the first row is the one already running; "dummy" rows are
        /// placeholders).
        /// </summary>
        private void oVideoDownloader_CheckForMoreFiles(object sender, DataTable oTable, string sMainFileName)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new VideoDownloader.delCheckForMoreFiles(oVideoDownloader_CheckForMoreFiles), new object[] { sender, oTable, sMainFileName });
                    return;
                }
                // Row 0 is the download already running. Each further row goes through
                // StartDownload, so an invalid URL shows its own message box.
                for (int i = 1; i < oTable.Rows.Count; i++)
                {
                    string sUrl = Convert.ToString(oTable.Rows[i].ItemArray[0]);
                    if (!string.IsNullOrEmpty(sUrl) && sUrl != "dummy")
                        StartDownload(sUrl, true);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("oVideoDownloader_CheckForMoreFiles", ex.Message);
            }
        }

        /// <summary>
        /// Follows a queued conversion: progress in the row, then the converted file to play, or the
        /// conversion's error or stop.
        /// </summary>
        private void oVideoConvertor_ProgressChanged(object sender, ProgressEventArgs oProgressEventArgs)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new cVideoConvertor.delProgressChanged(oVideoConvertor_ProgressChanged), new object[] { sender, oProgressEventArgs });
                    return;
                }
                cVideoConvertor oConvertor = (cVideoConvertor)sender;
                // Conversion events for a download no longer in the list are ignored.
                if (!oDownloadDict.ContainsKey(oConvertor.UniqueID))
                    return;
                VideoDownloader oVideoDownloader = oDownloadDict[oConvertor.UniqueID];
                DataGridViewRow oRow = FindRow(oConvertor.UniqueID);
                if (oRow == null)
                    return;
                switch (oProgressEventArgs.ProgressState)
                {
                    case eProgressState.eProgress:
                        oRow.Cells["Progress"].Value = oProgressEventArgs.Progress;
                        oVideoDownloader.Status = Resources.Main_ConvertingVideo;
                        break;
                    case eProgressState.eCompleted:
                        oRow.Cells["Progress"].Value = 100;
                        oVideoDownloader.DownloadState = VideoDownloader.enumDownloadState.Completed;
                        oVideoDownloader.Status = Resources.Main_PlayVideo;
                        // A finished convertor moves from the queued list to the completed list.
                        oDictConvertorList.Remove(oConvertor.UniqueID);
                        oConversionCompleteList[oConvertor.UniqueID] = oConvertor;
                        break;
                    case eProgressState.eError:
                        oVideoDownloader.DownloadState = VideoDownloader.enumDownloadState.ConversionError;
                        oVideoDownloader.Status = oProgressEventArgs.ErrorText;
                        break;
                    case eProgressState.eStopped:
                        oVideoDownloader.DownloadState = VideoDownloader.enumDownloadState.ConversionStopped;
                        oVideoDownloader.Status = Resources.Conversion_Abort;
                        break;
                    // Unknown progress states change nothing.
                    default:
                        return;
                }
                UpdateRowStatus(oVideoDownloader);
                // Only final states are saved and free a slot, so progress ticks do not write the
                // registry.
                if (oProgressEventArgs.ProgressState != eProgressState.eProgress)
                {
                    oVideoDownloader.SaveDetail();
                    EnableActionButtons();
                    CheckForPendingDownloadAndStart();
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("oVideoConvertor_ProgressChanged", ex.Message);
            }
        }

        #endregion

        #region Current list and schedules

        /// <summary>
        /// Loads the saved downloads (Software\...\DownloadList, one XML value each) into the list,
        /// counts the removed ones as history and keeps the first three unfinished ones for the
        /// pending-download reminder. A download that was running when the program ended is shown paused.
        /// </summary>
        private void LoadCurrentList()
        {
            RegistryKey oKey = null;
            try
            {
                // The counter is reset so that loading again does not count history twice.
                Program.nHistoryCount = 0;
                oKey = Registry.CurrentUser.OpenSubKey(string.Format("{0}\\DownloadList", Program.sRegistryLocation));
                // A missing DownloadList key gives an empty loop.
                foreach (string sValueName in oKey == null ? new string[0] : oKey.GetValueNames())
                {
                    // Each value holds UTF-16 bytes of the saved XML. Values that are not binary
                    // are skipped.
                    byte[] bValues = oKey.GetValue(sValueName) as byte[];
                    if (bValues == null)
                        continue;
                    VideoDownloader oVideoDownloader = new VideoDownloader(true);
                    oVideoDownloader.LoadDetail(Encoding.Unicode.GetString(bValues));
                    // Removed downloads are only counted, not shown.
                    if (oVideoDownloader.History)
                    {
                        Program.nHistoryCount += 1;
                        continue;
                    }
                    // Ids already listed are skipped because AddDownloaderToList would add a
                    // second grid row for the same id. Entries without an id are dropped.
                    if (string.IsNullOrEmpty(oVideoDownloader.Id) || oDownloadDict.ContainsKey(oVideoDownloader.Id))
                        continue;

                    VideoDownloader.enumDownloadState oState = oVideoDownloader.DownloadState;
                    if (oState == VideoDownloader.enumDownloadState.Downloading || oState == VideoDownloader.enumDownloadState.ConvertVideo)
                    {
                        oVideoDownloader.DownloadState = VideoDownloader.enumDownloadState.Paused;
                        oVideoDownloader.Status = Resources.Main_StatusDownloadPaused;
                    }
                    else if (oState == VideoDownloader.enumDownloadState.Completed && File.Exists(oVideoDownloader.FileName))
                    {
                        oVideoDownloader.Status = Resources.Main_PlayVideo;
                        oVideoDownloader.Progress = 100;
                    }
                    // This tests oState, the state as saved, not the Paused state set above. A
                    // download saved as Downloading still counts as pending, while ConvertVideo
                    // does not. Only the first three fill the reminder slots, and a slot already
                    // set is never replaced.
                    if (oState == VideoDownloader.enumDownloadState.Downloading || oState == VideoDownloader.enumDownloadState.Paused
                        || oState == VideoDownloader.enumDownloadState.Pending)
                    {
                        if (oVideoDownloaderPendingFirst == null)
                            oVideoDownloaderPendingFirst = oVideoDownloader;
                        else if (oVideoDownloaderPendingSecond == null)
                            oVideoDownloaderPendingSecond = oVideoDownloader;
                        else if (oVideoDownloaderPendingThird == null)
                            oVideoDownloaderPendingThird = oVideoDownloader;
                    }
                    AddDownloaderToList(oVideoDownloader);
                }
                ShowHideFeedBackErrorButton();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("LoadCurrentList", ex.Message);
            }
            finally
            {
                // The key is closed in finally so the handle is released even after an exception.
                if (oKey != null)
                    oKey.Close();
            }
        }

        /// <summary>
        /// Creates the download's own schedule when a schedule type is chosen: a task that starts the
        /// program with "Fastisch id" at the chosen date and time, kept in the registry too. Returns
        /// true when the download waits for its schedule.
        /// </summary>
        private bool AddVideoSchedule(VideoDownloader oVideoDownloader)
        {
            try
            {
                // No selection counts as type 0. Type 0, or a disabled combo, means the download
                // is not scheduled.
                int nScheduleType = cmbScheduleType.SelectedValue == null ? 0 : Convert.ToInt32(cmbScheduleType.SelectedValue);
                if (nScheduleType == 0 || !cmbScheduleType.Enabled)
                    return false;

                // The date comes from dtStartDate and the time of day from dtStartTime.
                DateTime oStart = dtStartDate.Value.Date + dtStartTime.Value.TimeOfDay;
                // The "N" format gives 32 hex digits with no hyphens or spaces. The same id is
                // used as the registry subkey name, the task-name suffix and a single command-line
                // argument.
                string sScheduleId = Guid.NewGuid().ToString("N");
                using (RegistryKey oKey = Registry.CurrentUser.CreateSubKey(string.Format("{0}\\{1}\\{2}", Program.sRegistryLocation, sVideoScheduleKey, sScheduleId)))
                {
                    oKey.SetValue("ScheduleType", nScheduleType);
                    // The start time is stored as its tick count in text form.
                    oKey.SetValue("StartTime", oStart.Ticks.ToString());
                }
                // A Task Scheduler failure is only logged. The registry entry, the Scheduled state
                // and the saved detail are still kept below.
                try
                {
                    using (TaskService oService = new TaskService())
                    {
                        TaskDefinition oTask = oService.NewTask();
                        oTask.RegistrationInfo.Author = Program.sApplicationProduct;
                        // Lets the task start while the machine is on battery.
                        oTask.Settings.DisallowStartIfOnBatteries = false;
                        oTask.Actions.Add(new ExecAction(Application.ExecutablePath, "Fastisch " + sScheduleId, string.Empty));
                        // Type 2 repeats every day (DailyTrigger(1)). Any other non-zero type runs
                        // once at oStart.
                        Trigger oTrigger = nScheduleType == 2 ? (Trigger)new DailyTrigger(1) : new TimeTrigger();
                        oTrigger.StartBoundary = oStart;
                        oTask.Triggers.Add(oTrigger);
                        // The task name is sScheduleName, then "_", then the id.
                        // CleanVideoSchedule deletes by the same name, so both must be built the
                        // same way.
                        oService.RootFolder.RegisterTaskDefinition(Program.sScheduleName + "_" + sScheduleId, oTask);
                        oScheduleIdWiseSchedule[sScheduleId] = oTask;
                    }
                }
                catch (Exception ex)
                {
                    oErrorLog.Write("AddVideoSchedule TaskService", ex.Message);
                }

                oVideoDownloader.ScheduleId = sScheduleId;
                oVideoDownloader.ScheduleType = (VideoDownloader.enumScheduleType)nScheduleType;
                oVideoDownloader.IsScheduledDownload = true;
                oVideoDownloader.DownloadState = VideoDownloader.enumDownloadState.Scheduled;
                // The row shows the start time in 12-hour form with the AM/PM designator of the
                // current culture.
                oVideoDownloader.Status = oStart.ToString("dd/MM/yyyy hh:mm:ss tt");
                oVideoDownloader.SaveDetail();
                // A schedule made here always holds exactly this one download.
                oScheduleWiseDownloads[sScheduleId] = new List<VideoDownloader> { oVideoDownloader };
                return true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("AddVideoSchedule", ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Groups the loaded downloads by the schedules kept in the registry; schedules that no
        /// download uses any longer are cleaned away.
        /// </summary>
        private void LoadVideoScheduleFromRegistry()
        {
            try
            {
                List<string> oUnused = new List<string>();
                using (RegistryKey oKey = Registry.CurrentUser.OpenSubKey(string.Format("{0}\\{1}", Program.sRegistryLocation, sVideoScheduleKey)))
                {
                    if (oKey == null)
                        return;
                    foreach (string sScheduleId in oKey.GetSubKeyNames())
                    {
                        List<VideoDownloader> oList = new List<VideoDownloader>();
                        // This relies on LoadCurrentList having filled oDownloadDict first. Called
                        // before it, every schedule would look unused and be deleted.
                        foreach (VideoDownloader oVideoDownloader in oDownloadDict.Values)
                        {
                            if (oVideoDownloader.ScheduleId == sScheduleId)
                                oList.Add(oVideoDownloader);
                        }
                        if (oList.Count > 0)
                            oScheduleWiseDownloads[sScheduleId] = oList;
                        else
                            oUnused.Add(sScheduleId);
                    }
                }
                CleanVideoSchedule(oUnused);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("LoadVideoScheduleFromRegistry", ex.Message);
            }
        }

        /// <summary>Deletes the given schedules: their tasks and their registry keys.</summary>
        private void CleanVideoSchedule(List<string> oScheduleIds)
        {
            try
            {
                if (oScheduleIds == null || oScheduleIds.Count == 0)
                    return;
                foreach (string sScheduleId in oScheduleIds)
                {
                    oScheduleIdWiseSchedule.Remove(sScheduleId);
                    try
                    {
                        using (TaskService oService = new TaskService())
                            oService.RootFolder.DeleteTask(Program.sScheduleName + "_" + sScheduleId, false);
                    }
                    catch (Exception ex)
                    {
                        oErrorLog.Write("CleanVideoSchedule TaskService", ex.Message);
                    }
                    // With false, a missing key is not an error. Any other exception ends the
                    // loop, and the remaining ids are left in place.
                    Registry.CurrentUser.DeleteSubKeyTree(string.Format("{0}\\{1}\\{2}", Program.sRegistryLocation, sVideoScheduleKey, sScheduleId), false);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("CleanVideoSchedule", ex.Message);
            }
        }

        #endregion

        #region Registration and state display

        /// <summary>
        /// Shows the registered or the trial face of the window: the register buttons, the trial's
        /// days left (or that it has expired), its download limit and the locked conversion and
        /// schedule options.
        /// </summary>
        private void SetRegistrationState()
        {
            try
            {
                bool bRegistered = Program.bRegistered;
                lblTopRegistered.Visible = bRegistered;
                lblTopUnregistered.Visible = !bRegistered;
                btnTopRegisterNow.Visible = !bRegistered;
                btnDaysRemaining.Visible = !bRegistered;
                int nToday = Program.GetCurrentDate();
                int nTrialDays = Convert.ToInt32(Program.sTrialDays);
                // The days left are sTrialDays minus the days since install. For example, 15 trial
                // days, install day 100 and today 104 give 11. If sTrialDays is not a number, an
                // exception is logged and the controls from here on are not updated.
                btnDaysRemaining.Text = Program.IsTrialExpired(Program.nInstalldate, nToday, nTrialDays) ? Resources.Main_TrialExpired
                    : string.Format(Resources.Main_DaysRemaining, nTrialDays - (nToday - Program.nInstalldate));
                btnTabRegister.Visible = !bRegistered;
                registerToolStripMenuItem.Visible = !bRegistered;
                mnuSettingsSeperator2.Visible = !bRegistered;
                pnlMulidownloadTrial.Visible = !bRegistered;
                pnlMultidownloadRegistered.Visible = bRegistered;
                flpLocked.Visible = !bRegistered;
                lblVideoQualityUnreg.Visible = !bRegistered;
                EnableDisableConversionControls(bRegistered);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("SetRegistrationState", ex.Message);
            }
        }

        /// <summary>
        /// Refreshes the registration display before a download starts and, once the trial has
        /// expired, shows the expired-trial nag.
        /// </summary>
        private void VerifyRegistrationBeforeProceeding()
        {
            try
            {
                SetRegistrationState();
                // The expired nag is shown only to unregistered copies.
                if (!Program.bRegistered && Program.bExpired)
                    ShowRegisterNagOther(2);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("VerifyRegistrationBeforeProceeding", ex.Message);
            }
        }

        /// <summary>Colours a status cell: red for errors, green for finished downloads, normal otherwise.</summary>
        private void SetStatusCellColor(DataGridViewCell oCell, VideoDownloader oVideoDownloader)
        {
            try
            {
                Color oColor = oGridForeColorNormal;
                switch (oVideoDownloader.DownloadState)
                {
                    case VideoDownloader.enumDownloadState.ErrorOccured:
                    case VideoDownloader.enumDownloadState.ConversionError:
                        oColor = Color.Red;
                        break;
                    case VideoDownloader.enumDownloadState.Completed:
                        oColor = Color.FromArgb(0, 123, 24);
                        break;
                }
                oCell.Style.ForeColor = oColor;
                // The selection colour is set to the same value so a selected row keeps the status
                // colour.
                oCell.Style.SelectionForeColor = oColor;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("SetStatusCellColor", ex.Message);
            }
        }

        /// <summary>Shows Submit Errors only while a failed download is not yet reported.</summary>
        private void ShowHideFeedBackErrorButton()
        {
            try
            {
                bool bUnreportedError = false;
                foreach (VideoDownloader oVideoDownloader in oDownloadDict.Values)
                {
                    // Errors that come from the unregistered version's limits, or that have
                    // already been reported, do not bring the button back.
                    if (oVideoDownloader.DownloadState == VideoDownloader.enumDownloadState.ErrorOccured
                        && !oVideoDownloader.NotAvailableInUnregisteredVersion && !oVideoDownloader.IsErrorReported)
                    {
                        bUnreportedError = true;
                        break;
                    }
                }
                btnSubmitError.Visible = bUnreportedError;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("ShowHideFeedBackErrorButton", ex.Message);
            }
        }

        /// <summary>Reads a web page as text through the proxy setting (Program.GetStringFromUrl); empty on failure.</summary>
        private string GetStringFromUrl(string sUrl, string sUserAgent)
        {
            try
            {
                return Program.GetStringFromUrl(sUrl, sUserAgent);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("GetStringFromUrl", ex.Message);
            }
            // Any failure gives an empty string, so callers cannot tell an empty page from an
            // error.
            return string.Empty;
        }

        #endregion
    }
}
