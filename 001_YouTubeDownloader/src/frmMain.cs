/*
 * Holds the state of the main window: string-keyed dictionaries and a list of VideoDownloader and
 * cVideoConvertor objects, three single VideoDownloader slots, boolean flags, integer tick
 * counters and the form's controls. Two timers are System.Threading.Timer, and every other Timer
 * field is a System.Windows.Forms.Timer, so their callbacks run on different threads. The
 * collection, Random and timer fields have no initializers, so they stay null until assigned and
 * any earlier access throws NullReferenceException. Only bNavigating, nAvqTickCount,
 * bAvqTimerEnabled, bSearching and nRemainingDiff get explicit starting values here.
 */
namespace YouTubeDownloader
{
    using CustomControls;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class frmMain : Form
    {
        /// <summary>
        /// A string key maps to at most one VideoDownloader. Dictionary.Add throws
        /// ArgumentException on a repeated key, while the indexer silently replaces the earlier
        /// downloader, so the call used decides what happens with duplicates.
        /// </summary>
        private Dictionary<string, VideoDownloader> oDownloadDict;
        /// <summary>
        /// Unlike the dictionaries, this List keeps insertion order and accepts the same
        /// VideoDownloader more than once. Nothing in the type stops an object from being in this
        /// list and in oDownloadDict at the same time.
        /// </summary>
        private List<VideoDownloader> oCompleteList;
        /// <summary>
        /// This and oConversionCompleteList have the same key and value types, so a cVideoConvertor
        /// can be moved from one to the other under the same key. The same duplicate-key behaviour
        /// as oDownloadDict applies.
        /// </summary>
        private Dictionary<string, cVideoConvertor> oDictConvertorList;
        private Dictionary<string, cVideoConvertor> oConversionCompleteList;
        private Dictionary<string, string> oResolutionValue;
        private bool bCloseFromContextMenu;
        /// <summary>
        /// This map and oConversionFormatResolution are keyed by int, so a lookup of an absent int
        /// throws KeyNotFoundException through the indexer unless TryGetValue or ContainsKey is
        /// used.
        /// </summary>
        private Dictionary<int, string> oConversionFormat;
        private Dictionary<int, string> oConversionFormatResolution;
        /// <summary>
        /// Three separate VideoDownloader slots rather than a collection, each null until set. Code
        /// that reads them has to check each slot for null on its own.
        /// </summary>
        private VideoDownloader oVideoDownloaderPendingFirst;
        private VideoDownloader oVideoDownloaderPendingSecond;
        private VideoDownloader oVideoDownloaderPendingThird;
        private List<string> oRecommendUrlList;
        private bool bAutostartminimized;
        private bool bShowDialogUpdated;
        private bool bFormShown;
        private bool bUpdateChecked;

        /// <summary>
        /// A single shared Random instance. On .NET Framework, a Random made with no seed takes its
        /// seed from the tick count, so instances created moments apart give identical sequences,
        /// which reusing one instance avoids. Random is not thread-safe, so calls from a
        /// System.Threading.Timer callback must not overlap calls from the UI thread.
        /// </summary>
        public Random oRandomNumber;
        public bool bMaximized;
        private double nCurrentLeft;
        private double nCurrentTop;
        private bool bSelectedSubLangChanged;
        private bool bUpdatingGridRows;
        private int nResumeButtonState;
        /// <summary>
        /// Set to false explicitly, which is the same as the default for a bool field.
        /// </summary>
        private bool bNavigating = false;
        /// <summary>
        /// A System.Threading.Timer runs its callback on a thread-pool thread, not the UI thread,
        /// so the callback must go through Invoke or BeginInvoke to touch any control of this form.
        /// Keeping it in a field holds a reference that stops the timer from being
        /// garbage-collected while it is meant to run.
        /// </summary>
        private System.Threading.Timer tmrAvq15;
        /// <summary>
        /// Starts at 900 rather than zero, unlike the other tick counters, which begin at the int
        /// default of 0.
        /// </summary>
        private int nAvqTickCount = 900;
        private bool bAvqTimerEnabled = false;
        private bool bNavigatingMiddle;
        private bool bInsideDownloadTime;
        /// <summary>
        /// Also a System.Threading.Timer, so the same thread-pool and Invoke rules as for tmrAvq15
        /// apply to its callback.
        /// </summary>
        private System.Threading.Timer tmrStopTimer;
        private bool bSearching = false;
        /// <summary>
        /// These int counters start at 0. Each tick that adds 1 stays in range for int.MaxValue
        /// ticks before it wraps to a negative value in unchecked arithmetic.
        /// </summary>
        private int nTickCount;
        private int nWiseTickCount;
        private int nComboTickCount;
        private int nFreememorytickcount;
        private int nMessageTickCount;
        private List<string> oRecommendUrlListMessage;
        /// <summary>
        /// Starts at 0, the int default, stated explicitly.
        /// </summary>
        private int nRemainingDiff = 0;
        private IContainer components;
        /// <summary>
        /// Button3State and the other custom control types come from the CustomControls namespace
        /// imported above, not from Windows Forms.
        /// </summary>
        private Button3State btnDownload;
        private Label label1;
        private TextBox txtVideoUrl;
        private Button3State btnPauseResume;
        private DataGridView gvDownloadList;
        private Button3State btnStop;
        private Button3State btnPasteUrl;
        private Panel pMainContainer;
        private Panel pDownloadList;
        private Button3State btnRemove;
        private Button3State btnOpenFolder;
        private LinkLabel linkLabel1;
        private WebBrowser wbMiddleHeader;
        private PictureBox pictureBox1;
        /// <summary>
        /// Timer here resolves to System.Windows.Forms.Timer, because System.Windows.Forms is the
        /// only imported namespace that contains a Timer type. Its Tick event runs on the UI
        /// thread, so handlers can change controls directly, but a slow handler blocks the window.
        /// </summary>
        private Timer timer1;
        private Timer timer2;
        private NotifyIcon notifyIcon1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem showMeToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem checkForUpdateToolStripMenuItem;
        private ContextMenuStrip mnuOptionsContextMenu;
        private ToolStripMenuItem mnuCheckForUpdate;
        private ToolStripMenuItem mnuSettings;
        private ToolStripMenuItem mnuHistory;
        private ToolStripSeparator mnuSettingsSeperator1;
        private ToolStripMenuItem scheduleToolStripMenuItem;
        private Timer tmrStartDownload;
        private WebBrowser webBrowser1;
        private ToolStripSeparator mnuSettingsSeperator2;
        private ToolStripMenuItem registerToolStripMenuItem;
        private Label lblVersion;
        private Label lblRegistrationStatus;
        private ToolStripMenuItem mnuScheduler;
        private Timer tmrRegister;
        private Panel panel3;
        private PictureBox picLogo;
        private cCustomColorButton btnConvertVideo;
        private Timer tmrFfmpeg;
        private Timer tmrHide;
        private Timer tmrUpdate;
        private WebBrowser wbTopHeader;
        private Panel pnlSearch;
        private Panel pConvert;
        private Label lblResolution;
        private ComboBox cmbConvFormatRes;
        private RadioButton optAndroid;
        private RadioButton optSameAsOriginal;
        private RadioButton optIphone;
        private Label label9;
        private TabButton3State tabAddUrl;
        private TabButton3State tabDownloadList;
        private TabButton3State tabSearchResult;
        private Button3State btnTabRegister;
        private Button3State tabRecommended;
        private Button3State btnTabSettings;
        private Panel panel5;
        private Label label10;
        private Label label13;
        private Label label12;
        private Label label11;
        private CheckBox chkAutoPasteUrl;
        private Label label14;
        private Label label15;
        private FlowLayoutPanel flpLocked;
        private Label label3;
        private LinkLabel lnkRegisterNow;
        private PictureBox pbConvertSchedule;
        private PictureBox pbConvertFormat;
        private PictureBox pbConvertResolution;
        private Label lblConvertVideoFormat;
        private Label lblSchedule;
        private Panel pBottomPanel;
        private Panel panel2;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label16;
        private ToolTip toolTip1;
        private Panel pnlMulidownloadTrial;
        private LinkLabel lnkRegisterNow2;
        private Label lblMaxActiveDownloadLimitTrial;
        private PictureBox pictureBox2;
        private Panel pnlMultidownloadRegistered;
        private LinkLabel lnkSettings2;
        private Label lblMaxActiveDownloadLimit;
        private PictureBox pictureBox3;
        private Panel pSearchResult;
        /// <summary>
        /// Written with the full namespace even though CustomControls is imported, which names the
        /// same type as cSearchResult alone.
        /// </summary>
        private CustomControls.cSearchResult SearchResultControl;
        private Label pbResIcon;
        private Label label18;
        private PictureBox pictureBox4;
        private FlowLayoutPanel pnlVideoQuality;
        private RadioButton optQLarge;
        private RadioButton optQBestAvailable;
        private RadioButton optQSmall;
        private RadioButton optQHighRes;
        private RadioButton optQHD720;
        private RadioButton optQHd1080;
        private RadioButton optQMedium;
        private LinkLabel lnkViewHistory;
        private Panel pBottom;
        private Label label17;
        private Label label19;
        private Label label20;
        private FlowLayoutPanel flowLayoutPanel1;
        private LinkLabel lnlAbout;
        private Label label21;
        private LinkLabel lnkHelp;
        private Label label22;
        private LinkLabel lnkSupportedSites;
        private ToolStripMenuItem supportedSitesToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem convertDownloadedVideoToolStripMenuItem;
        private ToolStripSeparator mnusettingseperator3;
        private LinkLabel lnlConvert;
        private Panel pDownloadListButtonBack;
        private Label label25;
        private Label lblDownloadCount;
        private Panel pHistory;
        private Label lblVideoHistoryCount;
        private PictureBox pictureBox5;
        private Button3State btnSubmitFeedback;
        private Button3State btnSubmitError;
        private LinkLabel lnkListAddVideoUrl;
        private Panel pnlEmptyVideoList;
        private Panel panel1;
        private Button3State btnFlag;
        private ContextMenuStrip mnuLanguage;
        private FlowLayoutPanel flowLayoutPanel2;
        private FlowLayoutPanel flowLayoutPanel3;
        private Label lblVideoQualityUnreg;
        private Timer tmrFreeKey;
        private Timer tmrOffer;
        private Timer tmrPendingDownload;
        private Timer tmrUpdated;
        private Timer tmrGpOffer;
        private Label label23;
        private Label label24;
        private Label label26;
        private Panel panel6;
        private Button3State btnMinimize;
        private Button3State btnClose;
        private Label label27;
        private Label lblTopRegistered;
        private Label lblTopUnregistered;
        private Button3State btnTopRegisterNow;
        private Button3State btnDaysRemaining;
        private Label label2;
        private Timer tmrWiseoffer;
        private Label lblScheduleStatus;
        private Label pbSetSchedule;
        private LinkLabel lnkChangeSchedule;
        private FlowLayoutPanel flowLayoutPanel4;
        private Label lblSchedule2;
        private ComboBox cmbScheduleType;
        private Label lblStartDate;
        private DateTimePicker dtStartDate;
        private Label lblStartTime;
        private DateTimePicker dtStartTime;
        /// <summary>
        /// Another System.Windows.Forms.Timer, so its Tick handler runs on the UI thread like
        /// timer1's, unlike tmrAvq15 and tmrStopTimer.
        /// </summary>
        private Timer tmrIndividualDownload;
        private ToolStripMenuItem mnuWebsite;
        private Timer tmrComboOffer;
        private Timer tmrFreeMemory;
        private ContextMenuStrip mnuContextGrid;
        private ToolStripMenuItem mnuGridSelectAll;
        private ToolStripMenuItem mnuGridClear;
        private ToolStripMenuItem mnuGridSelect;
        private ToolStripMenuItem mnuGridSelectError;
        private ToolStripMenuItem mnuGridSelectCompleted;
        private ToolStripMenuItem mnuGridSelectDownloading;
        private ToolStripMenuItem mnuGridSelectedPending;
        private ToolStripMenuItem mnuGridSelectPaused;
        private ToolStripMenuItem mnuGridSelectStopped;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem mnuGridPlayPause;
        private ToolStripMenuItem mnuGridStop;
        private ToolStripMenuItem mnuGridRemove;
        private Timer tmrMessage;
        private RadioButton optQ8K;
        private RadioButton optQ4K;
        private Label lblBestAvailable;
        private Label lbl8K;
        private Label lbl4k;
        private Label lblHighRes;
        private Label lblHd1080;
        private Label lblHD720;
        private Label lblLarge;
        private Label lblMedium;
        private Label lblSmall;
        private Button3State btnTabRecord;
        private Button3State tabRecommended2;
        private Panel panel4;
        private RadioButton optOther;
        private ComboBox cmbVideoFormat;
        private PictureBox pbSubtitle;
        /// <summary>
        /// CheckedComboBox is a custom type, not a standard Windows Forms control, so its selection
        /// API is whatever that type defines.
        /// </summary>
        private CheckedComboBox cmbSubtitle;
        private Label lblSubtitle;
        private Button3State btnMaximize;
        private Button3State btnRestore;
    }
}
