/*
 * Sets up the main window's starting state. The constructor takes every caption, menu entry and
 * tooltip from the resource strings, builds the download grid's columns, and fills the
 * schedule-type and output-format choices. It also places images, fonts and text offsets on the
 * custom tab and button controls. It writes to static state on Program: it extends the two header
 * URLs with query parameters, adds the schedule types to Program.oScheduleTypeDict, and stores
 * this form in Program.oFrmMain. The grid columns and collections are created before the current
 * list and the registry schedules are loaded. Likewise, the image lists a language branch edits
 * are filled before that branch runs. All work after InitializeComponent sits in one try block, so
 * the first exception skips every later step and is only written to the error log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using Microsoft.Win32.TaskScheduler;
using System.Security.Principal;
using Microsoft.Win32;


using System.Net.NetworkInformation;
using System.Windows.Forms;   
   
    namespace YouTubeDownloader
{    
   
    public partial class frmMain : Form
    {
        /// <summary>
        /// Error log used by this form; its class name and logging switch are set at the start of
        /// the constructor.
        /// </summary>
        cErrorLog oErrorLog = new cErrorLog();
        /// <summary>
        /// All six grid colors start as Color.Empty and get real values in the constructor. The
        /// normal pair is copied from the grid's default row style, while the focus and selected
        /// pairs are fixed colors.
        /// </summary>
        Color oGridBackColorNormal = Color.Empty;
        Color oGridForeColorNormal = Color.Empty;
        Color oGridBackColorFocus = Color.Empty;
        Color oGridForeColorFocus = Color.Empty;
        Color oGridBackColorSelected = Color.Empty;
        Color oGridForeColorSelected = Color.Empty;

        public Dictionary<string, Image> oDictPathWiseImage = new Dictionary<string, Image>();// To store loaded images for dimentionalisation
        /// <summary>
        /// Lists of downloaders keyed by a string, beside a map from string ids to task-scheduler
        /// TaskDefinition objects; the constructor leaves both empty.
        /// </summary>
        Dictionary<string, List<VideoDownloader>> oScheduleWiseDownloads = new Dictionary<string, List<VideoDownloader>>();
        Dictionary<string, TaskDefinition> oScheduleIdWiseSchedule = new Dictionary<string, TaskDefinition>();


        /// <summary>
        /// These four flags all start true and the constructor does not change them.
        /// </summary>
        bool bPauseResumeDisabled = true;
        bool bStopDisabled = true;
        bool bRemoveDisabled = true;
        bool bOpenFolderDisabled = true;

        int nSafelimitForDownload = 50;
        /// <summary>
        /// -1 stands for no remembered row, because grid row indexes start at 0.
        /// </summary>
        int nLastSelectedRowIndex = -1;
        string sTempSelectedSubLang = string.Empty;


        /// <summary>
        /// InitializeComponent must run first so that every designer control exists before the
        /// steps below set its text, fonts or images.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();

            // This list is created outside the try block, so it exists even when a later setup
            // step throws.
            oRecommendUrlList = new List<String>();

            // DisableLogging is copied once here, so later changes to Program.DisableLogging do
            // not reach this log object.
            oErrorLog.ClassName = "frmMain";
            oErrorLog.DisableLogging = Program.DisableLogging;

            // Any exception from here to the end is caught at the bottom. Steps after the failing
            // one are skipped; for example, Program.oFrmMain then keeps its earlier value.
            try
            {
                StartGetLocation();

                // The normal colors are read from the grid's default row style, which
                // InitializeComponent has already configured.
                oGridBackColorNormal = gvDownloadList.RowsDefaultCellStyle.BackColor;
                oGridForeColorNormal = gvDownloadList.RowsDefaultCellStyle.ForeColor;

                oGridBackColorFocus = Color.AliceBlue;
                oGridForeColorFocus = Color.Black;

                // Selected rows use this fixed RGB color with black text, which stands apart from
                // the AliceBlue focus color.
                oGridBackColorSelected = Color.FromArgb(188, 222, 255);
                oGridForeColorSelected = Color.Black;

                this.Icon = Properties.Resources.fastVD;

                // The static header URLs are extended in place, each parameter joined with "&" and
                // no "?" added here. A base value of "u?a=1" with language "de" becomes
                // "u?a=1&lang=de&utm_source=...&utm_campaign=...". Because the change is made to
                // Program's static fields, every construction of this form appends the parameters
                // again.
                Program.sTopHeaderUrl = Program.sTopHeaderUrl + "&lang=" + Program.sLanguageCode + "&utm_source=" + Program.sSetupSource + "&utm_campaign=" + Program.sSetupCampaign;
                Program.sMiddleHeaderUrl = Program.sMiddleHeaderUrl + "&lang=" + Program.sLanguageCode + "&utm_source=" + Program.sSetupSource + "&utm_campaign=" + Program.sSetupCampaign;

                // The affiliate and sub id parameters are appended only when non-empty, after the
                // campaign parameter, with the affiliate id first.
                if (!String.IsNullOrEmpty(Program.sAffiliateId))
                {
                    Program.sTopHeaderUrl = Program.sTopHeaderUrl + "&p_affid=" + Program.sAffiliateId;
                    Program.sMiddleHeaderUrl = Program.sMiddleHeaderUrl + "&p_affid=" + Program.sAffiliateId;
                }

                if (!String.IsNullOrEmpty(Program.sSubId))
                {
                    Program.sTopHeaderUrl = Program.sTopHeaderUrl + "&subid=" + Program.sSubId;
                    Program.sMiddleHeaderUrl = Program.sMiddleHeaderUrl + "&subid=" + Program.sSubId;
                }

                // Dictionary.Add throws ArgumentException for a key that is already present.
                // Program.oScheduleTypeDict must therefore not yet hold 0, 1 or 2; otherwise the
                // rest of this setup is skipped and the exception is logged.
                Program.oScheduleTypeDict.Add(0, Properties.Resources.Schedule_None);
                Program.oScheduleTypeDict.Add(1, Properties.Resources.Schedule_Once);
                Program.oScheduleTypeDict.Add(2, Properties.Resources.Schedule_Daily);


                // The BindingSource exposes the dictionary's KeyValuePair entries, so the combo
                // shows each localized Value and returns the integer Key as SelectedValue. Setting
                // the members before DataSource lets the binding use them as soon as it is
                // attached.
                cmbScheduleType.DisplayMember = "Value";
                cmbScheduleType.ValueMember = "Key";

                cmbScheduleType.DataSource = new BindingSource(Program.oScheduleTypeDict, null);

                // Selects the first entry the binding lists, which fires the combo's
                // selection-change event like any other selection.
                cmbScheduleType.SelectedIndex = 0;

                // Output formats are plain strings, so code reading SelectedItem gets one of these
                // exact texts; index 0 makes "MP3" the default.
                cmbVideoFormat.Items.Add("MP3");
                cmbVideoFormat.Items.Add("AVI");
                cmbVideoFormat.Items.Add("3GP");
                cmbVideoFormat.Items.Add("MP4");
                cmbVideoFormat.Items.Add("MKV");
                cmbVideoFormat.Items.Add("MOV");
                cmbVideoFormat.Items.Add("WMV");

                cmbVideoFormat.SelectedIndex = 0;


                // Every caption, menu entry and link below is replaced with its localized resource
                // string, overriding whatever text the designer set.
                aboutToolStripMenuItem.Text = Properties.Resources.Main_aboutToolStripMenuItemText;
                btnConvertVideo.Text = Properties.Resources.Main_btnConvertVideoText;
                btnDownload.Text = Properties.Resources.Main_btnDownloadText;
                btnOpenFolder.Text = Properties.Resources.Main_btnOpenFolderText;
                btnPasteUrl.Text = Properties.Resources.Main_btnPasteUrlText;
                btnTabRegister.Text = Properties.Resources.Main_btnTabRegisterText;
                btnTabSettings.Text = Properties.Resources.Main_btnTabSettingsText;
                checkForUpdateToolStripMenuItem.Text = Properties.Resources.Main_checkForUpdateToolStripMenuItemText;
                chkAutoPasteUrl.Text = Properties.Resources.Main_chkAutoPasteUrlText;
                convertDownloadedVideoToolStripMenuItem.Text = Properties.Resources.Main_convertDownloadedVideoToolStripMenuItemText;
                exitToolStripMenuItem.Text = Properties.Resources.Main_exitToolStripMenuItemText;
                helpToolStripMenuItem.Text = Properties.Resources.Main_helpToolStripMenuItemText;
                mnuWebsite.Text = Properties.Resources.Main_Website;
                label1.Text = Properties.Resources.Main_label1Text;
                // The chained assignment gives label18 and lblVideoQualityUnreg the same text. The
                // tabAddUrl and lnkListAddVideoUrl pair further down works the same way.
                label18.Text = lblVideoQualityUnreg.Text = Properties.Resources.Main_label18Text;
                label3.Text = Properties.Resources.Main_label3Text;
                lblConvertVideoFormat.Text = Properties.Resources.Main_lblConvertVideoFormatText;
                lblMaxActiveDownloadLimit.Text = Properties.Resources.Main_lblMaxActiveDownloadLimitText;
                lblMaxActiveDownloadLimitTrial.Text = Properties.Resources.Main_lblMaxActiveDownloadLimitTrialText;
                lblResolution.Text = Properties.Resources.Main_lblResolutionText;
                lblSchedule.Text = Properties.Resources.Main_lblScheduleText;
                lblSchedule2.Text = Properties.Resources.Main_lblScheduleText;
                lblScheduleStatus.Text = Properties.Resources.Main_lblScheduleStatusText;
                // Provisional text only; further down it is replaced by the history-count format
                // filled with Program.nHistoryCount.
                lblVideoHistoryCount.Text = Properties.Resources.Main_lblVideoHistoryCountText;
                linkLabel1.Text = Properties.Resources.Main_linkLabel1Text;
                lnkChangeSchedule.Text = Properties.Resources.Main_lnkChangeScheduleText;
                lnkHelp.Text = Properties.Resources.Main_lnkHelpText;
                lnkRegisterNow.Text = Properties.Resources.Main_lnkRegisterNowText;
                btnTopRegisterNow.Text = Properties.Resources.Main_lnkRegisterNowText;
                lnkRegisterNow2.Text = Properties.Resources.Main_lnkRegisterNow2Text;
                lnkSettings2.Text = Properties.Resources.Main_lnkSettings2Text;
                lnkSupportedSites.Text = Properties.Resources.Main_lnkSupportedSitesText;
                lnkViewHistory.Text = Properties.Resources.Main_lnkViewHistoryText;
                lnlAbout.Text = Properties.Resources.Main_lnlAboutText;
                lnlConvert.Text = Properties.Resources.Main_lnlConvertText;
                mnuCheckForUpdate.Text = Properties.Resources.Main_mnuCheckForUpdateText;
                mnuHistory.Text = Properties.Resources.Main_mnuHistoryText;
                mnuScheduler.Text = Properties.Resources.Main_mnuSchedulerText;
                mnuSettings.Text = Properties.Resources.Main_mnuSettingsText;
                notifyIcon1.Text = Properties.Resources.Main_notifyIcon1Text;
                optAndroid.Text = Properties.Resources.Main_optAndroidText;
                optIphone.Text = Properties.Resources.Main_optIphoneText;
                lblBestAvailable.Text = Properties.Resources.Settings_BestAvailable;

                lbl8K.Text = Properties.Resources.Main_QualityHD4320;
                lbl4k.Text = Properties.Resources.Main_QualityHD2160;
                lblHd1080.Text = Properties.Resources.Main_optQHd1080Text;
                lblHD720.Text = Properties.Resources.Main_optQHD720Text;
                lblHighRes.Text = Properties.Resources.Main_QualityHD1440;
                lblLarge.Text = Properties.Resources.Main_optQLargeText;
                lblMedium.Text = Properties.Resources.Main_optQMediumText;
                lblSmall.Text = Properties.Resources.Main_optQSmallText;

                optSameAsOriginal.Text = Properties.Resources.Main_optSameAsOriginalText;
                registerToolStripMenuItem.Text = Properties.Resources.Main_registerToolStripMenuItemText;
                showMeToolStripMenuItem.Text = Properties.Resources.Main_showMeToolStripMenuItemText;
                supportedSitesToolStripMenuItem.Text = Properties.Resources.Main_supportedSitesToolStripMenuItemText;
                tabAddUrl.Text = lnkListAddVideoUrl.Text = Properties.Resources.Main_tabAddUrlText;
                tabDownloadList.Text = Properties.Resources.Main_tabDownloadListText;
                tabRecommended.Text = Properties.Resources.Main_tabRecommendedText;
                tabSearchResult.Text = Properties.Resources.Main_tabSearchResultText;
                btnTabRecord.Text = Properties.Resources.Main_tabRecordVideo;
                lblStartDate.Text = Properties.Resources.Schedule_Startdate;
                lblStartTime.Text = Properties.Resources.Schedule_starttime;
                lblSubtitle.Text = Properties.Resources.Main_Subtitle;

                mnuGridSelectAll.Text = Properties.Resources.Main_SelectAll;
                mnuGridClear.Text = Properties.Resources.Main_ClearSelection;
                mnuGridSelect.Text = Properties.Resources.Main_Select;
                mnuGridSelectCompleted.Text = Properties.Resources.Main_SelectCompleted;
                mnuGridSelectDownloading.Text = Properties.Resources.Main_StatusDownloadProgress;
                mnuGridSelectedPending.Text = Properties.Resources.Main_Pending;
                mnuGridSelectError.Text = Properties.Resources.Main_Error;
                mnuGridSelectPaused.Text = Properties.Resources.Main_StatusDownloadPaused;
                mnuGridSelectStopped.Text = Properties.Resources.Main_Stopped;
                mnuGridStop.Text = Properties.Resources.Main_Stop;
                // A single menu entry covers both verbs, shown as "Start / Resume" in the
                // localized texts.
                mnuGridPlayPause.Text = Properties.Resources.Main_Start + " / " + Properties.Resources.Main_Resume;
                mnuGridRemove.Text = Properties.Resources.Main_Remove;
                toolTip1.SetToolTip(btnPauseResume, Properties.Resources.Main_btnPauseResumeToolTip);
                toolTip1.SetToolTip(btnRemove, Properties.Resources.Main_btnRemoveToolTip);
                toolTip1.SetToolTip(btnStop, Properties.Resources.Main_btnStopToolTip);
                toolTip1.SetToolTip(btnSubmitError, Properties.Resources.Main_btnSubmitErrorToolTip);
                toolTip1.SetToolTip(btnSubmitFeedback, Properties.Resources.Main_btnSubmitFeedbackToolTip);

                // These tooltips copy each control's own caption, so they only show localized text
                // because the captions above were set first.
                toolTip1.SetToolTip(chkAutoPasteUrl, chkAutoPasteUrl.Text);
                toolTip1.SetToolTip(tabRecommended2, tabRecommended.Text);
                // SetToolTip on a control that already has a tooltip replaces it. btnSubmitError
                // and btnSubmitFeedback therefore end up with these ReportError texts, not the
                // ones set a few lines above.
                toolTip1.SetToolTip(btnSubmitError, Properties.Resources.ReportError_SubmitErrors);
                toolTip1.SetToolTip(btnSubmitFeedback, Properties.Resources.ReportError_SubmitFeedback);

                toolTip1.SetToolTip(btnTabSettings, btnTabSettings.Text);
                toolTip1.SetToolTip(btnDownload, btnDownload.Text);
                toolTip1.SetToolTip(lnlConvert, lnlConvert.Text);

                toolTip1.SetToolTip(lblResolution, lblResolution.Text);

                toolTip1.SetToolTip(tabAddUrl, tabAddUrl.Text);
                toolTip1.SetToolTip(tabDownloadList, tabDownloadList.Text);
                toolTip1.SetToolTip(tabRecommended, tabRecommended.Text);
                toolTip1.SetToolTip(tabSearchResult, tabSearchResult.Text);
                toolTip1.SetToolTip(btnTabRecord, btnTabRecord.Text);
                toolTip1.SetToolTip(btnTabRegister, btnTabRegister.Text);

                // Maps short resolution keys such as "hd720" to localized captions. Add rejects
                // duplicates, so each key may appear only once.
                oResolutionValue = new Dictionary<string, string>();
                oResolutionValue.Add("8k", Properties.Resources.Main_QualityHD4320);
                oResolutionValue.Add("4k", Properties.Resources.Main_QualityHD2160);
                oResolutionValue.Add("highres", Properties.Resources.Main_QualityHighRes);
                oResolutionValue.Add("hd1080", Properties.Resources.Main_QualityHD1080);
                oResolutionValue.Add("hd720", Properties.Resources.Main_QualityHD720);
                oResolutionValue.Add("large", Properties.Resources.Main_QualityLarge);
                oResolutionValue.Add("medium", Properties.Resources.Main_QualityMedium);
                oResolutionValue.Add("small", Properties.Resources.Main_QualitySmall);

                // Fresh, empty download and conversion collections. They exist before
                // LoadCurrentList and LoadVideoScheduleFromRegistry are called further down.
                oDownloadDict = new Dictionary<string, VideoDownloader>();
                oCompleteList = new List<VideoDownloader>();
                oDictConvertorList = new Dictionary<string, cVideoConvertor>();
                oConversionCompleteList = new Dictionary<string, cVideoConvertor>();

                // The checkbox column gets a custom header cell whose CheckedChanged event is
                // routed to oCell_CheckedChanged.
                DataGridViewCheckBoxColumn oCheckBoxColumn = new DataGridViewCheckBoxColumn();
                DataGridViewHeaderCheckBoxCell oCell = new DataGridViewHeaderCheckBoxCell();
                oCell.CheckedChanged += oCell_CheckedChanged;
                oCheckBoxColumn.HeaderCell = oCell;

                oCheckBoxColumn.Name = "colCheck";
                oCheckBoxColumn.HeaderText = "";

                // The add order fixes the column indexes: colCheck 0, VideoUrl 1, Quality 2,
                // VideoTitle 3, ImagePath 4, nSize 5, Downloaded 6, Progress 7, Status 8, Id 9.
                // The Hindi branch below sets header fonts by these numbers, so inserting or
                // reordering a column here shifts which headers it changes.
                gvDownloadList.Columns.Add(oCheckBoxColumn);
                gvDownloadList.Columns.Add("VideoUrl", Properties.Resources.History_colVideoUrl);
                gvDownloadList.Columns.Add("Quality", Properties.Resources.History_colQuality);
                gvDownloadList.Columns.Add("VideoTitle", Properties.Resources.History_colVideoTitle);
                // The only header given a literal instead of a resource string; the column is
                // hidden just below.
                gvDownloadList.Columns.Add("ImagePath", "Image Path");
                gvDownloadList.Columns.Add("nSize", Properties.Resources.History_colSize);
                gvDownloadList.Columns.Add("Downloaded", Properties.Resources.History_colDownloaded);
                gvDownloadList.Columns.Add("Progress", Properties.Resources.History_colProgress);
                gvDownloadList.Columns.Add("Status", Properties.Resources.History_colStatus);
                gvDownloadList.Columns.Add("Id", Properties.Resources.History_colId);

                // These five columns stay hidden, but their cells still hold values that can be
                // read by column name. Visible columns are the checkbox, title, size, progress and
                // status.
                gvDownloadList.Columns["VideoUrl"].Visible = false;
                gvDownloadList.Columns["Id"].Visible = false;
                gvDownloadList.Columns["ImagePath"].Visible = false;
                gvDownloadList.Columns["Quality"].Visible = false;
                gvDownloadList.Columns["Downloaded"].Visible = false;

                // Set the width for the columns...
                gvDownloadList.Columns["VideoTitle"].Width = 335;
                // With AutoSizeMode None a column keeps the width set here. VideoTitle and
                // Progress are not switched to None, so they follow the grid's own sizing mode.
                gvDownloadList.Columns["colCheck"].Width = 30;
                gvDownloadList.Columns["colCheck"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

                // Set the readonly property of the columns
                gvDownloadList.Columns["VideoUrl"].ReadOnly = true;
                // Every data column is read-only; colCheck is left out, so its checkbox remains
                // editable by the user.
                gvDownloadList.Columns["Quality"].ReadOnly = true;
                gvDownloadList.Columns["VideoTitle"].ReadOnly = true;
                gvDownloadList.Columns["ImagePath"].ReadOnly = true;
                gvDownloadList.Columns["nSize"].ReadOnly = true;
                gvDownloadList.Columns["Downloaded"].ReadOnly = true;
                gvDownloadList.Columns["Progress"].ReadOnly = true;
                gvDownloadList.Columns["Status"].ReadOnly = true;
                gvDownloadList.Columns["Id"].ReadOnly = true;

                // Set the width for the columns
                gvDownloadList.Columns["nSize"].Width = 80;
                // Downloaded gets a width although it is hidden; Progress gets 140 pixels but
                // keeps the grid's auto-size mode.
                gvDownloadList.Columns["Downloaded"].Width = 70;
                gvDownloadList.Columns["Progress"].Width = 140;
                gvDownloadList.Columns["Status"].Width = 150;

                gvDownloadList.Columns["nSize"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                gvDownloadList.Columns["Downloaded"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                gvDownloadList.Columns["Status"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

                // Selected cells use the same AliceBlue/Black pair as the focus colors stored
                // above.
                gvDownloadList.DefaultCellStyle.SelectionBackColor = Color.AliceBlue;
                gvDownloadList.DefaultCellStyle.SelectionForeColor = Color.Black;

                // The user cannot drag the checkbox or progress column to a different width.
                gvDownloadList.Columns["colCheck"].Resizable = DataGridViewTriState.False;
                gvDownloadList.Columns["Progress"].Resizable = DataGridViewTriState.False;

                // Runs only after the columns exist and the download collections have been
                // created, then the stored schedules are loaded.
                LoadCurrentList();

                LoadVideoScheduleFromRegistry();

                // Program.nHistoryCount fills the placeholder of the localized history format.
                lblVideoHistoryCount.Text = String.Format(Properties.Resources.Main_VideoHistory, Program.nHistoryCount);

                // Application.ProductVersion is the product version of the running assembly,
                // inserted into the localized version format.
                lblVersion.Text = string.Format(Properties.Resources.Main_VersionString, Application.ProductVersion);

                // The form is published to Program only after the grid and lists are ready. Code
                // that reads Program.oFrmMain before this point sees its previous value.
                Program.oFrmMain = this;



                BorderSettings oFrmMainBorder = new BorderSettings();

                oFrmMainBorder.BottomBorderColor = Color.FromArgb(69, 131, 234);
                oFrmMainBorder.LeftBorderColor = Color.FromArgb(69, 131, 234);
                oFrmMainBorder.RightBorderColor = Color.FromArgb(69, 131, 234);
                oFrmMainBorder.TopBorderColor = Color.FromArgb(69, 131, 234);


                oFrmMainBorder.BottomBorderWidth = 1;
                oFrmMainBorder.LeftBorderWidth = 1;
                oFrmMainBorder.RightBorderWidth = 1;
                oFrmMainBorder.TopBorderWidth = 1;


                ImageSettings oSettingsImage = new ImageSettings { ImageNormal = Properties.Resources.search_icon, ImageTop = 8, ImageLeft = 23 };


                // Each tab or button gets an image with pixel offsets from its top-left corner.
                // The Polish branch below edits AdvancedImageSettings[0] of tabAddUrl and
                // btnTabRegister, so these adds must come before it.
                oSettingsImage = new ImageSettings { ImageNormal = Properties.Resources.add_video_url, ImageTop = 6, ImageLeft = 9 };
                tabAddUrl.AdvancedImageSettings.Add(oSettingsImage);

                oSettingsImage = new ImageSettings { ImageNormal = Properties.Resources.download_url, ImageTop = 6, ImageLeft = 9 };
                tabDownloadList.AdvancedImageSettings.Add(oSettingsImage);

                oSettingsImage = new ImageSettings { ImageNormal = Properties.Resources.search_result, ImageTop = 6, ImageLeft = 9 };
                tabSearchResult.AdvancedImageSettings.Add(oSettingsImage);

                oSettingsImage = new ImageSettings { ImageNormal = Properties.Resources.rec_tab_icon, ImageTop = 6, ImageLeft = 9 };
                btnTabRecord.AdvancedImageSettings.Add(oSettingsImage);

                oSettingsImage = new ImageSettings { ImageNormal = Properties.Resources.Recommended_Star, ImageTop = 6, ImageLeft = 5 };
                tabRecommended2.AdvancedImageSettings.Add(oSettingsImage);

                oSettingsImage = new ImageSettings { ImageNormal = Properties.Resources.down_arrow, ImageTop = 13, ImageLeft = 76 };
                btnTabSettings.AdvancedImageSettings.Add(oSettingsImage);

                // The open-folder button also receives a separate ImageDisabled bitmap next to its
                // normal image.
                oSettingsImage = new ImageSettings { ImageNormal = Properties.Resources.open_folder, ImageTop = 0, ImageLeft = 3, ImageDisabled = Properties.Resources.open_folder_dis };
                btnOpenFolder.AdvancedImageSettings.Add(oSettingsImage);

                oSettingsImage = new ImageSettings { ImageNormal = Properties.Resources.register_key1, ImageTop = 6, ImageLeft = 9 };
                btnTabRegister.AdvancedImageSettings.Add(oSettingsImage);

                // Set to fit the text on download button in any language

                int nWidthExtraForSpring = 35; // Created space between text & button

                // The text is measured with the current font, and the loop shrinks the font by one
                // pixel until text plus the 35-pixel gap fits the button. For example, with a
                // 150-pixel button and 130 pixels of text, 165 > 150, so it shrinks until the text
                // measures at most 115. Each new Font is in pixels, so a point-based starting font
                // changes unit on the first step. A size reaching zero makes the Font constructor
                // throw, and the catch below logs that.
                SizeF textSize = btnDownload.CreateGraphics().MeasureString(btnDownload.Text, btnDownload.Font);

                while (textSize.Width + nWidthExtraForSpring > btnDownload.Width)
                {
                    btnDownload.Font = new Font(btnDownload.Font.FontFamily, btnDownload.Font.Size - 1, btnDownload.Font.Style, GraphicsUnit.Pixel);
                    textSize = btnDownload.CreateGraphics().MeasureString(btnDownload.Text, btnDownload.Font);
                }

                // The remaining free width is split to center icon and text. For example, 150 -
                // (108 + 35) = 7, which integer division halves to 3: the icon sits at 3 and the
                // text starts at 38. A result of zero stays zero, and a negative one is clamped to
                // 0 so the icon starts at the left edge.
                int nLeft = btnDownload.Width - Convert.ToInt32(textSize.Width + nWidthExtraForSpring);

                if (nLeft > 0)
                {
                    nLeft = nLeft / 2;
                }
                else if (nLeft < 0)
                {
                    nLeft = 0;
                }

                oSettingsImage = new ImageSettings { ImageNormal = Properties.Resources.download_icon, ImageTop = 9, ImageLeft = nLeft };
                btnDownload.AdvancedImageSettings.Add(oSettingsImage);

                // The text starts 35 pixels right of the icon's left edge, so the icon-to-text
                // spacing stays fixed whatever centering offset was computed.
                btnDownload.TextLeft = nLeft + nWidthExtraForSpring;



                // The flag button gets its border and arrow images now; the flag itself is chosen
                // by language below and added last.
                oSettingsImage = new ImageSettings { ImageNormal = Properties.Resources.flag_border, ImageTop = 6, ImageLeft = 0 };
                btnFlag.AdvancedImageSettings.Add(oSettingsImage);

                oSettingsImage = new ImageSettings { ImageNormal = Properties.Resources.down_arrow, ImageTop = 12, ImageLeft = 31 };
                btnFlag.AdvancedImageSettings.Add(oSettingsImage);

                // The English flag is the default: a language code that matches no branch keeps it
                // and gets no font or offset changes.
                var Bitmap = Properties.Resources.flag_en;
                // Codes are compared with exact, case-sensitive equality, so "EN" or "zh-Hans"
                // would fall through to the default. Each branch picks a flag, and some also
                // resize fonts or move text to fit longer or larger translations.
                if (Program.sLanguageCode == "en")
                {
                    btnTabSettings.TextLeft = 20;
                    Bitmap = Properties.Resources.flag_en;
                }
                else if (Program.sLanguageCode == "da")
                {
                    Bitmap = Properties.Resources.flag_da;
                }
                else if (Program.sLanguageCode == "nl")
                {
                    Bitmap = Properties.Resources.flag_nl;

                }
                else if (Program.sLanguageCode == "fi")
                {
                    Bitmap = Properties.Resources.flag_fi;

                }
                else if (Program.sLanguageCode == "fr")
                {
                    Bitmap = Properties.Resources.flag_fr;

                }
                else if (Program.sLanguageCode == "de")
                {
                    // For German, only the settings tab caption shrinks, to 11 pixels.
                    btnTabSettings.Font = new Font(btnTabSettings.Font.FontFamily, 11, btnTabSettings.Font.Style, GraphicsUnit.Pixel);
                    Bitmap = Properties.Resources.flag_de;

                }
                else if (Program.sLanguageCode == "it")
                {
                    Bitmap = Properties.Resources.flag_it;

                }
                else if (Program.sLanguageCode == "no")
                {
                    Bitmap = Properties.Resources.flag_no;
                }
                else if (Program.sLanguageCode == "pt")
                {
                    Bitmap = Properties.Resources.flag_ptpt;
                }
                else if (Program.sLanguageCode == "es")
                {
                    Bitmap = Properties.Resources.flag_es;
                }
                else if (Program.sLanguageCode == "sv")
                {
                    Bitmap = Properties.Resources.flag_sv;
                }

                else if (Program.sLanguageCode == "ru")
                {
                    // Russian uses 11 pixels for the open-folder button and 10 for the second
                    // register link. The quality labels get 12 pixels, with family and style taken
                    // from the matching option controls rather than from the labels themselves.
                    btnOpenFolder.Font = new Font(btnOpenFolder.Font.FontFamily, 11, btnOpenFolder.Font.Style, GraphicsUnit.Pixel);
                    lnkRegisterNow2.Font = new Font(lnkRegisterNow2.Font.FontFamily, 10, lnkRegisterNow2.Font.Style, GraphicsUnit.Pixel);
                    lblBestAvailable.Font = new Font(optQBestAvailable.Font.FontFamily, 12, optQBestAvailable.Font.Style, GraphicsUnit.Pixel);
                    lbl8K.Font = new Font(optQ8K.Font.FontFamily, 12, optQ8K.Font.Style, GraphicsUnit.Pixel);
                    lbl4k.Font = new Font(optQ4K.Font.FontFamily, 12, optQ4K.Font.Style, GraphicsUnit.Pixel);
                    lblHd1080.Font = new Font(optQHd1080.Font.FontFamily, 12, optQHd1080.Font.Style, GraphicsUnit.Pixel);
                    lblHD720.Font = new Font(optQHD720.Font.FontFamily, 12, optQHD720.Font.Style, GraphicsUnit.Pixel);
                    lblHighRes.Font = new Font(optQHighRes.Font.FontFamily, 12, optQHighRes.Font.Style, GraphicsUnit.Pixel);
                    lblLarge.Font = new Font(optQLarge.Font.FontFamily, 12, optQLarge.Font.Style, GraphicsUnit.Pixel);
                    lblMedium.Font = new Font(optQMedium.Font.FontFamily, 12, optQMedium.Font.Style, GraphicsUnit.Pixel);
                    lblSmall.Font = new Font(optQSmall.Font.FontFamily, 12, optQSmall.Font.Style, GraphicsUnit.Pixel);
                    Bitmap = Properties.Resources.flag_ru;
                }
                else if (Program.sLanguageCode == "ja")
                {
                    btnTabSettings.TextLeft = 40;
                    Bitmap = Properties.Resources.flag_ja;
                }
                else if (Program.sLanguageCode == "zh-CHS")
                {
                    Bitmap = Properties.Resources.flag_zhcn;
                }
                else if (Program.sLanguageCode == "zh-CHT")
                {
                    Bitmap = Properties.Resources.flag_zhtw;
                }
                else if (Program.sLanguageCode == "hi")
                {
                    Bitmap = Properties.Resources.flag_hi;

                    // Hindi enlarges most captions to 15 pixels and a few to 16, including the
                    // form's own Font. Child controls that do not set their own font inherit that
                    // value.
                    btnOpenFolder.Font = new Font(btnOpenFolder.Font.FontFamily, 15, btnOpenFolder.Font.Style, GraphicsUnit.Pixel);
                    lnkRegisterNow2.Font = new Font(lnkRegisterNow2.Font.FontFamily, 15, lnkRegisterNow2.Font.Style, GraphicsUnit.Pixel);
                    optQBestAvailable.Font = new Font(optQBestAvailable.Font.FontFamily, 15, optQBestAvailable.Font.Style, GraphicsUnit.Pixel);
                    lnlAbout.Font = new Font(lnlAbout.Font.FontFamily, 15, lnlAbout.Font.Style, GraphicsUnit.Pixel);
                    lnkHelp.Font = new Font(lnkHelp.Font.FontFamily, 15, lnkHelp.Font.Style, GraphicsUnit.Pixel);
                    lnkSupportedSites.Font = new Font(lnkSupportedSites.Font.FontFamily, 15, lnkSupportedSites.Font.Style, GraphicsUnit.Pixel);
                    lblVideoQualityUnreg.Font = new Font(lblVideoQualityUnreg.Font.FontFamily, 16, lblVideoQualityUnreg.Font.Style, GraphicsUnit.Pixel);
                    this.Font = new Font(this.Font.FontFamily, 15, this.Font.Style, GraphicsUnit.Pixel);
                    lblConvertVideoFormat.Font = new Font(lblConvertVideoFormat.Font.FontFamily, 15, lblConvertVideoFormat.Font.Style, GraphicsUnit.Pixel);
                    lblResolution.Font = new Font(lblResolution.Font.FontFamily, 15, lblResolution.Font.Style, GraphicsUnit.Pixel);
                    lblSchedule.Font = new Font(lblSchedule.Font.FontFamily, 15, lblSchedule.Font.Style, GraphicsUnit.Pixel);
                    lblSchedule2.Font = new Font(lblSchedule2.Font.FontFamily, 15, lblSchedule2.Font.Style, GraphicsUnit.Pixel);
                    lblScheduleStatus.Font = new Font(lblScheduleStatus.Font.FontFamily, 15, lblScheduleStatus.Font.Style, GraphicsUnit.Pixel);
                    lblMaxActiveDownloadLimit.Font = new Font(lblMaxActiveDownloadLimit.Font.FontFamily, 15, lblMaxActiveDownloadLimit.Font.Style, GraphicsUnit.Pixel);
                    lblMaxActiveDownloadLimitTrial.Font = new Font(lblMaxActiveDownloadLimitTrial.Font.FontFamily, 15, lblMaxActiveDownloadLimitTrial.Font.Style, GraphicsUnit.Pixel);
                    lblRegistrationStatus.Font = new Font(lblRegistrationStatus.Font.FontFamily, 15, lblRegistrationStatus.Font.Style, GraphicsUnit.Pixel);
                    lnkChangeSchedule.Font = new Font(lnkChangeSchedule.Font.FontFamily, 15, lnkChangeSchedule.Font.Style, GraphicsUnit.Pixel);
                    lnkListAddVideoUrl.Font = new Font(lnkListAddVideoUrl.Font.FontFamily, 15, lnkListAddVideoUrl.Font.Style, GraphicsUnit.Pixel);
                    lnkRegisterNow.Font = new Font(lnkRegisterNow.Font.FontFamily, 15, lnkRegisterNow.Font.Style, GraphicsUnit.Pixel);
                    lnkRegisterNow2.Font = new Font(lnkRegisterNow2.Font.FontFamily, 15, lnkRegisterNow2.Font.Style, GraphicsUnit.Pixel);
                    lnkSettings2.Font = new Font(lnkSettings2.Font.FontFamily, 15, lnkSettings2.Font.Style, GraphicsUnit.Pixel);
                    lnkViewHistory.Font = new Font(lnkViewHistory.Font.FontFamily, 15, lnkViewHistory.Font.Style, GraphicsUnit.Pixel);
                    lnlConvert.Font = new Font(lnlConvert.Font.FontFamily, 15, lnlConvert.Font.Style, GraphicsUnit.Pixel);
                    label1.Font = new Font(label1.Font.FontFamily, 16, label1.Font.Style, GraphicsUnit.Pixel);
                    label3.Font = new Font(label3.Font.FontFamily, 15, label3.Font.Style, GraphicsUnit.Pixel);
                    label18.Font = new Font(label18.Font.FontFamily, 15, label18.Font.Style, GraphicsUnit.Pixel);
                    lblVideoHistoryCount.Font = new Font(lblVideoHistoryCount.Font.FontFamily, 15, lblVideoHistoryCount.Font.Style, GraphicsUnit.Pixel);

                    // Indexes 3, 8, 7 and 5 are the VideoTitle, Status, Progress and nSize
                    // headers, the visible text columns, following the add order above.
                    Font oFont = gvDownloadList.DefaultCellStyle.Font;
                    gvDownloadList.Columns[3].HeaderCell.Style.Font = new Font(oFont.FontFamily, 15, oFont.Style, GraphicsUnit.Pixel);
                    gvDownloadList.Columns[8].HeaderCell.Style.Font = new Font(oFont.FontFamily, 15, oFont.Style, GraphicsUnit.Pixel);
                    gvDownloadList.Columns[7].HeaderCell.Style.Font = new Font(oFont.FontFamily, 15, oFont.Style, GraphicsUnit.Pixel);
                    gvDownloadList.Columns[5].HeaderCell.Style.Font = new Font(oFont.FontFamily, 15, oFont.Style, GraphicsUnit.Pixel);

                    convertDownloadedVideoToolStripMenuItem.Font = new Font(convertDownloadedVideoToolStripMenuItem.Font.FontFamily, 15, convertDownloadedVideoToolStripMenuItem.Font.Style, GraphicsUnit.Pixel);
                    registerToolStripMenuItem.Font = new Font(registerToolStripMenuItem.Font.FontFamily, 15, registerToolStripMenuItem.Font.Style, GraphicsUnit.Pixel);
                    supportedSitesToolStripMenuItem.Font = new Font(supportedSitesToolStripMenuItem.Font.FontFamily, 15, supportedSitesToolStripMenuItem.Font.Style, GraphicsUnit.Pixel);
                    aboutToolStripMenuItem.Font = new Font(aboutToolStripMenuItem.Font.FontFamily, 15, aboutToolStripMenuItem.Font.Style, GraphicsUnit.Pixel);
                    helpToolStripMenuItem.Font = new Font(helpToolStripMenuItem.Font.FontFamily, 15, helpToolStripMenuItem.Font.Style, GraphicsUnit.Pixel);
                    checkForUpdateToolStripMenuItem.Font = new Font(checkForUpdateToolStripMenuItem.Font.FontFamily, 15, checkForUpdateToolStripMenuItem.Font.Style, GraphicsUnit.Pixel);
                    showMeToolStripMenuItem.Font = new Font(showMeToolStripMenuItem.Font.FontFamily, 15, showMeToolStripMenuItem.Font.Style, GraphicsUnit.Pixel);
                    exitToolStripMenuItem.Font = new Font(exitToolStripMenuItem.Font.FontFamily, 15, exitToolStripMenuItem.Font.Style, GraphicsUnit.Pixel);
                    mnuCheckForUpdate.Font = new Font(mnuCheckForUpdate.Font.FontFamily, 15, mnuCheckForUpdate.Font.Style, GraphicsUnit.Pixel);
                    mnuHistory.Font = new Font(mnuHistory.Font.FontFamily, 15, mnuHistory.Font.Style, GraphicsUnit.Pixel);
                    mnuScheduler.Font = new Font(mnuScheduler.Font.FontFamily, 15, mnuScheduler.Font.Style, GraphicsUnit.Pixel);
                    mnuSettings.Font = new Font(mnuSettings.Font.FontFamily, 15, mnuSettings.Font.Style, GraphicsUnit.Pixel);

                    lblStartDate.Font = new Font(lblStartDate.Font.FontFamily, 15, lblStartDate.Font.Style, GraphicsUnit.Pixel);
                    lblStartTime.Font = new Font(lblStartTime.Font.FontFamily, 15, lblStartTime.Font.Style, GraphicsUnit.Pixel);
                    cmbScheduleType.Font = new Font(cmbScheduleType.Font.FontFamily, 15, cmbScheduleType.Font.Style, GraphicsUnit.Pixel);
                    // The top register button is made 17 pixels tall with a 12-pixel font and its
                    // text starting 10 pixels in.
                    btnTopRegisterNow.Height = 17;

                    btnTopRegisterNow.TextLeft = 10;
                    btnTopRegisterNow.Font = new Font(btnTopRegisterNow.Font.FontFamily, 12, btnTopRegisterNow.Font.Style, GraphicsUnit.Pixel);

                }
                else if (Program.sLanguageCode == "tr")
                {
                    Bitmap = Properties.Resources.flag_tr;
                    // Turkish shrinks the add-url and search tab captions to 12 pixels and the
                    // same-as-original option to 11.
                    tabAddUrl.Font = new Font(tabAddUrl.Font.FontFamily, 12, tabAddUrl.Font.Style, GraphicsUnit.Pixel);
                    tabSearchResult.Font = new Font(tabSearchResult.Font.FontFamily, 12, tabSearchResult.Font.Style, GraphicsUnit.Pixel);
                    optSameAsOriginal.Font = new Font(optSameAsOriginal.Font.FontFamily, 11, optSameAsOriginal.Font.Style, GraphicsUnit.Pixel);
                }
                else if (Program.sLanguageCode == "pl")
                {
                    Bitmap = Properties.Resources.flag_pl;

                    // Polish moves the add-url tab icon to 4 and its text to 28 with a width of
                    // 115, and the register tab icon to 1 with text at 22 and width 123. Both use
                    // the image entries added above at index 0.
                    tabAddUrl.AdvancedImageSettings[0].ImageLeft = 4;
                    tabAddUrl.TextLeft = 28;
                    tabAddUrl.TextWidth = 115;

                    btnTabRegister.AdvancedImageSettings[0].ImageLeft = 1;
                    btnTabRegister.TextLeft = 22;
                    btnTabRegister.TextWidth = 123;
                }

                // Every language item shares one click handler. The fourth argument sets the
                // item's Name (mnuEnglish, mnuDanish, ...), which identifies the item, and the
                // list order is the same whatever the current language.
                mnuLanguage.Items.Add(new ToolStripMenuItem("English", Properties.Resources.flag_en, new EventHandler(mnuLanguageItem_Click), "mnuEnglish"));
                mnuLanguage.Items.Add(new ToolStripMenuItem("Dansk (Danish)", Properties.Resources.flag_da, new EventHandler(mnuLanguageItem_Click), "mnuDanish"));
                mnuLanguage.Items.Add(new ToolStripMenuItem("Nederlands (Dutch)", Properties.Resources.flag_nl, new EventHandler(mnuLanguageItem_Click), "mnuDutch"));

                ToolStripMenuItem oItem;
                oItem = new ToolStripMenuItem("हिंदी (Hindi)", Properties.Resources.flag_hi, new EventHandler(mnuLanguageItem_Click), "mnuHindi");
                // Font(FontFamily, float) measures in points, unlike the pixel fonts above; the
                // 12-point size applies only to the Hindi menu item.
                oItem.Font = new Font(oItem.Font.FontFamily, 12);
                mnuLanguage.Items.Add(oItem);

                mnuLanguage.Items.Add(new ToolStripMenuItem("Suomi (Finnish)", Properties.Resources.flag_fi, new EventHandler(mnuLanguageItem_Click), "mnuFinish"));
                mnuLanguage.Items.Add(new ToolStripMenuItem("Français (French)", Properties.Resources.flag_fr, new EventHandler(mnuLanguageItem_Click), "mnuFrench"));
                mnuLanguage.Items.Add(new ToolStripMenuItem("Deutsch (German)", Properties.Resources.flag_de, new EventHandler(mnuLanguageItem_Click), "mnuGerman"));
                mnuLanguage.Items.Add(new ToolStripMenuItem("Italiano (Italian)", Properties.Resources.flag_it, new EventHandler(mnuLanguageItem_Click), "mnuItalian"));
                mnuLanguage.Items.Add(new ToolStripMenuItem("Norsk (Norwegian)", Properties.Resources.flag_no, new EventHandler(mnuLanguageItem_Click), "mnuNorwegian"));
                mnuLanguage.Items.Add(new ToolStripMenuItem("Português (Portuguese)", Properties.Resources.flag_ptpt, new EventHandler(mnuLanguageItem_Click), "mnuPortuguese"));
                mnuLanguage.Items.Add(new ToolStripMenuItem("Español (Spanish)", Properties.Resources.flag_es, new EventHandler(mnuLanguageItem_Click), "mnuSpanish"));
                mnuLanguage.Items.Add(new ToolStripMenuItem("Svenska (Swedish)", Properties.Resources.flag_sv, new EventHandler(mnuLanguageItem_Click), "mnuSwedish"));
                mnuLanguage.Items.Add(new ToolStripMenuItem("русский (Russian)", Properties.Resources.flag_ru, new EventHandler(mnuLanguageItem_Click), "mnuRussian"));
                mnuLanguage.Items.Add(new ToolStripMenuItem("日本語 (Japanese)", Properties.Resources.flag_ja, new EventHandler(mnuLanguageItem_Click), "mnuJapanese"));
                mnuLanguage.Items.Add(new ToolStripMenuItem("简体中文 (Chinese-Simplified)", Properties.Resources.flag_zhcn, new EventHandler(mnuLanguageItem_Click), "mnuChineseSimplified"));
                mnuLanguage.Items.Add(new ToolStripMenuItem("中國傳統的 (Chinese-Traditional)", Properties.Resources.flag_zhtw, new EventHandler(mnuLanguageItem_Click), "mnuChineseTraditional"));
                mnuLanguage.Items.Add(new ToolStripMenuItem("Türkçe (Turkish)", Properties.Resources.flag_tr, new EventHandler(mnuLanguageItem_Click), "mnuTurkish"));
                mnuLanguage.Items.Add(new ToolStripMenuItem("Polskie (Polish)", Properties.Resources.flag_pl, new EventHandler(mnuLanguageItem_Click), "mnuPolish"));
                // The flag picked by the language branch becomes the button's third image, placed
                // at 2 pixels from the left and 8 from the top.
                oSettingsImage = new ImageSettings { ImageNormal = Bitmap, ImageTop = 8, ImageLeft = 2 };
                btnFlag.AdvancedImageSettings.Add(oSettingsImage);

                // The update schedule is created inside the same try block, so a failure there is
                // only logged and skips the random generator setup after it.
                Program.CreateUpdateSchedule();
                // DateTime.Now.Millisecond gives a seed from 0 to 999 only, so two generators
                // seeded within the same millisecond produce identical sequences.
                oRandomNumber = new Random(DateTime.Now.Millisecond);

            }
            catch (Exception ex)
            {
                // Only the exception message is written, tagged "frmMain". The form still opens
                // with whatever setup finished before the exception.
                oErrorLog.Write("frmMain", ex.Message);
            }
        }
    }
}
