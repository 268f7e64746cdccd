/*
 * Queues local video files for conversion and shows each conversion's progress in a borderless
 * Windows Forms window. Chosen files go into gvFiles, where each row gets a target format and a
 * resolution list that GetAppRes rebuilds whenever the format changes. The convert button turns
 * each gvFiles row into a gvDownloadList row keyed by a new GUID, plus a cVideoConvertor that
 * starts at once. The converter's ProgressChanged and ProcessExited events write back into that
 * row and move finished converters from oDownloadList to oCompleteList, and the Stop, Remove and
 * Open Folder buttons find the converter by matching that GUID. Separately, a one-second timer
 * fetches a header page in the background until one fetch succeeds, and the host list parsed from
 * it decides which links clicked in the embedded browser open externally.
 */
using System;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Text;

namespace YouTubeDownloader
{
    /// <summary>
    /// Holds two grids: gvFiles for files still waiting for their settings, and gvDownloadList for
    /// queued, running and finished conversions. Rows in the second grid are tied to their
    /// converters only through the hidden Id column.
    /// </summary>
    public class frmConverter : System.Windows.Forms.Form
    {
        /// <summary>
        /// Converters that have not reached eCompleted, including running, stopped and failed ones;
        /// oVideoConvertor_ProcessExited moves a converter out of here once it completes.
        /// </summary>
        private List<cVideoConvertor> oDownloadList;
        /// <summary>
        /// Completed converters, kept so the selection, Remove and Open Folder handlers can still
        /// find them by UniqueID after they leave oDownloadList.
        /// </summary>
        private List<cVideoConvertor> oCompleteList;
        private System.ComponentModel.IContainer components;
        private bool bCloseFromContextMenu;
        /// <summary>
        /// Host fragments parsed from the fetched header page; wbMiddleHeader_Navigating opens a
        /// clicked link externally only if its host contains one of them.
        /// </summary>
        private List<string> oRecommendUrlList;
        private bool bNavigating;
        /// <summary>
        /// True while a header fetch is in flight, so timer2_Tick does not start another; it is
        /// cleared when the download completes, whether or not it succeeded.
        /// </summary>
        private bool bNavigatingMiddle;
        private Button btnPauseResume;
        private DataGridView gvDownloadList;
        private Button btnStop;
        private Panel panel2;
        private Button btnRemove;
        private Button btnOpenFolder;
        private WebBrowser wbMiddleHeader;
        private System.Windows.Forms.Timer timer2;
        private NotifyIcon notifyIcon1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem showMeToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem checkForUpdateToolStripMenuItem;
        private ContextMenuStrip mnuOptionsContextMenu;
        private ToolStripMenuItem mnuCheckForUpdate;
        private ToolStripMenuItem mnuSettings;
        private ToolStripSeparator mnuSettingsSeperator1;
        private System.Windows.Forms.Timer tmrStartDownload;
        private PictureBox pictureBox1;
        private Panel panel1;
        private Button btnSelectFile;
        private OpenFileDialog openFileDialog1;
        private Label lblHeader;
        /// <summary>
        /// Maps a format key to its display label and is bound to every Format combo cell; the key
        /// is what btnConvertVideo_Click casts to eConversonFormat and what GetAppRes switches on.
        /// </summary>
        private Dictionary<int, string> oConversionFormat;
        private Dictionary<int, string> oConversionFormatResolution;
        private Button btnConvertVideo;
        private PictureBox pictureBox2;
        private DataGridView gvFiles;
        private Label label1;
        private ToolTip toolTip1;
        private Button3State btnClose;

