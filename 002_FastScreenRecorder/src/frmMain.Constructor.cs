/*
 * Builds the main recorder form. Its public events pass subscriptions on to backing delegate
 * fields, and its fields hold defaults for file names, timing and the two shortcut keys. The
 * constructor fills the audio device and format combos, caps the size inputs at the primary screen
 * bounds and creates the preset resolution menu items. All construction steps run inside one try
 * block, so a failure logs its message and skips every later step.
 */
namespace FastScreenRecorder
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public partial class frmMain : Form
    {
        // Events
        public event delRecordingStopped RecordingStopped
        {
            // Adding and removing combine into the backing delegate, so several handlers can
            // subscribe, and removing a handler that was never added leaves the delegate
            // unchanged.
            add { ai += value; }
            remove { ai -= value; }
        }

        public event delCombineProcessProgress CombineProcessProgress
        {
            add { aj += value; }
            remove { aj -= value; }
        }

        public event delStartStopShortcutKeyPressed StartStopShortcutKeyPressed
        {
            add { ak += value; }
            remove { ak -= value; }
        }

        public event delPauseResumeShortcutKeyPressed PauseResumeShortcutKeyPressed
        {
            add { al += value; }
            remove { al -= value; }
        }

        public event delMainFormSizeChanged MainFormSizeChanged
        {
            add { am += value; }
            remove { am -= value; }
        }

        string sVideoFileName = string.Empty;
        string sAudioMicFileName = string.Empty;
        DateTime oDt = DateTime.MinValue;
        int deviceNumber = -2;
        TimeSpan m_VideoDuration = TimeSpan.Zero;
        string sTempStartStopShortcutDisplay = "Ctrl+F7";
        string sTempPauseResumeShortcutDisplay = "Ctrl+F6";
        /// <summary>
        /// Each shortcut default is stored as a display string plus a uint modifier and key code;
        /// start/stop and pause/resume share modifier 2 and differ only in key.
        /// </summary>
        uint nTempStartStopShortcutModifier = (uint)2;
        uint nTempStartStopShortcutKey = (uint)0x76;
        uint nTempPauseResumeShortcutModifier = (uint)2;
        uint nTempPauseResumeShortcutKey = (uint)0x75;

        public frmMain()
        {
            // Called before the try block so every designer control exists before the code below
            // assigns data sources and limits.
            InitializeComponent();

            try
            {
                // The seed is the current millisecond, so it ranges from 0 to 999.
                oRandomNumber = new Random(DateTime.Now.Millisecond);
                oDictSpeaker = new Dictionary<string, NAudio.CoreAudioApi.MMDevice>();
                oDictNameWiseNumber = new Dictionary<string, int>();

                // Loads the speaker devices through Windows Core Audio
                if (System.Environment.OSVersion.Version.Major >= 6)
                {
                    LoadWasapiDevicesCombo();
                }

                LoadWaveInDevicesCombo();


                comboBoxSampleRate.DataSource = new int[] { 8000, 16000, 22050, 32000, 
                                                            44100, 48000, 
                                                            96000, 192000};
                // Index 0 selects 8000, the lowest rate in the list; the channels combo likewise
                // starts at Mono.
                comboBoxSampleRate.SelectedIndex = 0;

                comboBoxChannels.DataSource = new string[] { "Mono", "Stereo" };
                comboBoxChannels.SelectedIndex = 0;

                // Subscribed after the initial selection is set, so loading the defaults does not
                // call Cleanup; later changes do.
                comboBoxChannels.SelectedIndexChanged += (s, a) => { Cleanup(); };

                lstRecordGroup = new List<cRecordGroup>();
                Program.oMainForm = this;

                // Maximum is set before Value because NumericUpDown rejects a Value above its
                // Maximum.
                nTxtWidth.Maximum = Program.GetPrimaryBoundsWidth();
                nTxtHeight.Maximum = Program.GetPrimaryBoundsHeight();

                nTxtWidth.Value = Program.GetPrimaryBoundsWidth();
                nTxtHeight.Value = Program.GetPrimaryBoundsHeight();

                // Preset Resolution
                this.mnuPreset = new ToolStripLabel();
                this.mnu400x300 = new System.Windows.Forms.ToolStripMenuItem();
                this.mnu640x480 = new System.Windows.Forms.ToolStripMenuItem();
                this.mnu720x480 = new System.Windows.Forms.ToolStripMenuItem();
                this.mnu800x600 = new System.Windows.Forms.ToolStripMenuItem();
                this.mnuFullscreenWithoutTaskBar = new System.Windows.Forms.ToolStripMenuItem();
                this.mnuFullscreenWithTaskBar = new System.Windows.Forms.ToolStripMenuItem();
            }
            catch (Exception ex)
            {
                // Only the message is logged, and fields assigned after the failing step, such as
                // lstRecordGroup or Program.oMainForm, stay unset.
                Program.oErrorLog.Write("frmMain", ex.Message, "frmMain");
            }
        }
    }
}
