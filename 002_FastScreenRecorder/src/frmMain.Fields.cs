using System.Collections.Generic;
using NAudio.CoreAudioApi;
using NAudio.Lame;
using NAudio.Wave;

namespace FastScreenRecorder
{
    partial class frmMain
    {
        #region Designer fields
        /// <summary>The components (timer, menus, tooltip) that InitializeComponent creates.</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Disposes the components with the form.</summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false (finalizer) the managed components are left alone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private Button3State btnClose;
        private Button3State btnFullScrOption;
        private Button3State btnMicOptions;
        private Button3State btnMicrophoneBtn;
        private Button3State btnMicrophoneIcon;
        private Button3State btnMinimize;
        private Button3State btnPresetResolution;
        private Button3State btnRecordBtn;
        private Button3State btnRecordIcon;
        private Button3State btnSettings;
        private Button3State btnSpeakerBtn;
        private Button3State btnSpeakerIcon;
        private Button3State btnSpeakerOptions;
        private Button3State btnStopRecIcon;
        private System.Windows.Forms.CheckBox chkRecordMouse;
        private System.Windows.Forms.CheckBox chkShowCountDown;
        private System.Windows.Forms.CheckBox chkStop;
        private System.Windows.Forms.ComboBox comboBoxChannels;
        private System.Windows.Forms.ComboBox comboBoxSampleRate;
        private System.Windows.Forms.ComboBox comboWasapiDevices;
        private System.Windows.Forms.ComboBox comboWasapiLoopbackDevices;
        private System.Windows.Forms.ComboBox comboWaveInDevice;
        private System.Windows.Forms.ContextMenuStrip mnuFullScreen;
        private System.Windows.Forms.ContextMenuStrip mnuMic;
        private System.Windows.Forms.ContextMenuStrip mnuSizes;
        private System.Windows.Forms.ContextMenuStrip mnuSpeaker;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.GroupBox groupBoxRecordingApi;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblBottom;
        private System.Windows.Forms.Label lblHr;
        private System.Windows.Forms.Label lblLeft;
        private System.Windows.Forms.Label lblMicrophone;
        private System.Windows.Forms.Label lblMin;
        private System.Windows.Forms.Label lblMouse;
        private System.Windows.Forms.Label lblPauseResume;
        private System.Windows.Forms.Label lblRight;
        private System.Windows.Forms.Label lblSaveTo;
        private System.Windows.Forms.Label lblSec;
        private System.Windows.Forms.Label lblSelectArea;
        private System.Windows.Forms.Label lblShortcut;
        private System.Windows.Forms.Label lblSpeakers;
        private System.Windows.Forms.Label lblStartStop;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.LinkLabel lnkReset;
        private System.Windows.Forms.NumericUpDown nTxtHeight;
        private System.Windows.Forms.NumericUpDown nTxtHr;
        private System.Windows.Forms.NumericUpDown nTxtMin;
        private System.Windows.Forms.NumericUpDown nTxtSec;
        private System.Windows.Forms.NumericUpDown nTxtWidth;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Panel pnlOtherSettings;
        private System.Windows.Forms.Panel pnlRes;
        private System.Windows.Forms.Panel pnlTime;
        private System.Windows.Forms.PictureBox picMouse;
        private System.Windows.Forms.PictureBox picSave;
        private System.Windows.Forms.PictureBox picShortcut;
        private System.Windows.Forms.RadioButton rdCustom;
        private System.Windows.Forms.RadioButton rdFullScreen;
        private System.Windows.Forms.TextBox txtLocation;
        private System.Windows.Forms.TextBox txtPauseResume;
        private System.Windows.Forms.TextBox txtStartStop;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolTip toolTip1;
        private TabButton3State tabCustom;
        private TabButton3State tabFullScreen;
        private cCustomColorButton btnBrowse;
        private cCustomColorButton btnSave;
        // Built in the constructor (frmMain.Constructor.cs) and filled in frmMain_Load.
        private System.Windows.Forms.ToolStripLabel mnuPreset;
        private System.Windows.Forms.ToolStripMenuItem mnu400x300;
        private System.Windows.Forms.ToolStripMenuItem mnu640x480;
        private System.Windows.Forms.ToolStripMenuItem mnu720x480;
        private System.Windows.Forms.ToolStripMenuItem mnu800x600;
        private System.Windows.Forms.ToolStripMenuItem mnuFullscreenWithTaskBar;
        private System.Windows.Forms.ToolStripMenuItem mnuFullscreenWithoutTaskBar;
        #endregion