        #region Constructor Anddestructor
        /// <summary>
        /// Localizes the texts, then builds every grid column in code, because InitializeComponent
        /// adds no columns. Column order must match eGridCols and eFileGridCols, because several
        /// handlers find columns by raw index.
        /// </summary>
        public frmConverter()
        {
            InitializeComponent();

            btnConvertVideo.Text = Properties.Resources.Convert_btnConvertVideoText;
            btnOpenFolder.Text = Properties.Resources.Convert_btnOpenFolderText;
            btnPauseResume.Text = Properties.Resources.Convert_btnPauseResumeText;
            btnRemove.Text = Properties.Resources.Convert_btnRemoveText;
            btnSelectFile.Text = Properties.Resources.Convert_btnSelectFileText;
            btnStop.Text = Properties.Resources.Convert_btnStopText;
            checkForUpdateToolStripMenuItem.Text = Properties.Resources.Convert_checkForUpdateToolStripMenuItemText;
            exitToolStripMenuItem.Text = Properties.Resources.Convert_exitToolStripMenuItemText;
            label1.Text = Properties.Resources.Convert_label1Text;
            lblHeader.Text = Properties.Resources.Convert_lblHeaderText;
            mnuCheckForUpdate.Text = Properties.Resources.Convert_mnuCheckForUpdateText;
            mnuSettings.Text = Properties.Resources.Convert_mnuSettingsText;
            notifyIcon1.Text = Properties.Resources.Convert_notifyIcon1Text;
            showMeToolStripMenuItem.Text = Properties.Resources.Convert_showMeToolStripMenuItemText;

            oRecommendUrlList = new List<string>();

            // The tooltips repeat the button captions, so they are set after localization to pick
            // up the localized text.
            toolTip1.SetToolTip(this.btnRemove, btnRemove.Text);
            toolTip1.SetToolTip(this.btnStop, btnStop.Text);
            toolTip1.SetToolTip(this.btnOpenFolder, btnOpenFolder.Text);

            this.Icon = Properties.Resources.vc_logo;

            // Failures here are only logged, so the form still opens, possibly with partly built
            // grids.
            try
            {
                oDownloadList = new List<cVideoConvertor>();
                oCompleteList = new List<cVideoConvertor>();

                // Columns are added in eGridCols order, which puts Progress at index 7, the index
                // gvDownloadList_CellPainting checks.
                this.gvDownloadList.Columns.Add(eGridCols.Filename.ToString(), YouTubeDownloader.Properties.Resources.History_colFileName);
                this.gvDownloadList.Columns.Add(eGridCols.Filepath.ToString(), YouTubeDownloader.Properties.Resources.History_colFilePath);
                this.gvDownloadList.Columns.Add(eGridCols.Duration.ToString(), YouTubeDownloader.Properties.Resources.History_colDuration);
                this.gvDownloadList.Columns.Add(eGridCols.VideoSize.ToString(), YouTubeDownloader.Properties.Resources.History_colSize);
                this.gvDownloadList.Columns.Add(eGridCols.Format.ToString(), YouTubeDownloader.Properties.Resources.History_colFormat);
                this.gvDownloadList.Columns.Add(eGridCols.Resolution.ToString(), YouTubeDownloader.Properties.Resources.History_colResolution);
                this.gvDownloadList.Columns.Add(eGridCols.OutputSize.ToString(), YouTubeDownloader.Properties.Resources.History_colOutputSize);
                this.gvDownloadList.Columns.Add(eGridCols.Progress.ToString(), YouTubeDownloader.Properties.Resources.History_colProgress);
                this.gvDownloadList.Columns.Add(eGridCols.Status.ToString(), YouTubeDownloader.Properties.Resources.History_colStatus);
                this.gvDownloadList.Columns.Add(eGridCols.Id.ToString(), YouTubeDownloader.Properties.Resources.History_colId); // Unique ID in the app

                // Hidden columns still hold data; Id in particular is the only link from a row
                // back to its cVideoConvertor.
                this.gvDownloadList.Columns[eGridCols.Filepath.ToString()].Visible = false;
                this.gvDownloadList.Columns[eGridCols.Id.ToString()].Visible = false;
                this.gvDownloadList.Columns[eGridCols.Duration.ToString()].Visible = false;
                this.gvDownloadList.Columns[eGridCols.VideoSize.ToString()].Visible = false;
                this.gvDownloadList.Columns[eGridCols.OutputSize.ToString()].Visible = false;

                this.gvDownloadList.Columns[eGridCols.Filename.ToString()].Width = 154;
                this.gvDownloadList.Columns[eGridCols.Duration.ToString()].Width = 80;
                this.gvDownloadList.Columns[eGridCols.VideoSize.ToString()].Width = 80;
                this.gvDownloadList.Columns[eGridCols.Resolution.ToString()].Width = 70;
                this.gvDownloadList.Columns[eGridCols.Format.ToString()].Width = 73;

                // Every column except Format and Resolution is read-only in the download grid.
                this.gvDownloadList.Columns[eGridCols.Filename.ToString()].ReadOnly = true;
                this.gvDownloadList.Columns[eGridCols.Filepath.ToString()].ReadOnly = true;
                this.gvDownloadList.Columns[eGridCols.Duration.ToString()].ReadOnly = true;
                this.gvDownloadList.Columns[eGridCols.VideoSize.ToString()].ReadOnly = true;
                this.gvDownloadList.Columns[eGridCols.OutputSize.ToString()].ReadOnly = true;
                this.gvDownloadList.Columns[eGridCols.Progress.ToString()].ReadOnly = true;
                this.gvDownloadList.Columns[eGridCols.Status.ToString()].ReadOnly = true;
                this.gvDownloadList.Columns[eGridCols.Id.ToString()].ReadOnly = true;

                // gvFiles columns follow eFileGridCols order, so Format is index 2 and Action is
                // index 4, the indexes gvFiles_EditingControlShowing and gvFiles_CellContentClick
                // check.
                this.gvFiles.Columns.Add(eFileGridCols.Filename.ToString(), YouTubeDownloader.Properties.Resources.History_colFileName);

                this.gvFiles.Columns.Add(eFileGridCols.Filepath.ToString(), YouTubeDownloader.Properties.Resources.History_colFilePath);
                DataGridViewComboBoxColumn oComboCol = new System.Windows.Forms.DataGridViewComboBoxColumn();
                oComboCol.HeaderText = YouTubeDownloader.Properties.Resources.History_colFormat; // Select Conversion Format
                // The name string is "Format", the same text as eFileGridCols.Format.ToString(),
                // so lookups through either enum find this column.
                oComboCol.Name = eGridCols.Format.ToString();
                this.gvFiles.Columns.Add(oComboCol);

                DataGridViewComboBoxColumn oComboCol2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
                oComboCol2.HeaderText = YouTubeDownloader.Properties.Resources.History_colResolution; // Select Conversion Resolution
                oComboCol2.Name = eFileGridCols.Resolution.ToString();
                this.gvFiles.Columns.Add(oComboCol2);

                // A button column that shows a fixed X in each row; clicking it removes that file
                // row through gvFiles_CellContentClick.
                DataGridViewButtonColumn oColAction = new DataGridViewButtonColumn();
                oColAction.Name = eFileGridCols.Action.ToString();
                oColAction.HeaderText = String.Empty;
                oColAction.Text = "X";
                oColAction.UseColumnTextForButtonValue = true;
                oColAction.ToolTipText = YouTubeDownloader.Properties.Resources.Convert_btnRemoveText;
                this.gvFiles.Columns.Add(oColAction);

                // The style is built after the column is added, because oColAction.DataGridView is
                // set only once the column belongs to a grid, and its font is needed for the bold
                // copy.
                DataGridViewCellStyle cs = new DataGridViewCellStyle(oColAction.DefaultCellStyle);
                cs.ForeColor = Color.Red;
                cs.Font = new Font(oColAction.DataGridView.Font, FontStyle.Bold);
                this.gvFiles.Columns[eFileGridCols.Action.ToString()].DefaultCellStyle = cs;

                this.gvFiles.Columns[eFileGridCols.Filepath.ToString()].Visible = false;

                // Fill lets the file name take whatever width the fixed-width columns leave over.
                this.gvFiles.Columns[eFileGridCols.Filename.ToString()].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                this.gvFiles.Columns[eFileGridCols.Filename.ToString()].Width = 154;
                this.gvFiles.Columns[eFileGridCols.Resolution.ToString()].Width = 70;
                this.gvFiles.Columns[eFileGridCols.Format.ToString()].Width = 130;

                this.gvFiles.Columns[eFileGridCols.Action.ToString()].Width = 20;

                // With name and path read-only, only the two combo columns in gvFiles open an
                // editing control, which gvFiles_EditingControlShowing depends on.
                this.gvFiles.Columns[eFileGridCols.Filename.ToString()].ReadOnly = true;
                this.gvFiles.Columns[eFileGridCols.Filepath.ToString()].ReadOnly = true;
                
                // For the Hindi UI, the buttons, the label and the visible column headers get a
                // 15-pixel font built from each control's existing family and style.
                if (Program.sLanguageCode == "hi")
                {
                    
                    this.btnRemove.Font = new Font(btnRemove.Font.FontFamily, 15, btnRemove.Font.Style, GraphicsUnit.Pixel);
                    this.btnSelectFile.Font = new Font(btnSelectFile.Font.FontFamily, 15, btnSelectFile.Font.Style, GraphicsUnit.Pixel);
                    this.btnStop.Font = new Font(btnStop.Font.FontFamily, 15, btnStop.Font.Style, GraphicsUnit.Pixel);
                    this.btnOpenFolder.Font = new Font(btnOpenFolder.Font.FontFamily, 15, btnOpenFolder.Font.Style, GraphicsUnit.Pixel);
                    this.label1.Font = new Font(label1.Font.FontFamily, 15, label1.Font.Style, GraphicsUnit.Pixel);
                    this.btnConvertVideo.Font = new Font(btnConvertVideo.Font.FontFamily, 15, btnConvertVideo.Font.Style, GraphicsUnit.Pixel);

                    // The grids' default cell fonts supply the family and style; only header cells
                    // are restyled, and data cells keep their size.
                    Font fntdgDownloadList = gvDownloadList.DefaultCellStyle.Font;
                    Font fntdgFiles = gvFiles.DefaultCellStyle.Font;

                    gvFiles.Columns[eFileGridCols.Filename.ToString()].HeaderCell.Style.Font = new Font(fntdgFiles.FontFamily, 15, fntdgFiles.Style, GraphicsUnit.Pixel);
                    gvFiles.Columns[eFileGridCols.Format.ToString()].HeaderCell.Style.Font = new Font(fntdgFiles.FontFamily, 15, fntdgFiles.Style, GraphicsUnit.Pixel);
                    gvFiles.Columns[eFileGridCols.Resolution.ToString()].HeaderCell.Style.Font = new Font(fntdgFiles.FontFamily, 15, fntdgFiles.Style, GraphicsUnit.Pixel);

                    gvDownloadList.Columns[eGridCols.Filename.ToString()].HeaderCell.Style.Font = new Font(fntdgDownloadList.FontFamily, 15, fntdgDownloadList.Style, GraphicsUnit.Pixel);
                    gvDownloadList.Columns[eGridCols.Format.ToString()].HeaderCell.Style.Font = new Font(fntdgDownloadList.FontFamily, 15, fntdgDownloadList.Style, GraphicsUnit.Pixel);
                    gvDownloadList.Columns[eGridCols.Resolution.ToString()].HeaderCell.Style.Font = new Font(fntdgDownloadList.FontFamily, 15, fntdgDownloadList.Style, GraphicsUnit.Pixel);
                    gvDownloadList.Columns[eGridCols.Status.ToString()].HeaderCell.Style.Font = new Font(fntdgDownloadList.FontFamily, 15, fntdgDownloadList.Style, GraphicsUnit.Pixel);
                    gvDownloadList.Columns[eGridCols.Progress.ToString()].HeaderCell.Style.Font = new Font(fntdgDownloadList.FontFamily, 15, fntdgDownloadList.Style, GraphicsUnit.Pixel);
                }
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("frmConverter", oException.Message, "frmConverter");
            }
        }

