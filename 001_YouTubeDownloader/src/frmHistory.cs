/*
 * Shows the download history kept as values under the current user's DownloadList registry subkey,
 * and lets the user copy a URL, open a file's folder, or delete entries. The constructor builds
 * the grid's named columns, applies translated text, then calls LoadHistoryList, which decodes
 * each value's bytes as Unicode text, hands it to VideoDownloader.LoadDetail and adds a row only
 * when the loaded History flag is set. The remove handlers delete registry values by the name held
 * in each row's hidden Id cell, so that cell must match the value name. Each button works on the
 * first selected row, and the removal handlers update Program.nHistoryCount.
 */
#region Using Directives

using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Web;
using System.IO;
using Microsoft.Win32;

#endregion

namespace YouTubeDownloader
{
    public partial class frmHistory : System.Windows.Forms.Form
    {
        #region Class Variables

        /// <summary>
        /// Every handler here reports failures to this log instead of letting the exception reach
        /// the caller.
        /// </summary>
        cErrorLog oErrorLog = new cErrorLog();

        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent has to run first because the grid, buttons and tooltip are created
        /// there, and LoadHistoryList has to come last because it fills cells by the column names
        /// added here.
        /// </summary>
        public frmHistory()
        {
            InitializeComponent();

            // The log records entries under this class name and obeys the program-wide logging
            // switch.
            oErrorLog.ClassName = "frmHistory";
            oErrorLog.DisableLogging = YouTubeDownloader.Program.DisableLogging;

            //Specify the columns to the datagridview.
            gvDownloadList.Columns.Add("VideoUrl", YouTubeDownloader.Properties.Resources.History_colVideoUrl);
            // Columns are added by name because every later cell access uses these names, such as
            // Cells["Id"]. The header text comes from the translated resources.
            gvDownloadList.Columns.Add("VideoTitle", YouTubeDownloader.Properties.Resources.History_colVideoTitle);
            gvDownloadList.Columns.Add("Quality", YouTubeDownloader.Properties.Resources.History_colQuality);
            gvDownloadList.Columns.Add("ImagePath", YouTubeDownloader.Properties.Resources.History_colImagePath);
            gvDownloadList.Columns.Add("nSize", YouTubeDownloader.Properties.Resources.History_colSize);
            gvDownloadList.Columns.Add("Downloaded", YouTubeDownloader.Properties.Resources.History_colDownloaded);
            gvDownloadList.Columns.Add("Progress", YouTubeDownloader.Properties.Resources.History_colProgress);
            gvDownloadList.Columns.Add("Status", YouTubeDownloader.Properties.Resources.History_colStatus);
            gvDownloadList.Columns.Add("Id", YouTubeDownloader.Properties.Resources.History_colId);
            gvDownloadList.Columns.Add("FileName", YouTubeDownloader.Properties.Resources.History_colFileName);
            // Hidden columns still hold values: the URL is read by the copy button, Id and
            // FileName by the remove and open-folder buttons.
            gvDownloadList.Columns["VideoUrl"].Visible = false;
            gvDownloadList.Columns["Id"].Visible = false;
            gvDownloadList.Columns["ImagePath"].Visible = false;
            gvDownloadList.Columns["FileName"].Visible = false;
            gvDownloadList.Columns["Progress"].Visible = false;
            gvDownloadList.Columns["Downloaded"].Visible = false;

            gvDownloadList.Columns["VideoTitle"].Width = 217;
            gvDownloadList.Columns["nSize"].Width = 80;
            gvDownloadList.Columns["Downloaded"].Width = 80;

            // Fill mode makes the title column take the grid width that the other columns leave
            // over.
            gvDownloadList.Columns["VideoTitle"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            //Language translate.
            btnCopyUrl.Text = YouTubeDownloader.Properties.Resources.History_copyurl;
            btnOpenFolder.Text = YouTubeDownloader.Properties.Resources.History_openfolder;
            btnRemove.Text = YouTubeDownloader.Properties.Resources.History_remove;
            btnRemoveAll.Text = YouTubeDownloader.Properties.Resources.History_removeall;

            lblSettingsHeading.Text = YouTubeDownloader.Properties.Resources.History_title;
            // Each tooltip repeats the translated button text that was set just above, so these
            // calls have to come after those assignments.
            toolTip1.SetToolTip(btnCopyUrl, this.btnCopyUrl.Text);
            toolTip1.SetToolTip(btnOpenFolder, this.btnOpenFolder.Text);
            toolTip1.SetToolTip(btnRemove, this.btnRemove.Text);
            toolTip1.SetToolTip(btnRemoveAll, this.btnRemoveAll.Text);
            this.Text = YouTubeDownloader.Properties.Resources.History_title;

            // For the Hindi language code, fonts are rebuilt at 15 pixels, keeping each font's
            // family and style; GraphicsUnit.Pixel fixes the size in pixels rather than points.
            if (YouTubeDownloader.Program.sLanguageCode == "hi")
            {
                btnCopyUrl.Font = new System.Drawing.Font(btnCopyUrl.Font.FontFamily, 15, btnCopyUrl.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                btnRemove.Font = new System.Drawing.Font(btnRemove.Font.FontFamily, 15, btnRemove.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                btnRemoveAll.Font = new System.Drawing.Font(btnRemoveAll.Font.FontFamily, 15, btnRemoveAll.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                btnOpenFolder.Font = new System.Drawing.Font(btnOpenFolder.Font.FontFamily, 15, btnOpenFolder.Font.Style, System.Drawing.GraphicsUnit.Pixel);

                // The header fonts start from the grid's default cell font, not from the header's
                // own style, and only the four visible columns get them.
                Font f = gvDownloadList.DefaultCellStyle.Font;
                gvDownloadList.Columns["VideoTitle"].HeaderCell.Style.Font = new System.Drawing.Font(f.FontFamily, 15, f.Style, System.Drawing.GraphicsUnit.Pixel);
                gvDownloadList.Columns["Quality"].HeaderCell.Style.Font = new System.Drawing.Font(f.FontFamily, 15, f.Style, System.Drawing.GraphicsUnit.Pixel);
                gvDownloadList.Columns["nSize"].HeaderCell.Style.Font = new System.Drawing.Font(f.FontFamily, 15, f.Style, System.Drawing.GraphicsUnit.Pixel);
                gvDownloadList.Columns["Status"].HeaderCell.Style.Font = new System.Drawing.Font(f.FontFamily, 15, f.Style, System.Drawing.GraphicsUnit.Pixel);
            }

            // The return value is ignored: a failed load is only logged, and the form still opens
            // with whatever rows were added before the failure.
            LoadHistoryList();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Load registry key value in list view.
        /// </summary>
        bool LoadHistoryList()
        {
            // The result is true only when the subkey exists and every value was read without an
            // exception. A missing subkey or any failure returns false.
            bool bLoadHistoryList = false;
            string strXmlParams = string.Empty;
            RegistryKey myKey = null;
            try
            {
                // Layout is suspended while rows are added one at a time, and the finally block
                // resumes it even if loading throws.
                this.SuspendLayout();
                gvDownloadList.SuspendLayout();

                //Fetch Registry Key.
                myKey = Registry.CurrentUser.OpenSubKey(string.Format("{0}\\DownloadList", Program.sRegistryLocation));
                // A null key means the subkey does not exist yet, so the grid stays empty and the
                // method returns false.
                if (myKey != null)
                {
                    //Iterate each item in registry/database.
                    foreach (string RegItem in myKey.GetValueNames())
                    {
                        //Fetch data from registry.
                        object oValues = myKey.GetValue(RegItem);
                        // Values that read as null are skipped without adding a row.
                        if (oValues != null)
                        {
                            // The cast expects a binary registry value. Any other kind throws
                            // here, and the catch ends the whole load with only the rows added so
                            // far.
                            byte[] bValues = (byte[])oValues;

                            //Convert byte to string.
                            strXmlParams = System.Text.Encoding.Unicode.GetString(bValues);

                            //Load Information into VideoDownloader Class.
                            VideoDownloader oClsVD = new VideoDownloader(true);
                            // LoadDetail fills the object from the decoded text; the History check
                            // below decides whether the entry is listed at all.
                            oClsVD.LoadDetail(strXmlParams);

                            //If Download is selected for history, then populate it into Grid.
                            if (oClsVD.History)
                            {
                                // Growing RowCount by one appends an empty row at index RowCount -
                                // 1, and every assignment below writes into that new row.
                                gvDownloadList.RowCount = gvDownloadList.RowCount + 1;
                                gvDownloadList.Rows[gvDownloadList.RowCount - 1].Cells["VideoUrl"].Value = oClsVD.Videourl;
                                // The title is first set to the URL and then replaced further down
                                // by the stored title.
                                gvDownloadList.Rows[gvDownloadList.RowCount - 1].Cells["VideoTitle"].Value = gvDownloadList.Rows[gvDownloadList.RowCount - 1].Cells["VideoUrl"].Value;

                                //Translate the quality in case of video.
                                string sQuality = oClsVD.Quality;
                                // Only this exact stored string is translated; any other quality
                                // value is shown as stored.
                                if (sQuality == "Best Available")
                                {
                                    sQuality = YouTubeDownloader.Properties.Resources.Settings_BestAvailable;
                                }

                                // Status shows the stored text, unless the state check further
                                // down replaces it.
                                gvDownloadList.Rows[gvDownloadList.RowCount - 1].Cells["Quality"].Value = sQuality;
                                gvDownloadList.Rows[gvDownloadList.RowCount - 1].Cells["Status"].Value = oClsVD.Status;
                                gvDownloadList.Rows[gvDownloadList.RowCount - 1].Cells["Id"].Value = oClsVD.Id;
                                gvDownloadList.Rows[gvDownloadList.RowCount - 1].Cells["VideoTitle"].Value = oClsVD.VideoTitle;
                                gvDownloadList.Rows[gvDownloadList.RowCount - 1].Cells["ImagePath"].Value = oClsVD.ImagePath;
                                gvDownloadList.Rows[gvDownloadList.RowCount - 1].Cells["nSize"].Value = string.Format("{0} MB", Program.GetMBFromBytes(oClsVD.FileSize));

                                gvDownloadList.Rows[gvDownloadList.RowCount - 1].Cells["FileName"].Value = oClsVD.FileName;

                                //Assign Progress and Downloaded MB.
                                if (oClsVD.DownloadState != VideoDownloader.enumDownloadState.Stopped && !string.IsNullOrEmpty(oClsVD.FileName) && System.IO.File.Exists(oClsVD.FileName))
                                {
                                    // Downloaded shows the current length of the file on disk.
                                    // Stopped downloads and missing files leave Downloaded and
                                    // Progress empty.
                                    System.IO.FileInfo f = new System.IO.FileInfo(oClsVD.FileName);
                                    gvDownloadList.Rows[gvDownloadList.RowCount - 1].Cells["Downloaded"].Value = string.Format("{0} MB", Program.GetMBFromBytes(f.Length));
                                    // The check prevents division by zero. The math is done in
                                    // long and truncates; for example, 999 bytes on disk of a
                                    // 1000-byte file gives 99900 / 1000 = 99.
                                    if (oClsVD.FileSize > 0)
                                    {
                                        gvDownloadList.Rows[gvDownloadList.RowCount - 1].Cells["Progress"].Value = Convert.ToInt32((f.Length * 100) / oClsVD.FileSize);
                                    }
                                    f = null;
                                }

                                //Check if download in progress. This can be in case of auto/crash of window shutdown. Thus change right status.
                                if (oClsVD.DownloadState == VideoDownloader.enumDownloadState.Downloading)
                                {
                                    //Update Class.....
                                    oClsVD.DownloadState = VideoDownloader.enumDownloadState.Paused;

                                    // A Downloading state found at load time means the transfer is
                                    // not actually running now, so the row shows the paused text
                                    // and the loaded object's state is set to Paused.
                                    gvDownloadList.Rows[gvDownloadList.RowCount - 1].Cells["Status"].Value = YouTubeDownloader.Properties.Resources.History_DownloadPaused;
                                }

                                //Reset Selection.
                                gvDownloadList.Rows[gvDownloadList.RowCount - 1].Selected = false;
                            }
                        }
                    }

                    // This is reached only after every value has been processed without an
                    // exception.
                    bLoadHistoryList = true;

                    // The key is closed here and set to null so the finally block does not close
                    // it again.
                    myKey.Close();
                    myKey = null;
                }
            }
            catch (Exception exp)
            {
                // Only the message is logged; the exception is not rethrown.
                oErrorLog.Write("LoadHistoryList", exp.Message);
            }
            finally
            {
                // This branch runs only when an exception skipped the early close above.
                if (myKey != null)
                {
                    myKey.Close();
                    myKey = null;
                }
                this.ResumeLayout();
                gvDownloadList.ResumeLayout();
            }
            return bLoadHistoryList;
        }

        #endregion

        #region Control Events

        /// <summary>
        /// Draws a progress bar in place of the number in Progress cells. Header cells (row -1) and
        /// null values keep the grid's default painting.
        /// </summary>
        void GvDownloadList_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                //Progress Column
                if (e.RowIndex != -1 && e.ColumnIndex == gvDownloadList.Columns["Progress"].Index && e.Value != null)
                {
                    // Both the bar background and its chunks are sized from this cell rectangle.
                    Rectangle r = e.CellBounds;

                    //Draw the progress bar by progress bar renderer.
                    System.Windows.Forms.ProgressBarRenderer.DrawHorizontalBar(e.Graphics, r);

                    // Converts the percentage to pixels; for example, 40 in a 200-pixel-wide cell
                    // gives 40 * 2.0 = 80 pixels of chunks.
                    int barValue = Convert.ToInt32(Convert.ToInt32(e.Value.ToString()) * (r.Width / 100D));

                    // The chunk rectangle is inset by one pixel at the top and bottom so the bar's
                    // frame stays visible.
                    System.Windows.Forms.ProgressBarRenderer.DrawHorizontalChunks(e.Graphics,
                                                                                 new Rectangle(r.X, r.Y + 1, barValue, r.Height - 2));
                    // Marking the event handled stops the grid from drawing the numeric value over
                    // the bar.
                    e.Handled = true;
                }
            }
            catch(Exception exp)
            {
                // If the value fails to parse, Handled stays false and the grid paints the cell
                // itself.
                oErrorLog.Write("gvDownloadList_CellPainting", exp.Message);
            }
        }

        //Copy Url to clipboard.
        void BtnCopyUrl_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so there is at most one selected row and index 0 is that row.
            if (gvDownloadList.SelectedRows.Count > 0)
            {
                // A null URL cell becomes an empty string through Convert.ToString.
                Clipboard.SetText(Convert.ToString(gvDownloadList.SelectedRows[0].Cells["VideoUrl"].Value));
                MessageBox.Show(YouTubeDownloader.Properties.Resources.History_UrlCopied, Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        //Remove selected item.
        void BtnRemove_Click(object sender, EventArgs e)
        {
            if (gvDownloadList.SelectedRows.Count > 0)
            {
                // The registry value and the grid row are removed only after the user answers Yes.
                if (MessageBox.Show(YouTubeDownloader.Properties.Resources.History_AreYouSure, Program.sApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.Yes)
                {
                    RegistryKey myKey = null;

                    try
                    {
                        // The second argument opens the key writable, which DeleteValue requires.
                        myKey = Registry.CurrentUser.OpenSubKey(string.Format("{0}\\DownloadList", Program.sRegistryLocation), true);
                        if (myKey != null)
                        {
                            // The value to delete is named by the hidden Id cell. A name that is
                            // not found throws, and the exception is logged below.
                            myKey.DeleteValue(Convert.ToString(gvDownloadList.SelectedRows[0].Cells["Id"].Value));

                            myKey.Close();
                            myKey = null;
                        }
                    }
                    catch (Exception exp)
                    {
                        // The deletion failure is logged and the row is still removed below.
                        oErrorLog.Write("LoadHistoryList", exp.Message);
                    }
                    finally
                    {
                        // This branch runs only when DeleteValue threw before the key was closed.
                        if (myKey != null)
                        {
                            myKey.Close();
                            myKey = null;
                        }
                    }

                    // The row is removed even when the key was missing or the delete failed, so
                    // the grid and the registry can differ until the next load.
                    gvDownloadList.Rows.Remove(gvDownloadList.SelectedRows[0]);
                    // The shared count is taken from the grid after the removal.
                    Program.nHistoryCount = gvDownloadList.RowCount;
                }
            }
        }

        //Remove all items.
        void BtnRemoveAll_Click(object sender, EventArgs e)
        {
            // Rows.Count is used here, so the confirmation is only asked when the grid lists at
            // least one entry.
            if (gvDownloadList.Rows.Count > 0)
            {
                if (MessageBox.Show(YouTubeDownloader.Properties.Resources.History_AreYouSureClear, Program.sApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.Yes)
                {
                    RegistryKey myKey = null;

                    try
                    {
                        // The key is opened writable so the values can be deleted.
                        myKey = Registry.CurrentUser.OpenSubKey(string.Format("{0}\\DownloadList", Program.sRegistryLocation), true);
                        if (myKey != null)
                        {
                            // Only values that are shown as rows get deleted. Entries whose
                            // History flag was false were never listed and stay in the registry.
                            // The first failed delete ends the loop, and the remaining values are
                            // kept.
                            foreach (DataGridViewRow r in gvDownloadList.Rows)
                            {
                                myKey.DeleteValue(Convert.ToString(r.Cells["Id"].Value));
                            }
                            myKey.Close();
                            myKey = null;
                        }
                    }
                    catch (Exception exp)
                    {
                        oErrorLog.Write("LoadHistoryList", exp.Message);
                    }
                    finally
                    {
                        if (myKey != null)
                        {
                            myKey.Close();
                            myKey = null;
                        }
                    }

                    // The grid is cleared and the count reset whether or not every registry delete
                    // succeeded.
                    gvDownloadList.Rows.Clear();
                    Program.nHistoryCount = 0;
                }
            }
        }

        //Open containing folder.
        void BtnOpenFolder_Click(object sender, EventArgs e)
        {
            // Nothing happens unless a row is selected and its hidden FileName cell holds text.
            if (gvDownloadList.SelectedRows.Count > 0)
            {
                string sFileName = string.Empty;
                if (gvDownloadList.SelectedRows[0].Cells["FileName"].Value != null &&
                    !string.IsNullOrEmpty(Convert.ToString(gvDownloadList.SelectedRows[0].Cells["FileName"].Value)))
                {
                    // The stored path is used as is, without adjustment.
                    sFileName = Convert.ToString(gvDownloadList.SelectedRows[0].Cells["FileName"].Value);

                    // When the file is missing, the folder from its path is opened instead, if
                    // that directory exists.
                    if (!File.Exists(sFileName))
                    {
                        //File not exist, open folder path (Maybe blank filename due to hard drive was not attached - for external drives)...
                        sFileName = Path.GetDirectoryName(sFileName);
                        // The folder is opened only if it still exists; otherwise the click does
                        // nothing.
                        if (Directory.Exists(sFileName))
                            System.Diagnostics.Process.Start(sFileName);
                    }
                    else
                    {
                        //File exist – open explorer window in that path and select file...
                        string sArg = string.Format("/select, \"{0}\"", sFileName);
                        // The /select switch makes Explorer open the containing folder with the
                        // file highlighted.
                        System.Diagnostics.Process.Start("explorer.exe", sArg);
                    }
                }

            }
        }

        //Close the window.
        void BtnClose_Click(object sender, System.EventArgs e)
        {
            // Close raises the form's closing events, and anything thrown from them is logged
            // here.
            try
            {
                this.Close();
            }
            catch (Exception exp)
            {
                // Only the exception message is recorded, under this handler's label.
                oErrorLog.Write("btnClose_Click", exp.Message);
            }
        }

        #endregion
    }
}