        #region Event fields
        /// <summary>Handlers of RecordingStopped, CombineProcessProgress, StartStopShortcutKeyPressed,
        /// PauseResumeShortcutKeyPressed and MainFormSizeChanged, in that order.</summary>
        private delRecordingStopped ai;
        private delCombineProcessProgress aj;
        private delStartStopShortcutKeyPressed ak;
        private delPauseResumeShortcutKeyPressed al;
        private delMainFormSizeChanged am;
        #endregion

        #region Form state
        /// <summary>The frame that shows the area on the screen.</summary>
        private frmAreaSelection oAreaSelection = null;
        /// <summary>The FFmpeg process that captures or joins; null once it has exited.</summary>
        internal System.Diagnostics.Process oProcess = null;
        /// <summary>The stretches of the running recording.</summary>
        private List<cRecordGroup> lstRecordGroup = null;
        /// <summary>The speaker pieces of the running stretch.</summary>
        private List<string> lstAudioFiles = null;
        /// <summary>The speakers' loopback capture and the file it writes to.</summary>
        private IWaveIn captureDevice = null;
        /// <summary>
        /// Null between speaker pieces; OnDataAvailable opens a new file at the next non-empty
        /// buffer.
        /// </summary>
        private LameMP3FileWriter writer = null;
        /// <summary>
        /// File name only; the folder is sCurrentWorkingDirectory.
        /// </summary>
        private string outputFilename = string.Empty;
        /// <summary>The microphone recorder of the running stretch.</summary>
        private cInputAudio oInputAudio = null;
        /// <summary>Speaker devices by name, their endpoints, and microphones by name with their WaveIn number.</summary>
        private Dictionary<string, MMDevice> oDictSpeaker = null;
        /// <summary>
        /// Every endpoint here is unmuted at each resume that records the microphone.
        /// </summary>
        private List<MMDevice> lstWasapiDevices = new List<MMDevice>();
        /// <summary>
        /// ResumeRecording looks up the selected microphone by name here; a name missing from the
        /// dictionary throws.
        /// </summary>
        private Dictionary<string, int> oDictNameWiseNumber = null;
        private System.Random oRandomNumber = null;
        /// <summary>The recording is paused (read by the shortcut and the tray icon).</summary>
        public bool bRecordingPaused = false;
        /// <summary>
        /// False until the first stderr line of the capture FFmpeg starts speaker capture;
        /// ResumeRecording clears it for each stretch.
        /// </summary>
        private bool bAudioRecordingStarted = false;
        /// <summary>
        /// Set when the speaker capture threw on start; the video keeps running.
        /// </summary>
        private bool bSpeakerRecordingNotStarted = false;
        /// <summary>
        /// An empty buffer closes a piece only after at least one non-empty buffer, so repeated
        /// silence does not close twice.
        /// </summary>
        private bool bPreviousHasData = false;
        /// <summary>
        /// Checked before bGetTimeForProgress in the stderr handler, so lines of a duration probe
        /// are never taken as progress.
        /// </summary>
        private bool bGetDuration = false;
        private bool bGetTimeForProgress = false;
        private bool bLoadComplete = false;
        private bool bExpanded = false;
        /// <summary>
        /// While set, choosing Custom neither restores the saved area nor shows the area frame.
        /// </summary>
        private bool bSkipCustomArea = false;
        private bool bTempStopAfter = false;
        #endregion
    }
}