        /// <summary>
        /// Toggles the selected conversion. A running converter is cancelled and marked stopped; a
        /// converter in any other state in oDownloadList is restarted from zero. Completed
        /// converters sit in oCompleteList, which this loop does not search.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.gvDownloadList.SelectedRows.Count > 0)
                {
                    // A row without an Id cannot be matched to a converter, so it is deselected
                    // instead.
                    if (this.gvDownloadList.SelectedRows[0].Cells[eGridCols.Id.ToString()].Value != null)
                    {
                        string sUnique = this.gvDownloadList.SelectedRows[0].Cells[eGridCols.Id.ToString()].Value.ToString();
                        foreach (cVideoConvertor oDownload in oDownloadList)
                        {
                            if (oDownload.UniqueID == sUnique)
                            {
                                if (oDownload.ProgressState == eProgressState.eProgress)
                                {
                                    // State and status are set here at once, rather than waiting
                                    // for a progress event, so the buttons and status change as
                                    // soon as Stop is clicked.
                                    oDownload.Cancel = true;
                                    oDownload.ProgressState = eProgressState.eStopped;
                                    oDownload.Status = YouTubeDownloader.Properties.Resources.Conversion_Abort;

                                    // Resetting Progress to 0 makes CellPainting draw an empty bar
                                    // for this row.
                                    this.gvDownloadList.SelectedRows[0].Cells[eGridCols.Progress.ToString()].Value = 0;
                                    this.gvDownloadList.Refresh();
                                    SetButtonState(oDownload.ProgressState);
                                }
                                else
                                {
                                    // Cancel is reset before the restart so the flag left on by an
                                    // earlier stop does not carry over into the new run.
                                    oDownload.Cancel = false;
                                    oDownload.ProgressState = eProgressState.eProgress;
                                    oDownload.Status = YouTubeDownloader.Properties.Resources.Conversion_started;

                                    this.gvDownloadList.SelectedRows[0].Cells[eGridCols.Progress.ToString()].Value = 0;
                                    this.gvDownloadList.Refresh();
                                    SetButtonState(oDownload.ProgressState);
                                    oDownload.StartVideoConversion();
                                }
                                // UniqueIDs are fresh GUIDs, so the first match is the only one
                                // and the search can end here.
                                break;
                            }
                        }
                    }
                    else
                    {
                        this.gvDownloadList.SelectedRows[0].Selected = false;
                    }
                }
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("btnStop_Click", oException.Message, "frmConverter");
            }
        }

        /// <summary>
        /// Draws the Progress column (index 7) as a progress bar instead of text; header cells and
        /// empty cells are left to the grid's default painting.
        /// </summary>
        private void gvDownloadList_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1 && e.ColumnIndex == 7)
                {
                    if (e.Value != null)
                    {
                        Rectangle rect = e.CellBounds;
                        ProgressBarRenderer.DrawHorizontalBar(e.Graphics, rect);
                        // The fill width is the percentage times the cell width over 100: a value
                        // of 45 in a 200-pixel cell gives 45 × 2.0 = 90 pixels. The chunk
                        // rectangle is inset one pixel at the top and bottom.
                        int width = Convert.ToInt32(Convert.ToInt32(e.Value.ToString()) * ((double)rect.Width / 100));
                        ProgressBarRenderer.DrawHorizontalChunks(e.Graphics, new Rectangle(rect.X, rect.Y + 1, width, rect.Height - 2));
                        // Handled stops the grid from also painting the number over the bar.
                        e.Handled = true;
                    }
                }
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("gvDownloadList_CellPainting", oException.Message, "frmConverter");
            }
        }

        /// <summary>
        /// Decides which action buttons are enabled for the selected row by looking up its Id first
        /// in oDownloadList and then in oCompleteList.
        /// </summary>
        private void gvDownloadList_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // All four buttons start disabled, and SetButtonState turns back on only what the
                // state allows. SetButtonState never touches btnPauseResume outside eProgress, so
                // this reset is what keeps that button off in every other state.
                btnPauseResume.Enabled = btnStop.Enabled = btnRemove.Enabled = btnOpenFolder.Enabled = false;
                if (this.gvDownloadList.SelectedRows.Count > 0)
                {
                    if (this.gvDownloadList.SelectedRows[0].Cells[eGridCols.Id.ToString()].Value != null)
                    {
                        if (this.gvDownloadList.SelectedRows[0].Cells[eGridCols.Id.ToString()].Value != null)
                        {
                            string sID = this.gvDownloadList.SelectedRows[0].Cells[eGridCols.Id.ToString()].Value.ToString();
                            foreach (cVideoConvertor oDownload in oDownloadList)
                            {
                                if (oDownload.UniqueID == sID)
                                {
                                    SetButtonState(oDownload.ProgressState);
                                    break;
                                }
                            }

                            foreach (cVideoConvertor oDownload in oCompleteList)
                            {
                                if (oDownload.UniqueID == sID)
                                {
                                    SetButtonState(oDownload.ProgressState);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Deselecting raises SelectionChanged again, this time with no selection,
                        // which leaves all four buttons disabled.
                        this.gvDownloadList.SelectedRows[0].Selected = false;
                    }
                }
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("gvDownloadList_SelectionChanged", oException.Message, "frmConverter");
            }
        }

        /// <summary>
        /// Delegate type that SetButtonState uses to re-run itself on the UI thread.
        /// </summary>
        private delegate void delSetButtonState(eProgressState oState);

        /// <summary>
        /// Maps a converter state to whether Stop and Remove are enabled and to the Stop caption:
        /// "Stop" while running, "Start" otherwise. Open Folder is enabled for every state. A call
        /// from another thread is passed to the UI thread through a blocking Invoke.
        /// </summary>
        private void SetButtonState(eProgressState oState)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new delSetButtonState(SetButtonState), new object[] { oState });
                return;
            }
            try
            {
                switch (oState)
                {
                    // eNone: there is nothing to stop or restart yet, but the row can still be
                    // removed.
                    case eProgressState.eNone:
                        btnStop.Enabled = false;
                        btnStop.Text = YouTubeDownloader.Properties.Resources.Main_Stop;
                        btnRemove.Enabled = true;
                        break;
                    // A running conversion cannot be removed; it has to be stopped first.
                    case eProgressState.eProgress:
                        btnStop.Enabled = true;
                        btnStop.Text = YouTubeDownloader.Properties.Resources.Main_Stop;
                        btnPauseResume.Enabled = true;
                        btnRemove.Enabled = false;
                        break;
                    // Stopped and eError both allow a restart through the Start caption;
                    // eCompleted leaves Stop disabled.
                    case eProgressState.eStopped:
                        btnStop.Enabled = true;
                        btnStop.Text = YouTubeDownloader.Properties.Resources.Main_Start;
                        btnRemove.Enabled = true;
                        break;
                    case eProgressState.eCompleted:
                        btnStop.Enabled = false;
                        btnStop.Text = YouTubeDownloader.Properties.Resources.Main_Start;
                        btnRemove.Enabled = true;
                        break;
                    case eProgressState.eError:
                        btnStop.Enabled = true;
                        btnStop.Text = YouTubeDownloader.Properties.Resources.Main_Start;
                        btnRemove.Enabled = true;
                        break;
                }
                btnOpenFolder.Enabled = true;
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("SetButtonState", oException.Message, "frmConverter");
            }
        }

        /// <summary>
        /// Removes the selected grid row and its converter from whichever list holds it.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.gvDownloadList.SelectedRows.Count > 0)
                {
                    if (this.gvDownloadList.SelectedRows[0].Cells[eGridCols.Id.ToString()].Value != null)
                    {
                        string sUnique = this.gvDownloadList.SelectedRows[0].Cells[eGridCols.Id.ToString()].Value.ToString();
                        foreach (cVideoConvertor oDownload in oDownloadList)
                        {
                            if (oDownload.UniqueID == sUnique)
                            {
                                this.gvDownloadList.Rows.Remove(this.gvDownloadList.SelectedRows[0]);
                                // Breaking right after Remove matters, because continuing a
                                // foreach over a list that has just changed throws
                                // InvalidOperationException.
                                oDownloadList.Remove(oDownload);
                                break;
                            }
                        }

                        foreach (cVideoConvertor oDownload in oCompleteList)
                        {
                            if (oDownload.UniqueID == sUnique)
                            {
                                this.gvDownloadList.Rows.Remove(this.gvDownloadList.SelectedRows[0]);
                                oCompleteList.Remove(oDownload);
                                break;
                            }
                        }
                    }
                    else
                    {
                        this.gvDownloadList.SelectedRows[0].Selected = false;
                    }
                }
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("btnRemove_Click", oException.Message, "frmConverter");
            }
        }

        /// <summary>
        /// Passes the converter's DestinationPath to Process.Start, so the shell opens it with its
        /// default handler. Both lists are searched because finished converters have moved to
        /// oCompleteList.
        /// </summary>
        private void btnOpenFolder_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.gvDownloadList.SelectedRows.Count > 0)
                {
                    if (this.gvDownloadList.SelectedRows[0].Cells[eGridCols.Id.ToString()].Value != null)
                    {
                        string sUnique = this.gvDownloadList.SelectedRows[0].Cells[eGridCols.Id.ToString()].Value.ToString();
                        foreach (cVideoConvertor oDownload in oDownloadList)
                        {
                            if (oDownload.UniqueID == sUnique)
                            {
                                Process.Start(oDownload.DestinationPath);
                                break;
                            }
                        }

                        foreach (cVideoConvertor oDownload in oCompleteList)
                        {
                            if (oDownload.UniqueID == sUnique)
                            {
                                Process.Start(oDownload.DestinationPath);
                                break;
                            }
                        }
                    }
                    else
                    {
                        this.gvDownloadList.SelectedRows[0].Selected = false;
                    }
                }
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("btnOpenFolder_Click", oException.Message, "frmConverter");
            }
        }

        /// <summary>
        /// Shows the bundled header HTML, sets the form's title and header text, starts the
        /// header-fetch timer, and builds the format table that every Format combo uses.
        /// </summary>
        private void frmMain_Load(object sender, System.EventArgs e)
        {
            try
            {
                wbMiddleHeader.DocumentText = YouTubeDownloader.Properties.Resources.MiddleHeader;

                // Raises the process-wide limit on concurrent HTTP connections per host; the .NET
                // Framework default for client applications is 2.
                ServicePointManager.DefaultConnectionLimit = 100;

                this.Text = Program.sConverterTitle;
                lblHeader.Text = Program.sConverterProduct;
                // timer2 ticks every 1000 ms and keeps retrying the header fetch until one
                // succeeds.
                this.timer2.Enabled = true;

                oConversionFormat = new Dictionary<int, string>();
                // Key 0 means keep the original format; btnConvertVideo_Click turns it into
                // DoNotChangeFormat.
                oConversionFormat.Add(0, YouTubeDownloader.Properties.Resources.Main_SameAsoriginal);
                oConversionFormat.Add(1, "iPhone , iPad , iPod");
                oConversionFormat.Add(2, "Android");
                oConversionFormat.Add(3, "3GP");
                oConversionFormat.Add(4, "PSP");
                oConversionFormat.Add(5, "AVI");
                oConversionFormat.Add(6, "MP3");
                oConversionFormat.Add(7, "MP4");
                // The rest of the form uses the keys, not the list positions, so 8 must keep
                // meaning MOV and 9 must keep meaning MKV.
                oConversionFormat.Add(9, "MKV");
                oConversionFormat.Add(8, "MOV");
                oConversionFormat.Add(10, "WMV");
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("frmMain_Load", oException.Message, "frmConverter");
            }
        }
        #endregion

        #region WebBrowser related
        /// <summary>
        /// Runs on the worker thread started by timer2_Tick and begins an asynchronous download of
        /// the middle header page. The result arrives in wbTempMiddle_DownloadStringCompleted,
        /// which also clears bNavigatingMiddle.
        /// </summary>
        private void DoWork()
        {
            try
            {
                WebClient oWebClient1 = new WebClient();
                // Reload makes every attempt go to the server instead of being answered from the
                // cache, so retries see fresh content.
                System.Net.Cache.RequestCachePolicy cachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.Reload);
                oWebClient1.CachePolicy = cachePolicy;
                // The proxy address and port come from Program and apply to this client only.
                if (Program.bUseProxy)
                {
                    WebProxy oProxy = new WebProxy(Program.sAddress, Program.nPort);
                    oWebClient1.Proxy = oProxy;
                }

                oWebClient1.Headers[HttpRequestHeader.UserAgent] = "Mozilla/5.0";
                oWebClient1.UseDefaultCredentials = true;
                oWebClient1.Encoding = System.Text.Encoding.Default;
                // The completion handler is attached before the request starts so the result
                // cannot arrive unobserved.
                oWebClient1.DownloadStringCompleted += new DownloadStringCompletedEventHandler(wbTempMiddle_DownloadStringCompleted);

                oWebClient1.DownloadStringAsync(new System.Uri(Program.sMiddleHeaderUrl));
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("DoWork", oException.Message, "frmConverter");
            }
        }

        private delegate void delSetTempText(string sText);

        private void SetTempText(string sText)
        {
        }
        #endregion

        #region Timer Related
        /// <summary>
        /// Starts at most one fetch thread at a time: the flag is set here before the thread starts
        /// and is cleared only when the download completes.
        /// </summary>
        private void timer2_Tick(object sender, System.EventArgs e)
        {
            try
            {
                if (!bNavigatingMiddle)
                {
                    bNavigatingMiddle = true;
                    Thread oThread = new Thread(DoWork);
                    oThread.Start();
                }
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("timer2_Tick", oException.Message, "frmConverter");
            }
        }
        #endregion

        #region WebBrowser Event Handlers
        /// <summary>
        /// Clears the in-flight flag first. On success it stops the timer and rebuilds
        /// oRecommendUrlList from a hidden block in the page; on an error or a cancel the timer
        /// keeps running, so the next tick retries.
        /// </summary>
        private void wbTempMiddle_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                bNavigatingMiddle = false;
                if (e.Error == null && !e.Cancelled)
                {
                    this.timer2.Enabled = false;

                    string sBody = e.Result;

                    this.oRecommendUrlList.Clear();
                    // Singleline lets (.*?) cross line breaks, and the lazy match stops at the
                    // first later occurrence of the marker text, so group 1 holds the block's
                    // content.
                    string recommendpattern = "<div id=\"recommendedurls\" style=\"display:none\">(.*?)recommendedurls";
                    System.Text.RegularExpressions.Match recommendmatch =
                    System.Text.RegularExpressions.Regex.Match(sBody, recommendpattern,
                        System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
                    if (recommendmatch != null && (!String.IsNullOrEmpty(recommendmatch.Value)))
                    {
                        if (recommendmatch.Groups.Count > 1)
                        {
                            string sMatch = recommendmatch.Groups[1].Value;
                            if (!string.IsNullOrEmpty(sMatch))
                            {
                                // Each non-empty line of the block is one candidate entry.
                                string[] saSplit = sMatch.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string sSplit in saSplit)
                                {
                                    // Lines of 12 characters or fewer are skipped; a 13-character
                                    // line is the shortest one that still leaves text after
                                    // trimming.
                                    if (!string.IsNullOrEmpty(sSplit) && sSplit.Length > 12)
                                    {
                                        // Drops the first 5 and last 6 characters of each line: a
                                        // 20-character line keeps indexes 5 through 13, which is 9
                                        // characters.
                                        string sToAdd = sSplit.Substring(5, sSplit.Length - 11);
                                        this.oRecommendUrlList.Add(sToAdd);
                                    }
                                }
                            }
                        }
                    }

                    SetTempText(sBody);
                }
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("wbTempMiddle_DownloadStringCompleted", oException.Message, "frmConverter");
            }
        }

        /// <summary>
        /// Keeps the top header browser on about:blank or its own URL. Any other navigation is
        /// cancelled and handed to Process.Start, so the shell opens it with its default handler.
        /// </summary>
        private void wbTopHeader_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            try
            {
                if (e.Url.AbsoluteUri != "about:blank" && e.Url.AbsoluteUri != Program.sTopHeaderUrl)
                {
                    e.Cancel = true;
                    Process.Start(e.Url.AbsoluteUri);
                }
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("wbTopHeader_Navigating", oException.Message, "frmConverter");
            }
        }

        /// <summary>
        /// Lets wbMiddleHeader load its own URL and about:blank. Every other navigation is
        /// cancelled, and it is opened externally only if the target host contains an entry of
        /// oRecommendUrlList, ignoring case; otherwise the click does nothing.
        /// </summary>
        private void wbMiddleHeader_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            try
            {
                string sURL = e.Url.AbsoluteUri;
                if (!String.IsNullOrEmpty(sURL))
                {
                    sURL = sURL.ToLower();
                    // This compares the original, not lower-cased, AbsoluteUri with the configured
                    // URL, so this check is case-sensitive, while the about:blank check is not.
                    if (e.Url.AbsoluteUri == Program.sMiddleHeaderUrl)
                    {
                        return;
                    }
                    if (sURL == "about:blank")
                    {
                        return;
                    }

                    e.Cancel = true;
                    string sNavUrl = e.Url.Host;
                    if (!String.IsNullOrEmpty(sNavUrl))
                    {
                        sNavUrl = sNavUrl.ToLower();
                    }
                    foreach (string sRecommendUrl in oRecommendUrlList)
                    {
                        if (!String.IsNullOrEmpty(sRecommendUrl))
                        {
                            string sRecommendUrlTemp = sRecommendUrl.ToLower();
                            if (sNavUrl.Contains(sRecommendUrlTemp))
                            {
                                Process.Start(e.Url.AbsoluteUri);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("wbMiddleHeader_Navigating", oException.Message, "frmConverter");
            }
        }

        #endregion

        #region Context Menu Items and Events Handlers
        /// <summary>
        /// Shows and restores the form, then sets TopMost on and back to its earlier value so the
        /// window comes to the front without staying on top.
        /// </summary>
        private void ShowMe()
        {
            try
            {
                bool top = this.TopMost;
                this.Visible = true;
                this.WindowState = FormWindowState.Normal;
                this.TopMost = true;
                this.TopMost = top;
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("ShowMe", oException.Message, "frmConverter");
            }
        }

        private void showMeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowMe();
        }

        /// <summary>
        /// Application.Exit raises FormClosing, so a running conversion still brings up the prompt
        /// and can veto the exit.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bCloseFromContextMenu = true;
            Application.Exit();
        }

        /// <summary>
        /// Asks once, at the first running conversion found: Yes lets the close go on and No
        /// cancels it. With nothing running, the form closes without asking.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                foreach (cVideoConvertor oDownload in oDownloadList)
                {
                    if (oDownload.ProgressState == eProgressState.eProgress)
                    {
                        if (MessageBox.Show(YouTubeDownloader.Properties.Resources.Main_VideoDownloadProgressClose, Program.sApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            break;
                        }
                        else
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("frmMain_FormClosing", oException.Message, "frmConverter");
            }
        }

        /// <summary>
        /// Only a left double-click on the tray icon brings the window back.
        /// </summary>
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ShowMe();
            }
        }


        #endregion

        private void checkForUpdateToolStripMenuItem_Click(object sender, System.EventArgs e)
        {

        }



        /// <summary>
        /// Opens the settings dialog as a modal window owned by this form.
        /// </summary>
        private void mnuSettings_Click(object sender, System.EventArgs e)
        {
            try
            {
                frmSettings oSettings = new frmSettings();
                oSettings.ShowDialog(this);
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("mnuSettings_Click", oException.Message, "frmConverter");
            }
        }

        private void mnuSettingsSeperator1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Draws a one-pixel gray line across the top edge of the separator at its current
            // width.
            e.Graphics.DrawLine(new Pen(new SolidBrush(Color.FromArgb(157, 157, 157))), 0, 0, mnuSettingsSeperator1.Width, 0);
        }

        /// <summary>
        /// Adds one gvFiles row for each chosen file, sets its format to key 7 (MP4 in
        /// oConversionFormat), and binds the matching resolution list with key 0 selected.
        /// </summary>
        private void btnSelectFile_Click(object sender, System.EventArgs e)
        {
            try
            {
                openFileDialog1.CheckFileExists = true;
                openFileDialog1.CheckPathExists = true;
                openFileDialog1.Multiselect = true;
                openFileDialog1.SupportMultiDottedExtensions = true;
                // Clearing FileName keeps an earlier name from being filled in when the dialog
                // opens.
                openFileDialog1.FileName = String.Empty;

                if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (string sFile in openFileDialog1.FileNames)
                    {
                        if (!String.IsNullOrEmpty(sFile))
                        {
                            // A file that no longer exists when this loop runs is skipped.
                            if (System.IO.File.Exists(sFile))
                            {
                                // Increasing RowCount appends one empty row, so the new row is
                                // always at RowCount - 1.
                                this.gvFiles.RowCount++;
                                this.gvFiles.Rows[gvFiles.RowCount - 1].Cells[eFileGridCols.Filename.ToString()].Value = System.IO.Path.GetFileName(sFile);
                                this.gvFiles.Rows[gvFiles.RowCount - 1].Cells[eFileGridCols.Filepath.ToString()].Value = sFile;

                                DataGridViewComboBoxCell oComboBox2 = (DataGridViewComboBoxCell)this.gvFiles.Rows[gvFiles.RowCount - 1].Cells[eFileGridCols.Format.ToString()];
                                // Each combo cell gets its own BindingSource over the dictionary.
                                // ValueMember "key" makes the cell value the int key, and
                                // DisplayMember "value" shows the label.
                                oComboBox2.DataSource = new BindingSource(oConversionFormat, null);
                                oComboBox2.ValueMember = "key";
                                oComboBox2.DisplayMember = "value";
                                oComboBox2.Value = 7;

                                int nConversionFormat = 7;
                                Dictionary<int, string> oConversionFormatResolution = GetAppRes(nConversionFormat);

                                DataGridViewComboBoxCell oComboBox1 = (DataGridViewComboBoxCell)this.gvFiles.Rows[gvFiles.RowCount - 1].Cells[eFileGridCols.Resolution.ToString()];
                                oComboBox1.DataSource = new BindingSource(oConversionFormatResolution, null);
                                oComboBox1.ValueMember = "key";
                                oComboBox1.DisplayMember = "value";
                                // A one-entry list holds only the same-as-original choice, so the
                                // cell is locked to key 0; otherwise key 0 is preselected and the
                                // user can change it.
                                if (oConversionFormatResolution.Count == 1)
                                {
                                    oComboBox1.Value = 0;
                                    this.gvFiles.Rows[gvFiles.RowCount - 1].Cells[eFileGridCols.Resolution.ToString()].ReadOnly = true;
                                }
                                else
                                {
                                    oComboBox1.Value = 0;
                                    this.gvFiles.Rows[gvFiles.RowCount - 1].Cells[eFileGridCols.Resolution.ToString()].ReadOnly = false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("btnSelectFile_Click", oException.Message, "frmConverter");
            }
        }

        /// <summary>
        /// Builds the resolution choices for a format key. The list starts with key 0 as
        /// same-as-original and adds sizes according to the switch case; a format that no case
        /// matches gets only that one entry, and callers then lock the cell.
        /// </summary>
        private Dictionary<int, string> GetAppRes(int nConversionFormat)
        {
            Dictionary<int, string> oResult = new Dictionary<int, string>();
            oResult.Add(0, YouTubeDownloader.Properties.Resources.Main_SameAsoriginal);

            try
            {
                switch ((eConversonFormat)nConversionFormat)
                {
                    case eConversonFormat.eSame:
                        // The eSame list drops the same-as-original entry and gives key 0 to
                        // 176x144, so in this list key 0 is a real size.
                        oResult.Clear();
                        oResult.Add(0, "176x144" );
                        oResult.Add(1, "240x320" );
                        oResult.Add(2, "320x240" );
                        oResult.Add(3, "320x480" );
                        oResult.Add(4, "480x320" );
                        oResult.Add(5, "480x800" );
                        oResult.Add(6, "540x960" );
                        oResult.Add(7, "600×1024");
                        oResult.Add(8, "640x480" );
                        oResult.Add(9, "720x1280" );
                        oResult.Add(10, "800x480");
                        oResult.Add(11, "800x600");
                        oResult.Add(12, "800×1280" );
                        oResult.Add(13, "854x480");
                        oResult.Add(14, "960x540" );
                        oResult.Add(15, "1024x768" );
                        oResult.Add(16, "1080x1920" );
                        oResult.Add(17, "1280x720" );
                        oResult.Add(18, "1280x800");
                        oResult.Add(19, "1920x1080");
                        break;
                    // Keys here run from 4 down to 1, so key 1 is 640x480 in this list but 176x144
                    // in the shared list below; a resolution key means something only together
                    // with its format.
                    case eConversonFormat.eIphone: // IPhone | IPad | IPod
                        oResult.Add(4, "176x144" );
                        oResult.Add(3, "320x240" );
                        oResult.Add(2, "480x320" );
                        oResult.Add(1, "640x480" );
                        break;
                    // These case labels fall through to one shared list of 20 sizes, keyed 1 to
                    // 20.
                    case eConversonFormat.eAndroid: // Android
                    case eConversonFormat.eAVI: // AVI
                    case eConversonFormat.eMp4: // MP4
                    case eConversonFormat.eMov: // MOV
                    case eConversonFormat.eMkv: // MKV
                    case eConversonFormat.eWmv: // WMV
                        oResult.Add(1, "176x144" );
                        oResult.Add(2, "240x320" );
                        oResult.Add(3, "320x240" );
                        oResult.Add(4, "320x480" );
                        oResult.Add(5, "480x320" );
                        oResult.Add(6, "480x800" );
                        oResult.Add(7, "540x960" );
                        oResult.Add(8, "600×1024");
                        oResult.Add(9, "640x480" );
                        oResult.Add(10, "720x1280" );
                        oResult.Add(11, "800x480");
                        oResult.Add(12, "800x600");
                        oResult.Add(13, "800×1280" );
                        oResult.Add(14, "854x480");
                        oResult.Add(15, "960x540" );
                        oResult.Add(16, "1024x768" );
                        oResult.Add(17, "1080x1920" );
                        oResult.Add(18, "1280x720" );
                        oResult.Add(19, "1280x800");
                        oResult.Add(20, "1920x1080");
                        break;
                    case eConversonFormat.e3gp: // 3GP
                        oResult.Add(1, "176x144" );
                        oResult.Add(2, "256x192" );
                        oResult.Add(3, "352x240" );
                        oResult.Add(4, "352x288" );
                        break;
                    case eConversonFormat.ePSP: // PSP
                        oResult.Add(1, "320x240" );
                        oResult.Add(2, "320x480" );
                        break;
                }
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("GetAppRes", oException.Message, "frmConverter");
            }

            // If an exception is thrown, the partly filled dictionary is returned, so callers
            // always get at least the first entry.
            return oResult;
        }

        /// <summary>
        /// Unregistered users get a message and the registration dialog instead of a conversion.
        /// Otherwise each gvFiles row becomes a gvDownloadList row plus a started cVideoConvertor,
        /// and gvFiles is emptied afterwards.
        /// </summary>
        private void btnConvertVideo_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Program.bRegistered)
                {
                    MessageBox.Show(String.Format(YouTubeDownloader.Properties.Resources.Converter_NotAvailable, Program.sApplicationName),
                                    Program.sApplicationName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                        frmRegister oRegister = new frmRegister();
                        oRegister.ShowDialog(this);
                        return;
                }
                if (gvFiles.RowCount == 0)
                {
                    MessageBox.Show(YouTubeDownloader.Properties.Resources.Converter_SelectFiles,
                                    Program.sApplicationName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                    return;
                }
                // These four are declared outside the loop, so a row with no format value reuses
                // the previous row's format, label and resolution; only the two flags are reset
                // for each row.
                string sResolution = String.Empty;
                bool bChangeResolution = false;
                eConversonFormat eConversionFormat = eConversonFormat.eMp4;
                bool bChangeFormat = false;

                string sText = "No Change";

                foreach (DataGridViewRow oRow in this.gvFiles.Rows)
                {
                    bChangeFormat = false;
                    bChangeResolution = false;
                    string sGuid = String.Empty;
                    this.gvDownloadList.RowCount++;
                    this.gvDownloadList.Rows[gvDownloadList.RowCount - 1].Cells[eGridCols.Filename.ToString()].Value = oRow.Cells[eFileGridCols.Filename.ToString()].Value;
                    this.gvDownloadList.Rows[gvDownloadList.RowCount - 1].Cells[eGridCols.Filepath.ToString()].Value = oRow.Cells[eFileGridCols.Filepath.ToString()].Value;
                    // A new GUID for each row becomes the UniqueID that ties this grid row to its
                    // converter in every later lookup.
                    sGuid = Guid.NewGuid().ToString();
                    this.gvDownloadList.Rows[gvDownloadList.RowCount - 1].Cells[eGridCols.Id.ToString()].Value = sGuid;

                    if (oRow.Cells[eFileGridCols.Format.ToString()].Value != null) // Format
                    {
                        // The combo value is the boxed int key from oConversionFormat, and it is
                        // unboxed straight into the enum.
                        eConversionFormat = (eConversonFormat)oRow.Cells[eFileGridCols.Format.ToString()].Value;
                        sText = Convert.ToString(oRow.Cells[eFileGridCols.Format.ToString()].FormattedValue);
                        // Format key 0 sets the flag that is passed on as DoNotChangeFormat.
                        if ((int)eConversionFormat == 0)
                        {
                            bChangeFormat = true;
                        }
                        if (oRow.Cells[eFileGridCols.Resolution.ToString()].Value != null) // Resolution
                        {
                            // The converter receives the displayed text, not the key, such as
                            // "640x480"; for key 0 in most lists it is the localized
                            // same-as-original label.
                            sResolution = Convert.ToString(oRow.Cells[eFileGridCols.Resolution.ToString()].FormattedValue);
                            // Resolution key 0 sets DoNotChangeResolution only when the format key
                            // is not 0. For example, format 7 with resolution 0 sets the flag,
                            // while format 0 with resolution 0 does not, so the resolution text is
                            // passed as a size.
                            if (Convert.ToInt32(oRow.Cells[eFileGridCols.Resolution.ToString()].Value) == 0 && (int)eConversionFormat != 0)
                            {
                                bChangeResolution = true;
                            }
                        }
                    }

                    this.gvDownloadList.Rows[gvDownloadList.RowCount - 1].Cells[eGridCols.Format.ToString()].Value = sText;
                    this.gvDownloadList.Rows[gvDownloadList.RowCount - 1].Cells[eGridCols.Resolution.ToString()].Value = sResolution;

                    cVideoConvertor oVideoConvertor = new cVideoConvertor();
                    oVideoConvertor.UniqueID = sGuid;
                    // Output goes to Program.sLocation, and the source path is read back from the
                    // new row's hidden Filepath cell.
                    oVideoConvertor.DestinationPath = Program.sLocation;
                    oVideoConvertor.SelectedFileFullPath = Convert.ToString(this.gvDownloadList.Rows[gvDownloadList.RowCount - 1].Cells[eGridCols.Filepath.ToString()].Value);
                    oVideoConvertor.SelectedConversionFormat = eConversionFormat;
                    oVideoConvertor.SelectedResolution = sResolution;
                    oVideoConvertor.FFMpegPath = Program.sFFMPEGPath;
                    oVideoConvertor.DoNotChangeFormat = bChangeFormat;
                    oVideoConvertor.DoNotChangeResolution = bChangeResolution;
                    // The handlers are attached before StartVideoConversion so the first progress
                    // and exit events reach the grid.
                    oVideoConvertor.ProgressChanged += new cVideoConvertor.delProgressChanged(oVideoConvertor_ProgressChanged);
                    oVideoConvertor.ProcessExited += new cVideoConvertor.delProcessExited(oVideoConvertor_ProcessExited);
                    
                    // The converter is added to oDownloadList before it starts, so even a quick
                    // ProcessExited finds it there to move.
                    oDownloadList.Add(oVideoConvertor);
                    oVideoConvertor.StartVideoConversion();
                }
                this.gvFiles.Rows.Clear();
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("btnConvertVideo_Click", oException.Message, "frmConverter");
            }
        }

        /// <summary>
        /// Searches oCompleteList one entry at a time by UniqueID; returns false when the ID is
        /// absent or if the search throws.
        /// </summary>
        private bool IsAlreadyConverted(string sGuid)
        {
            bool bFound = false;
            try
            {
                foreach (cVideoConvertor oVideoConvertor in oCompleteList)
                {
                    if (oVideoConvertor.UniqueID == sGuid)
                    {
                        bFound = true;
                        break;
                    }
                }
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("IsAlreadyConverted", oException.Message, "frmConverter");
            }

            return bFound;
        }

        /// <summary>
        /// Moves a converter to oCompleteList only when it exited in eCompleted. Stopped or failed
        /// converters stay in oDownloadList, where btnStop_Click can restart them.
        /// </summary>
        private void oVideoConvertor_ProcessExited(object sender)
        {
            try
            {
                cVideoConvertor oVideoConvertor = (cVideoConvertor)sender;
                if (oVideoConvertor.ProgressState == eProgressState.eCompleted)
                {
                    oDownloadList.Remove(oVideoConvertor);
                    oCompleteList.Add(oVideoConvertor);
                }
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("oVideoConvertor_ProcessExited", oException.Message, "frmConverter");
            }
        }

        private delegate void delEnableDisableButton(bool bEnabled);

        /// <summary>
        /// Enables or disables file selection; a call from another thread is sent through Invoke to
        /// the UI thread.
        /// </summary>
        private void EnableDisableButton(bool bEnabled)
        {
            try
            {
                if (this.btnSelectFile.InvokeRequired)
                {
                    this.btnSelectFile.Invoke(new delEnableDisableButton(EnableDisableButton), new object[] { bEnabled });
                    return;
                }
                else
                {
                    this.btnSelectFile.Enabled = bEnabled;
                }
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("EnableDisableButton", oException.Message, "frmConverter");
            }
        }

        /// <summary>
        /// Finds the grid row whose Id equals the sender's UniqueID and updates its Progress and
        /// Status cells for the reported state. Progress values are read as percentages by
        /// gvDownloadList_CellPainting.
        /// </summary>
        private void oVideoConvertor_ProgressChanged(object sender, ProgressEventArgs oProgressEventArgs)
        {
            try
            {
                string sUniqueId = ((cVideoConvertor)sender).UniqueID;
                foreach (DataGridViewRow oRow in gvDownloadList.Rows)
                {
                    // Rows are added only in btnConvertVideo_Click, which always sets the Id cell
                    // before the converter starts.
                    if (oRow.Cells[eGridCols.Id.ToString()].Value.ToString() == sUniqueId)
                    {
                        switch (oProgressEventArgs.ProgressState)
                        {
                            case eProgressState.eNone:
                                break;
                            case eProgressState.eProgress:
                                oRow.Cells[eGridCols.Progress.ToString()].Value = oProgressEventArgs.Progress;
                                oRow.Cells[eGridCols.Status.ToString()].Value = YouTubeDownloader.Properties.Resources.Conversion_progress;
                                break;
                            case eProgressState.eCompleted:
                                oRow.Cells[eGridCols.Progress.ToString()].Value = 100;
                                oRow.Cells[eGridCols.Status.ToString()].Value = YouTubeDownloader.Properties.Resources.Conversion_completed;
                                break;
                            // On an error only the status text changes, and the bar keeps its last
                            // value.
                            case eProgressState.eError:
                                oRow.Cells[eGridCols.Status.ToString()].Value = oProgressEventArgs.ErrorText;
                                break;
                            case eProgressState.eStopped:
                                oRow.Cells[eGridCols.Status.ToString()].Value = YouTubeDownloader.Properties.Resources.Conversion_Abort;
                                break;
                            default:
                                break;
                        }
                        break;
                    }
                }
                // DoEvents processes pending messages so the changed cells repaint right away.
                Application.DoEvents();
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("oVideoConvertor_ProgressChanged", oException.Message, "frmConverter");
            }
        }

        /// <summary>
        /// An empty handler still counts as handling DataError, so the grid shows no default error
        /// dialog for bad cell values.
        /// </summary>
        private void gvDownloadList_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// When a Format combo (column 2) starts editing, hooks its SelectedIndexChanged so the
        /// resolution list follows the chosen format at once, instead of after the edit is
        /// committed.
        /// </summary>
        private void gvFiles_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                DataGridViewComboBoxEditingControl editingControl = (DataGridViewComboBoxEditingControl)e.Control;

                if (editingControl.EditingControlDataGridView.CurrentCell.ColumnIndex == 2)
                {
                    ComboBox comboBox = (ComboBox)e.Control;
                    // Removing before adding leaves a single subscription on the editing control
                    // instead of adding one more each time editing starts.
                    comboBox.SelectedIndexChanged -= new EventHandler(oCmbBox2_SelectedIndexChanged);
                    comboBox.SelectedIndexChanged += new EventHandler(oCmbBox2_SelectedIndexChanged);
                }
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("gvFiles_EditingControlShowing", oException.Message, "frmConverter");
            }
        }

        /// <summary>
        /// Rebuilds the Resolution combo of the edited row for the newly chosen format, selects key
        /// 0, and locks the cell when the list has only that entry. For example, a five-entry list
        /// leaves the cell editable with same-as-original selected.
        /// </summary>
        private void oCmbBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                DataGridViewComboBoxEditingControl editingControl = (DataGridViewComboBoxEditingControl)sender;
                if (editingControl.EditingControlDataGridView.CurrentCell.ColumnIndex == 2 && editingControl.SelectedItem != null)
                {
                    // SelectedItem is one KeyValuePair from the BindingSource over
                    // oConversionFormat, so Key is the format key.
                    KeyValuePair<int, string> oComboBoxSelectedValuePair = (KeyValuePair<int, string>)editingControl.SelectedItem;
                    int nRowIndex = editingControl.EditingControlRowIndex;
                    Dictionary<int, string> oConversionFormatResolution = GetAppRes(oComboBoxSelectedValuePair.Key);
                    DataGridViewComboBoxCell oComboBox1 = (DataGridViewComboBoxCell)this.gvFiles.Rows[nRowIndex].Cells[eFileGridCols.Resolution.ToString()];
                    oComboBox1.DataSource = new BindingSource(oConversionFormatResolution, null);
                    oComboBox1.ValueMember = "key";
                    oComboBox1.DisplayMember = "value";
                    if (oConversionFormatResolution.Count == 1)
                    {
                        oComboBox1.Value = 0;
                        this.gvFiles.Rows[nRowIndex].Cells[eFileGridCols.Resolution.ToString()].ReadOnly = true;
                    }
                    else
                    {
                        oComboBox1.Value = 0;
                        this.gvFiles.Rows[nRowIndex].Cells[eFileGridCols.Resolution.ToString()].ReadOnly = false;
                    }
                }
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("oCmbBox2_SelectedIndexChanged", oException.Message, "frmConverter");
            }
        }
        
        /// <summary>
        /// The member order fixes each column's index in gvDownloadList; Progress is index 7, which
        /// gvDownloadList_CellPainting checks.
        /// </summary>
        private enum eGridCols
        {
            Filename,
            Filepath,
            Duration,
            VideoSize,
            Format,
            Resolution,
            OutputSize,
            Progress,
            Status,
            Id
        }

        /// <summary>
        /// The member order fixes gvFiles column indexes: Format is 2 and Action is 4, which the
        /// editing and click handlers check.
        /// </summary>
        private enum eFileGridCols
        {
            Filename,
            Filepath,
            Format,
            Resolution,
            Action
        }

        /// <summary>
        /// Clicking the X button in column 4 removes that file row before any conversion starts.
        /// </summary>
        private void gvFiles_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 4)
                {
                    this.gvFiles.Rows.RemoveAt(e.RowIndex);
                }
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("gvFiles_CellContentClick", oException.Message, "frmConverter");
            }
        }

        /// <summary>
        /// Closing goes through frmMain_FormClosing, so running conversions still trigger the
        /// confirmation prompt.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("gvFiles_CellContentClick", oException.Message, "frmConverter");
            }
        }

        #region Dispose method
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the timers, tray icon, context menus and tooltip that
            // InitializeComponent creates with it, so disposing it releases them too.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Win Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConverter));
            YouTubeDownloader.BorderSettings borderSettings1 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings2 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings3 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings4 = new YouTubeDownloader.BorderSettings();
            this.btnPauseResume = new System.Windows.Forms.Button();
            this.gvDownloadList = new System.Windows.Forms.DataGridView();
            this.btnStop = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnOpenFolder = new System.Windows.Forms.Button();
            this.btnConvertVideo = new System.Windows.Forms.Button();
            this.btnSelectFile = new System.Windows.Forms.Button();
            this.wbMiddleHeader = new System.Windows.Forms.WebBrowser();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.checkForUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showMeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOptionsContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettingsSeperator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCheckForUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.tmrStartDownload = new System.Windows.Forms.Timer(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblHeader = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.gvFiles = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnClose = new YouTubeDownloader.Button3State();
            ((System.ComponentModel.ISupportInitialize)(this.gvDownloadList)).BeginInit();
            this.panel2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.mnuOptionsContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvFiles)).BeginInit();
            this.SuspendLayout();
            // 
            // btnPauseResume
            // 
            resources.ApplyResources(this.btnPauseResume, "btnPauseResume");
            this.btnPauseResume.Name = "btnPauseResume";
            this.btnPauseResume.UseVisualStyleBackColor = true;
            // 
            // gvDownloadList
            // 
            this.gvDownloadList.AllowUserToAddRows = false;
            this.gvDownloadList.AllowUserToDeleteRows = false;
            this.gvDownloadList.AllowUserToResizeRows = false;
            this.gvDownloadList.BackgroundColor = System.Drawing.Color.White;
            this.gvDownloadList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.gvDownloadList, "gvDownloadList");
            this.gvDownloadList.MultiSelect = false;
            this.gvDownloadList.Name = "gvDownloadList";
            this.gvDownloadList.RowHeadersVisible = false;
            this.gvDownloadList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvDownloadList.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.gvDownloadList_CellPainting);
            this.gvDownloadList.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gvDownloadList_DataError);
            this.gvDownloadList.SelectionChanged += new System.EventHandler(this.gvDownloadList_SelectionChanged);
            // 
            // btnStop
            // 
            resources.ApplyResources(this.btnStop, "btnStop");
            this.btnStop.Name = "btnStop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnRemove);
            this.panel2.Controls.Add(this.btnOpenFolder);
            this.panel2.Controls.Add(this.gvDownloadList);
            this.panel2.Controls.Add(this.btnPauseResume);
            this.panel2.Controls.Add(this.btnStop);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnOpenFolder
            // 
            resources.ApplyResources(this.btnOpenFolder, "btnOpenFolder");
            this.btnOpenFolder.Name = "btnOpenFolder";
            this.btnOpenFolder.UseVisualStyleBackColor = true;
            this.btnOpenFolder.Click += new System.EventHandler(this.btnOpenFolder_Click);
            // 
            // btnConvertVideo
            // 
            resources.ApplyResources(this.btnConvertVideo, "btnConvertVideo");
            this.btnConvertVideo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnConvertVideo.Name = "btnConvertVideo";
            this.btnConvertVideo.UseVisualStyleBackColor = true;
            this.btnConvertVideo.Click += new System.EventHandler(this.btnConvertVideo_Click);
            // 
            // btnSelectFile
            // 
            resources.ApplyResources(this.btnSelectFile, "btnSelectFile");
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.UseVisualStyleBackColor = true;
            this.btnSelectFile.Click += new System.EventHandler(this.btnSelectFile_Click);
            // 
            // wbMiddleHeader
            // 
            this.wbMiddleHeader.AllowWebBrowserDrop = false;
            resources.ApplyResources(this.wbMiddleHeader, "wbMiddleHeader");
            this.wbMiddleHeader.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbMiddleHeader.Name = "wbMiddleHeader";
            this.wbMiddleHeader.ScriptErrorsSuppressed = true;
            this.wbMiddleHeader.ScrollBarsEnabled = false;
            this.wbMiddleHeader.WebBrowserShortcutsEnabled = false;
            this.wbMiddleHeader.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.wbMiddleHeader_Navigating);
            // 
            // timer2
            // 
            this.timer2.Interval = 1000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // notifyIcon1
            // 
            resources.ApplyResources(this.notifyIcon1, "notifyIcon1");
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkForUpdateToolStripMenuItem,
            this.showMeToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // checkForUpdateToolStripMenuItem
            // 
            this.checkForUpdateToolStripMenuItem.Name = "checkForUpdateToolStripMenuItem";
            resources.ApplyResources(this.checkForUpdateToolStripMenuItem, "checkForUpdateToolStripMenuItem");
            this.checkForUpdateToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdateToolStripMenuItem_Click);
            // 
            // showMeToolStripMenuItem
            // 
            this.showMeToolStripMenuItem.Name = "showMeToolStripMenuItem";
            resources.ApplyResources(this.showMeToolStripMenuItem, "showMeToolStripMenuItem");
            this.showMeToolStripMenuItem.Click += new System.EventHandler(this.showMeToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // mnuOptionsContextMenu
            // 
            this.mnuOptionsContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSettings,
            this.mnuSettingsSeperator1,
            this.mnuCheckForUpdate});
            this.mnuOptionsContextMenu.Name = "contextMenuStrip1";
            resources.ApplyResources(this.mnuOptionsContextMenu, "mnuOptionsContextMenu");
            // 
            // mnuSettings
            // 
            this.mnuSettings.Name = "mnuSettings";
            resources.ApplyResources(this.mnuSettings, "mnuSettings");
            this.mnuSettings.Click += new System.EventHandler(this.mnuSettings_Click);
            // 
            // mnuSettingsSeperator1
            // 
            resources.ApplyResources(this.mnuSettingsSeperator1, "mnuSettingsSeperator1");
            this.mnuSettingsSeperator1.Name = "mnuSettingsSeperator1";
            this.mnuSettingsSeperator1.Paint += new System.Windows.Forms.PaintEventHandler(this.mnuSettingsSeperator1_Paint);
            // 
            // mnuCheckForUpdate
            // 
            this.mnuCheckForUpdate.Name = "mnuCheckForUpdate";
            resources.ApplyResources(this.mnuCheckForUpdate, "mnuCheckForUpdate");
            this.mnuCheckForUpdate.Click += new System.EventHandler(this.checkForUpdateToolStripMenuItem_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = global::YouTubeDownloader.Properties.Resources.top_gradient;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.lblHeader);
            this.panel1.Controls.Add(this.pictureBox2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(136)))), ((int)(((byte)(0)))), ((int)(((byte)(21)))));
            this.lblHeader.Name = "lblHeader";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Image = global::YouTubeDownloader.Properties.Resources.Vclogo;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // gvFiles
            // 
            this.gvFiles.AllowUserToAddRows = false;
            this.gvFiles.AllowUserToDeleteRows = false;
            this.gvFiles.AllowUserToResizeRows = false;
            this.gvFiles.BackgroundColor = System.Drawing.Color.White;
            this.gvFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.gvFiles, "gvFiles");
            this.gvFiles.MultiSelect = false;
            this.gvFiles.Name = "gvFiles";
            this.gvFiles.RowHeadersVisible = false;
            this.gvFiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvFiles.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.gvFiles_EditingControlShowing);
            this.gvFiles.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvFiles_CellContentClick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label1.Name = "label1";
            // 
            // btnClose
            // 
            this.btnClose.ControlId = 0;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderWidth = 0;
            borderSettings1.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings1.LeftBorderWidth = 0;
            borderSettings1.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings1.RightBorderWidth = 0;
            borderSettings1.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings1.TopBorderWidth = 0;
            this.btnClose.DisabledBorderSettings = borderSettings1;
            this.btnClose.DisabledFont = null;
            this.btnClose.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnClose.DisabledImage = null;
            this.btnClose.DownBackColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderWidth = 0;
            borderSettings2.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings2.LeftBorderWidth = 0;
            borderSettings2.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings2.RightBorderWidth = 0;
            borderSettings2.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings2.TopBorderWidth = 0;
            this.btnClose.DownBorderSettings = borderSettings2;
            this.btnClose.DownFont = null;
            this.btnClose.DownForecolor = System.Drawing.Color.Empty;
            this.btnClose.DownImage = global::YouTubeDownloader.Properties.Resources.close_btn_regnag;
            this.btnClose.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderWidth = 0;
            borderSettings3.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings3.LeftBorderWidth = 0;
            borderSettings3.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings3.RightBorderWidth = 0;
            borderSettings3.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings3.TopBorderWidth = 0;
            this.btnClose.HoverBorderSettings = borderSettings3;
            this.btnClose.HoverFont = null;
            this.btnClose.HoverForecolor = System.Drawing.Color.Empty;
            this.btnClose.HoverImage = global::YouTubeDownloader.Properties.Resources.close_btn_regnag;
            this.btnClose.LeftDisabledImage = null;
            this.btnClose.LeftDownImage = null;
            this.btnClose.LeftHoverImage = null;
            this.btnClose.LeftNormalImage = null;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            borderSettings4.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings4.BottomBorderWidth = 0;
            borderSettings4.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings4.LeftBorderWidth = 0;
            borderSettings4.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings4.RightBorderWidth = 0;
            borderSettings4.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings4.TopBorderWidth = 0;
            this.btnClose.NormalBorderSettings = borderSettings4;
            this.btnClose.NormalImage = global::YouTubeDownloader.Properties.Resources.close_btn_regnag;
            this.btnClose.ResizableButton = false;
            this.btnClose.RightDisabledImage = null;
            this.btnClose.RightDownImage = null;
            this.btnClose.RightHoverImage = null;
            this.btnClose.RightNormalImage = null;
            this.btnClose.TextHeight = 0F;
            this.btnClose.TextLeft = 0F;
            this.btnClose.TextTop = 0F;
            this.btnClose.TextWidth = 0F;
            this.btnClose.ThreePartImage = false;
            this.toolTip1.SetToolTip(this.btnClose, resources.GetString("btnClose.ToolTip"));
            this.btnClose.UseColorTransition = false;
            this.btnClose.UseCompatibleTextRendering = true;
            this.btnClose.UseDefaultAppearance = false;
            this.btnClose.UseTextHeight = false;
            this.btnClose.UseTextLeft = false;
            this.btnClose.UseTextTop = false;
            this.btnClose.UseTextWidth = false;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.WrapText = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmConverter
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.Controls.Add(this.label1);
            this.Controls.Add(this.gvFiles);
            this.Controls.Add(this.btnConvertVideo);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnSelectFile);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.wbMiddleHeader);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConverter";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.gvDownloadList)).EndInit();
            this.panel2.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.mnuOptionsContextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvFiles)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// A WebClient variant that sends every request as HEAD, so only the response headers come
        /// back, not the body.
        /// </summary>
        private class WebClientInherited : WebClient
        {
            protected override WebRequest GetWebRequest(Uri address)
            {
                WebRequest request = base.GetWebRequest(address);
                // Changing only Method after base.GetWebRequest keeps every other setting the base
                // client applied to the request.
                request.Method = "HEAD";
                return request;
            }
        }
       
    }
}
