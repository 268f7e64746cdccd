/*
 * Prepares the main recording window when it loads: every caption and tooltip is filled from
 * localized resource strings, the preset-size and full-screen drop-down menus are built in code,
 * and saved settings held in static fields on Program are copied into the controls. Two global
 * hotkeys are registered with the window handle, timer1 is started, and fonts, widths and
 * positions are then adjusted for particular language codes. Working copies of the shortcut and
 * stop-after settings are kept in bTemp/sTemp/nTemp fields, separate from Program's values.
 * SetSpeakerState and SetMicState swap icon and toggle images and enable the matching options
 * button from Program's record flags. Every failure is caught and written to Program.oErrorLog, so
 * an exception partway through leaves later steps undone.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace FastScreenRecorder
{
    public partial class frmMain : Form
    {
        #region Events region
        #region Form event handler(s)
        /// <summary>
        /// Runs its steps in a fixed order: captions, tooltips, menus, values from Program,
        /// hotkeys, timer, then per-language layout. bLoadComplete is set only as the final step of
        /// the try block, so any exception on the way leaves it false and skips everything after
        /// the throwing line.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            try
            {
                #region Initializes all control texts
                lblSelectArea.Text = FastScreenRecorder.Properties.Resources.Main_SelectArea;
                rdFullScreen.Text = FastScreenRecorder.Properties.Resources.Main_FullScreen;
                rdCustom.Text = FastScreenRecorder.Properties.Resources.Main_Custom;
                lblSpeakers.Text = FastScreenRecorder.Properties.Resources.Main_Speakers;
                lblMicrophone.Text = FastScreenRecorder.Properties.Resources.Main_Microphone;
                chkStop.Text = FastScreenRecorder.Properties.Resources.Main_StopRec;
                lblHr.Text = FastScreenRecorder.Properties.Resources.Main_hr;
                lblMin.Text = FastScreenRecorder.Properties.Resources.Main_min;
                lblSec.Text = FastScreenRecorder.Properties.Resources.Main_sec;
                btnSettings.Text = FastScreenRecorder.Properties.Resources.Main_Settings;
                lblSaveTo.Text = FastScreenRecorder.Properties.Resources.Main_Saveto;
                btnBrowse.Text = FastScreenRecorder.Properties.Resources.Main_Browse;
                lblMouse.Text = FastScreenRecorder.Properties.Resources.Main_mouse;
                lblShortcut.Text = FastScreenRecorder.Properties.Resources.Main_Shortcut;
                chkRecordMouse.Text = FastScreenRecorder.Properties.Resources.Main_ShowMouse;
                chkShowCountDown.Text = FastScreenRecorder.Properties.Resources.Main_ShowCountdown;
                lblStartStop.Text = FastScreenRecorder.Properties.Resources.Main_Start_stop_recording;
                lblPauseResume.Text = FastScreenRecorder.Properties.Resources.Main_PauseResume;
                lnkReset.Text = FastScreenRecorder.Properties.Resources.Main_reset;
                btnSave.Text = FastScreenRecorder.Properties.Resources.Main_Save;

                // Each tooltip copies the control's Text, so this block must follow the caption
                // assignments above; moving it earlier would give tooltips the designer text
                // instead of the localized string.
                toolTip1.SetToolTip(lblSelectArea, lblSelectArea.Text);
                toolTip1.SetToolTip(rdFullScreen, rdFullScreen.Text);
                toolTip1.SetToolTip(rdCustom, rdCustom.Text);
                toolTip1.SetToolTip(lblSpeakers, lblSpeakers.Text);
                toolTip1.SetToolTip(lblMicrophone, lblMicrophone.Text);
                toolTip1.SetToolTip(chkStop, chkStop.Text);
                toolTip1.SetToolTip(btnSettings, btnSettings.Text);
                toolTip1.SetToolTip(lblSaveTo, lblSaveTo.Text);
                toolTip1.SetToolTip(btnBrowse, btnBrowse.Text);
                toolTip1.SetToolTip(lblMouse, lblMouse.Text);
                toolTip1.SetToolTip(lblShortcut, lblShortcut.Text);
                toolTip1.SetToolTip(chkRecordMouse, chkRecordMouse.Text);
                toolTip1.SetToolTip(chkShowCountDown, chkShowCountDown.Text);
                toolTip1.SetToolTip(lblStartStop, lblStartStop.Text);
                toolTip1.SetToolTip(lblPauseResume, lblPauseResume.Text);
                toolTip1.SetToolTip(lnkReset, lnkReset.Text);
                toolTip1.SetToolTip(btnSave, btnSave.Text);
                toolTip1.SetToolTip(lblHr, lblHr.Text);
                toolTip1.SetToolTip(lblMin, lblMin.Text);
                toolTip1.SetToolTip(lblSec, lblSec.Text);
                #endregion

                // Reading this.Handle here forces the native window to exist if it does not
                // already, which the hotkey registration further down also depends on.
                Program.ShowWindowsTopMost(this.Handle);

                // Each preset item is given a fixed 84 by 22 size with AutoSize off, so its width
                // stays put whatever the text; some language branches below widen these items
                // explicitly.
                mnu400x300.DisplayStyle = ToolStripItemDisplayStyle.Text;
                mnu400x300.Name = "mnu400x300";
                mnu400x300.AutoSize = false;
                mnu400x300.Size = new Size(84, 22);
                mnu400x300.Text = "400x300";
                mnu400x300.TextAlign = ContentAlignment.MiddleLeft;
                mnu400x300.TextImageRelation = TextImageRelation.TextBeforeImage;
                // All four preset items share one Click handler, so any difference in what a click
                // does has to come from the sender passed to it.
                mnu400x300.Click += new EventHandler(mnuPresetResItems_Click);

                mnu640x480.DisplayStyle = ToolStripItemDisplayStyle.Text;
                mnu640x480.Name = "mnu640x480";
                mnu640x480.ShowShortcutKeys = false;
                mnu640x480.AutoSize = false;
                mnu640x480.Size = new Size(84, 22);
                mnu640x480.Text = "640x480";
                mnu640x480.TextAlign = ContentAlignment.MiddleLeft;
                mnu640x480.TextImageRelation = TextImageRelation.TextBeforeImage;
                mnu640x480.Click += new EventHandler(mnuPresetResItems_Click);

                mnu720x480.DisplayStyle = ToolStripItemDisplayStyle.Text;
                mnu720x480.Name = "mnu720x480";
                mnu720x480.ShowShortcutKeys = false;
                mnu720x480.AutoSize = false;
                mnu720x480.Size = new Size(84, 22);
                mnu720x480.Text = "720x480";
                mnu720x480.TextAlign = ContentAlignment.MiddleLeft;
                mnu720x480.TextImageRelation = TextImageRelation.TextBeforeImage;
                mnu720x480.Click += new EventHandler(mnuPresetResItems_Click);

                mnu800x600.DisplayStyle = ToolStripItemDisplayStyle.Text;
                mnu800x600.Name = "mnu800x600";
                mnu800x600.AutoSize = false;
                mnu800x600.Size = new Size(84, 22);
                mnu800x600.Text = "800x600";
                mnu800x600.TextAlign = ContentAlignment.MiddleLeft;
                mnu800x600.TextImageRelation = TextImageRelation.TextBeforeImage;
                mnu800x600.Click += new EventHandler(mnuPresetResItems_Click);

                // The order of these Add calls is the order shown in the drop-down: the heading, a
                // zero-padding separator, then 400x300, 640x480, 720x480 and 800x600.
                mnuPreset.DisplayStyle = ToolStripItemDisplayStyle.Text;
                mnuPreset.Text = FastScreenRecorder.Properties.Resources.Main_PresetHeading;
                mnuSizes.Items.Add(mnuPreset);
                ToolStripSeparator toolStripSeparator1 = new ToolStripSeparator();
                toolStripSeparator1.Padding = new Padding(0);
                toolStripSeparator1.Margin = new Padding(0);
                toolStripSeparator1.AutoSize = false;
                toolStripSeparator1.Alignment = ToolStripItemAlignment.Left;
                toolStripSeparator1.Overflow = ToolStripItemOverflow.Never;
                mnuSizes.Items.Add(toolStripSeparator1);
                mnuSizes.Items.Add(mnu400x300);
                mnuSizes.Items.Add(mnu640x480);
                mnuSizes.Items.Add(mnu720x480);
                mnuSizes.Items.Add(mnu800x600);
                mnu400x300.DisplayStyle = ToolStripItemDisplayStyle.Text;
                mnu640x480.DisplayStyle = ToolStripItemDisplayStyle.Text;
                mnu720x480.DisplayStyle = ToolStripItemDisplayStyle.Text;
                mnu800x600.DisplayStyle = ToolStripItemDisplayStyle.Text;

                // The two full-screen choices are 104 px wide with AutoSize off; the da, fi, no,
                // es, sv, ru and tr branches widen them and their owning menu together.
                mnuFullscreenWithTaskBar.DisplayStyle = ToolStripItemDisplayStyle.Text;
                mnuFullscreenWithTaskBar.Name = "mnuFullscreenWithTaskBar";
                mnuFullscreenWithTaskBar.AutoSize = false;
                mnuFullscreenWithTaskBar.Size = new Size(104, 22);
                mnuFullscreenWithTaskBar.Text = FastScreenRecorder.Properties.Resources.Main_WithTaskbar;
                mnuFullscreenWithTaskBar.TextAlign = ContentAlignment.MiddleLeft;
                mnuFullscreenWithTaskBar.TextImageRelation = TextImageRelation.TextBeforeImage;
                mnuFullscreenWithTaskBar.Click += new EventHandler(mnuFullscreenWithTaskBar_Click);
                mnuFullscreenWithoutTaskBar.DisplayStyle = ToolStripItemDisplayStyle.Text;
                mnuFullscreenWithoutTaskBar.Name = "mnuFullscreenWithoutTaskBar";
                mnuFullscreenWithoutTaskBar.AutoSize = false;
                mnuFullscreenWithoutTaskBar.Size = new Size(104, 22);
                mnuFullscreenWithoutTaskBar.Text = FastScreenRecorder.Properties.Resources.Main_WithoutTaskbar;
                mnuFullscreenWithoutTaskBar.TextAlign = ContentAlignment.MiddleLeft;
                mnuFullscreenWithoutTaskBar.TextImageRelation = TextImageRelation.TextBeforeImage;
                mnuFullscreenWithoutTaskBar.Click += new EventHandler(mnuFullscreenWithoutTaskBar_Click);
                // Each full-screen item has its own Click handler, unlike the preset items, which
                // share one.
                mnuFullScreen.Items.Add(mnuFullscreenWithTaskBar);
                mnuFullScreen.Items.Add(mnuFullscreenWithoutTaskBar);

                // Adds the drop arrow drawing to btnSettings; because it is the first entry added
                // here, later language branches reach it as AdvancedImageSettings[0] to move it
                // when they resize the button.
                ImageSettings iS= new ImageSettings();
                iS.ImageNormal = Properties.Resources.drop_arrow;
                iS.ImageTop = 4;
                iS.ImageLeft = 65;
                btnSettings.AdvancedImageSettings.Add(iS);

                // bSkipCustomArea is true only while the size boxes and the full-screen radio are
                // being set, then cleared, so any handler fired by those changes can read it
                // during this window.
                if (Program.bFullScreen)
                {
                    bSkipCustomArea = true;
                    // The flag picks which pair of Program helpers supplies the size: bounds when
                    // bWithoutTaskBar is false, working area when it is true. NumericUpDown.Value
                    // throws ArgumentOutOfRangeException for values outside Minimum and Maximum,
                    // which would jump to the catch and skip the rest of loading.
                    if (!Program.bWithoutTaskBar)
                    {
                        nTxtWidth.Value = (decimal)Program.GetPrimaryBoundsWidth();
                        nTxtHeight.Value = (decimal)Program.GetPrimaryBoundsHeight();
                    }
                    else
                    {
                        nTxtWidth.Value = (decimal)Program.GetPrimaryWorkingAreaWidth();
                        nTxtHeight.Value = (decimal)Program.GetPrimaryWorkingAreaHeight();
                    }
                    // The radio is checked after the sizes are written, whereas the custom branch
                    // checks its radio before writing the saved resolution.
                    rdFullScreen.Checked = true;
                    bSkipCustomArea = false;
                }
                else
                {
                    rdCustom.Checked = true;
                    nTxtWidth.Value = (decimal)Program.nSelectedResWidth;
                    nTxtHeight.Value = (decimal)Program.nSelectedResHeight;
                }
                // These refresh the speaker, microphone, area and stop-recording controls from
                // Program's current flags, after the size values have already been placed.
                SetSpeakerState();
                SetMicState();
                SetAreaState();
                SetStopRecState();
                // The stop-after time is restored only when both flags are true; otherwise the box
                // is cleared. TimeSpan splits the stored seconds, e.g. 3725 seconds gives 1 hour,
                // 2 minutes and 5 seconds in the three boxes.
                if (Program.bStopRecordingAfter && Program.bRegistered)
                {
                    chkStop.Checked = true;
                    TimeSpan ts = TimeSpan.FromSeconds(Program.nStopRecordingAfterSeconds);
                    nTxtHr.Value = ts.Hours;
                    nTxtMin.Value = ts.Minutes;
                    nTxtSec.Value = ts.Seconds;
                    // bTempStopAfter mirrors the check state set in each branch, so it always
                    // starts equal to chkStop.Checked.
                    bTempStopAfter = true;
                }
                else
                {
                    chkStop.Checked = false;
                    bTempStopAfter = false;
                }
                this.Height = 162;
                // The saved recording location goes straight into the text box; no check on the
                // path is made here.
                txtLocation.Text = Program.sRecordingLocation;
                // Copies the saved mouse and countdown flags into their checkboxes, one branch per
                // state.
                if (Program.bRecordMouse)
                {
                    chkRecordMouse.Checked = true;
                }
                else
                {
                    chkRecordMouse.Checked = false;
                }
                if (Program.bShowCountdown)
                {
                    chkShowCountDown.Checked = true;
                }
                else
                {
                    chkShowCountDown.Checked = false;
                }

                // The displayed shortcut strings and the key and modifier codes are copied into
                // the temp fields so the working copies start equal to Program's saved values.
                txtStartStop.Text = Program.sStartStopShortcutDisplay;
                txtPauseResume.Text = Program.sPauseResumeShortcutDisplay;

                sTempStartStopShortcutDisplay = Program.sStartStopShortcutDisplay;
                nTempStartStopShortcutKey = Program.nStartStopShortcutKey;
                nTempStartStopShortcutModifier = Program.nStartStopShortcutModifier;
                sTempPauseResumeShortcutDisplay = Program.sPauseResumeShortcutDisplay;
                nTempPauseResumeShortcutKey = Program.nPauseResumeShortcutKey;
                nTempPauseResumeShortcutModifier = Program.nPauseResumeShortcutModifier;

                this.Text = Program.sAppTitle;
                lblTitle.Text = Program.sAppTitle;
                // Hotkey ids 1 and 2 identify start/stop and pause/resume in the WM_HOTKEY
                // messages sent to this window. The BOOL results are not checked, so loading
                // continues whether or not each combination could be registered.
                RegisterHotKey(this.Handle, 1, Program.nStartStopShortcutModifier, Program.nStartStopShortcutKey);
                RegisterHotKey(this.Handle, 2, Program.nPauseResumeShortcutModifier, Program.nPauseResumeShortcutKey);
                // Major version 5 is Windows XP and earlier; ChangeWindowMessageFilter only exists
                // from version 6 onward, so the call is guarded to avoid calling a function the
                // system lacks.
                if (Environment.OSVersion.Version.Major > 5)
                {
                    Win32Apis.ChangeWindowMessageFilter(Win32Apis.msgShowMe, 1);
                }
                // timer1 is enabled only after settings and hotkeys are in place, so its first
                // tick sees a populated form.
                timer1.Enabled = true;
                // Each language branch applies pixel-exact overrides to the designer layout; a
                // code with no branch keeps the designer layout unchanged. Fonts use
                // GraphicsUnit.Pixel, so 11 and 10 are pixel heights, not points. In every branch
                // that moves them, chkShowCountDown sits 3 px right of lblPauseResume, e.g. 406
                // and 409 here.
                if (Program.sLanguageCode == "da")
                {
                    lblPauseResume.Font = new Font(lblPauseResume.Font.FontFamily, 11, lblPauseResume.Font.Style, GraphicsUnit.Pixel);
                    btnBrowse.Font = new Font(btnBrowse.Font.FontFamily, 10, btnBrowse.Font.Style, GraphicsUnit.Pixel);
                    chkStop.Font = new Font(chkStop.Font.FontFamily, 11, chkStop.Font.Style, GraphicsUnit.Pixel);

                    // The owning full-screen menu is kept 2 px wider than its items, a pattern
                    // repeated in every branch that resizes them.
                    mnuFullScreen.Width = 116;
                    mnuFullscreenWithoutTaskBar.Width = 114;
                    mnuFullscreenWithTaskBar.Width = 114;

                    // The drop arrow's ImageLeft tracks the button width: 81 in a 110 px button
                    // leaves the arrow 29 px in from the right edge, as in the nl and fi branches;
                    // the other branches that resize the button leave 19 px.
                    btnSettings.Width = 110;
                    btnSettings.AdvancedImageSettings[0].ImageLeft = 81;

                    btnPresetResolution.Left = 193;
                    btnSettings.Left = 16;

                    rdFullScreen.Width = 95;

                    txtStartStop.Left = 200;
                    lblPauseResume.Left = 406;
                    chkShowCountDown.Left = 409;
                }
                else if (Program.sLanguageCode == "nl")
                {
                    lblPauseResume.Font = new Font(lblPauseResume.Font.FontFamily, 11, lblPauseResume.Font.Style, GraphicsUnit.Pixel);
                    lblStartStop.Font = new Font(lblStartStop.Font.FontFamily, 11, lblStartStop.Font.Style, GraphicsUnit.Pixel);
                    rdFullScreen.Font = new Font(rdFullScreen.Font.FontFamily, 11, rdFullScreen.Font.Style, GraphicsUnit.Pixel);
                    rdCustom.Font = new Font(rdCustom.Font.FontFamily, 11, rdCustom.Font.Style, GraphicsUnit.Pixel);

                    rdFullScreen.Width = 110;
                    
                    btnSettings.Width = 110;
                    btnSettings.AdvancedImageSettings[0].ImageLeft = 81;
                    btnSettings.Left = 16;
                    // btnFullScrOption moves right here because rdFullScreen was widened to 110 px
                    // just above.
                    btnFullScrOption.Left = 114;

                    btnPresetResolution.Left = 203;

                    txtStartStop.Left = 211;
                    lblPauseResume.Left = 425;
                    chkShowCountDown.Left = 428;
                }
                else if (Program.sLanguageCode == "hi")
                {
                    lblPauseResume.Font = new Font(lblPauseResume.Font.FontFamily, 11, lblPauseResume.Font.Style, GraphicsUnit.Pixel);
                    lblStartStop.Font = new Font(lblStartStop.Font.FontFamily, 11, lblStartStop.Font.Style, GraphicsUnit.Pixel);

                    chkStop.Font = new Font(chkStop.Font.FontFamily, 11, chkStop.Font.Style, GraphicsUnit.Pixel);
                    btnBrowse.Font = new Font(btnBrowse.Font.FontFamily, 11, btnBrowse.Font.Style, GraphicsUnit.Pixel);
                }
                else if (Program.sLanguageCode == "fi")
                {
                    rdFullScreen.Width = 95;
                    btnPresetResolution.Left = 193;
                    btnSettings.Width = 100;
                    btnSettings.AdvancedImageSettings[0].ImageLeft = 71;
                    btnSettings.Left = 21;

                    mnuFullScreen.Width = 126;
                    mnuFullscreenWithoutTaskBar.Width = 124;
                    mnuFullscreenWithTaskBar.Width = 124;

                    lblShortcut.Width = 85;

                    // Moving txtLocation also moves chkRecordMouse to the same Left, keeping the
                    // two aligned in the right-hand column; the fr, de, ru, tr and pl branches do
                    // the same.
                    txtLocation.Left = 117;
                    txtLocation.Width = 426;

                    chkRecordMouse.Left = 117;
                    lblStartStop.Left = 113;
                    txtStartStop.Left = 204;
                    lblPauseResume.Left = 408;
                    chkShowCountDown.Left = 411;
                }
                else if (Program.sLanguageCode == "fr")
                {
                    btnSettings.Width = 90;
                    btnSettings.AdvancedImageSettings[0].ImageLeft = 71;
                    btnSettings.Left = 24;
                    chkStop.Font = new Font(chkStop.Font.FontFamily, 11, chkStop.Font.Style, GraphicsUnit.Pixel);

                    rdFullScreen.Width = 95;

                    lblPauseResume.Left = 416;
                    chkShowCountDown.Left = 419;

                    txtLocation.Left = 149;
                    txtLocation.Width = 394;
                    lblSaveTo.Width = 116;
                    chkRecordMouse.Left = 149;
                    
                    lblStartStop.Left = 145;
                    txtStartStop.Left = 258;

                    // The preset menu and each of its items are widened from 84 to 109 px, with
                    // the menu itself 1 px wider than its items.
                    mnuSizes.Width = 110;
                    mnuPreset.Width = 109;
                    mnu400x300.Width = 109;
                    mnu640x480.Width = 109;
                    mnu720x480.Width = 109;
                    mnu800x600.Width = 109;
                }
                else if (Program.sLanguageCode == "de")
                {
                    btnSettings.Width = 110;
                    btnSettings.AdvancedImageSettings[0].ImageLeft = 91;
                    btnSettings.Left = 14;

                    // chkStop uses a 10 px font here and in the it branch, where most other
                    // branches that change it use 11 px.
                    chkStop.Font = new Font(chkStop.Font.FontFamily, 10, chkStop.Font.Style, GraphicsUnit.Pixel);

                    rdFullScreen.Width = 95;
                    // btnFullScrOption.Left is set again at the end of this branch to 82, and the
                    // later assignment is the one that stays.
                    btnFullScrOption.Left = 109;

                    lblPauseResume.Left = 384;
                    chkShowCountDown.Left = 387;

                    txtLocation.Left = 149;
                    txtLocation.Width = 374;
                    btnBrowse.Left = 522;
                    btnBrowse.Width = 95;

                    lblSaveTo.Width = 116;
                    chkRecordMouse.Left = 149;
                    
                    lblStartStop.Left = 145;
                    txtStartStop.Left = 254;
                    lblShortcut.Width = 85;
                    btnFullScrOption.Left = 82;
                }
                else if (Program.sLanguageCode == "it")
                {
                    btnSettings.Width = 110;
                    btnSettings.AdvancedImageSettings[0].ImageLeft = 91;
                    btnSettings.Left = 14;

                    chkStop.Font = new Font(chkStop.Font.FontFamily, 10, chkStop.Font.Style, GraphicsUnit.Pixel);

                    txtStartStop.Left = 198;
                    lblPauseResume.Left = 414;
                    chkShowCountDown.Left = 417;
                    rdFullScreen.Width = 124;
                    btnFullScrOption.Left = 120;
                    // rdCustom, pnlRes, label9, nTxtHeight and tabCustom move together to keep the
                    // custom-size row laid out: nTxtHeight sits 16 px and tabCustom 27 px right of
                    // label9 (110, 126, 137 here; the es and ru branches follow the same spacing).
                    rdCustom.Left = 143;
                    rdCustom.Width = 59;
                    pnlRes.Width = 184;
                    label9.Left = 110;
                    nTxtHeight.Left = 126;
                    tabCustom.Left = 137;
                }
                else if(Program.sLanguageCode == "no")
                {
                    btnSettings.Width = 100;
                    btnSettings.AdvancedImageSettings[0].ImageLeft = 81;
                    btnSettings.Left = 19;
                    chkStop.Font = new Font(chkStop.Font.FontFamily, 11, chkStop.Font.Style, GraphicsUnit.Pixel);

                    txtStartStop.Left = 200;
                    lblPauseResume.Left = 413;
                    chkShowCountDown.Left = 416;

                    mnuFullScreen.Width = 116;
                    mnuFullscreenWithoutTaskBar.Width = 114;
                    mnuFullscreenWithTaskBar.Width = 114;
                }
                else if(Program.sLanguageCode == "pt")
                {
                    btnSettings.Width = 120;
                    btnSettings.AdvancedImageSettings[0].ImageLeft = 101;
                    btnSettings.Left = 9;
                    chkStop.Font = new Font(chkStop.Font.FontFamily, 11, chkStop.Font.Style, GraphicsUnit.Pixel);

                    txtStartStop.Left = 193;
                    lblPauseResume.Left = 402;
                    chkShowCountDown.Left = 405;
                }
                else if (Program.sLanguageCode == "es")
                {
                    rdFullScreen.Font = new Font(rdFullScreen.Font.FontFamily, 11, rdFullScreen.Font.Style, GraphicsUnit.Pixel);
                    rdCustom.Font = new Font(rdCustom.Font.FontFamily, 11, rdCustom.Font.Style, GraphicsUnit.Pixel);

                    txtStartStop.Left = 194;
                    lblPauseResume.Left = 396;
                    chkShowCountDown.Left = 399;

                    mnuFullScreen.Width = 116;
                    mnuFullscreenWithoutTaskBar.Width = 114;
                    mnuFullscreenWithTaskBar.Width = 114;

                    // A wider rdFullScreen pushes btnFullScrOption, rdCustom and the size panel
                    // right, with the same label9 spacing as in the it branch.
                    rdFullScreen.Width = 128;
                    btnFullScrOption.Left = 130;
                    rdCustom.Left = 148;
                    rdCustom.Width = 59;
                    pnlRes.Width = 192;
                    label9.Left = 115;
                    nTxtHeight.Left = 131;
                    tabCustom.Left = 142;
                }
                else if(Program.sLanguageCode == "sv")
                {
                    btnSettings.Width = 110;
                    btnSettings.AdvancedImageSettings[0].ImageLeft = 91;
                    btnSettings.Left = 14;

                    mnuFullScreen.Width = 116;
                    mnuFullscreenWithoutTaskBar.Width = 114;
                    mnuFullscreenWithTaskBar.Width = 114;

                    txtStartStop.Left = 200;
                    lblPauseResume.Left = 401;
                    chkShowCountDown.Left = 404;
                    rdCustom.Width = 79;
                    btnPresetResolution.Left = 203;
                }
                else if (Program.sLanguageCode == "ru")
                {
                    rdFullScreen.Font = new Font(rdFullScreen.Font.FontFamily, 11, rdFullScreen.Font.Style, GraphicsUnit.Pixel);
                    rdCustom.Font = new Font(rdCustom.Font.FontFamily, 11, rdCustom.Font.Style, GraphicsUnit.Pixel);

                    rdFullScreen.Width = 120;
                    btnFullScrOption.Left = 120;

                    btnSettings.Width = 100;
                    btnSettings.AdvancedImageSettings[0].ImageLeft = 81;
                    btnSettings.Left = 19;

                    rdCustom.Left = 138;
                    rdCustom.Width = 79;
                    btnPresetResolution.Left = 208;
                    pnlRes.Width = 182;
                    label9.Left = 105;
                    nTxtHeight.Left = 121;
                    tabCustom.Left = 132;

                    // Widening the three left-hand labels to 131 px is paired with moving
                    // txtLocation, chkRecordMouse and lblStartStop right so the fields start after
                    // the labels.
                    lblSaveTo.Width = 131;
                    lblMouse.Width = 131;
                    lblShortcut.Width = 131;

                    txtLocation.Left = 149;
                    txtLocation.Width = 359;
                    chkRecordMouse.Left = 149;

                    lblStartStop.Left = 145;
                    txtStartStop.Left = 236;
                    lblPauseResume.Left = 383;
                    chkShowCountDown.Left = 386;

                    // btnBrowse is shifted left and widened together; its right edge lands at 617,
                    // as in the de branch (522 + 95).
                    btnBrowse.Left = 507;
                    btnBrowse.Width = 110;

                    mnuFullScreen.Width = 116;
                    mnuFullscreenWithoutTaskBar.Width = 114;
                    mnuFullscreenWithTaskBar.Width = 114;
                }
                else if (Program.sLanguageCode == "ja")
                {
                    txtStartStop.Left = 207;
                    lblPauseResume.Left = 385;
                    chkShowCountDown.Left = 388;
                }
                else if (Program.sLanguageCode == "zh-CHS")
                {
                    txtStartStop.Left = 196;
                    lblPauseResume.Left = 422;
                    chkShowCountDown.Left = 425;
                }
                else if (Program.sLanguageCode == "zh-CHT")
                {
                    txtStartStop.Left = 196;
                    lblPauseResume.Left = 422;
                    chkShowCountDown.Left = 425;
                }
                else if (Program.sLanguageCode == "tr")
                {
                    lblSaveTo.Width = 116;
                    lblMouse.Width = 116;
                    lblShortcut.Width = 116;

                    lblStartStop.Left = 129;
                    txtLocation.Left = 133;
                    txtLocation.Width = 410;
                    chkRecordMouse.Left = 133;
                    txtStartStop.Left = 225;
                    lblPauseResume.Left = 392;
                    chkShowCountDown.Left = 395;

                    mnuFullScreen.Width = 146;
                    mnuFullscreenWithoutTaskBar.Width = 144;
                    mnuFullscreenWithTaskBar.Width = 144;
                }
                else if (Program.sLanguageCode == "pl")
                {
                    rdFullScreen.Width = 98;
                    rdCustom.Width = 74;
                    btnPresetResolution.Left = 208;
                    btnSettings.Left = 14;
                    btnSettings.Width = 99;
                    btnSettings.AdvancedImageSettings[0].ImageLeft = 80;
                    txtLocation.Left = 99;
                    chkRecordMouse.Left = 99;
                    txtLocation.Width = 454;
                    lblStartStop.Left = 95;
                    btnBrowse.Left = 552;
                    btnBrowse.Width = 85;
                    txtStartStop.Left = 267;
                    // This is the only branch that moves txtPauseResume; elsewhere it keeps its
                    // designer position.
                    txtPauseResume.Left = 533;
                    lblPauseResume.Left = 376;
                    chkShowCountDown.Left = 379;
                }
                // Reached only when nothing above threw, so code that reads bLoadComplete can tell
                // a full load from one cut short.
                bLoadComplete = true;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, under the method and form names; the form
                // still opens with whatever had been set before the failure.
                Program.oErrorLog.Write("frmMain_Load", ex.Message, "frmMain");
            }
        }
        #endregion
        
        #region Event Handling Methods
        /// <summary>
        /// Chooses icon and toggle images from Program.bRecordSpeaker and enables the speaker
        /// options button only while recording is on. The toggle's Down image equals its Normal
        /// image, so pressing it does not change its look until the state itself changes.
        /// </summary>
        private void SetSpeakerState()
        {
            try
            {
                if (Program.bRecordSpeaker)
                {
                    btnSpeakerIcon.NormalImage = Properties.Resources.speaker_on;
                    btnSpeakerBtn.NormalImage = Properties.Resources.on_btn_n;
                    btnSpeakerBtn.HoverImage = Properties.Resources.on_btn_h;
                    btnSpeakerBtn.DownImage = Properties.Resources.on_btn_n;
                    btnSpeakerOptions.Enabled = true;
                }
                else
                {
                    btnSpeakerIcon.NormalImage = Properties.Resources.speaker_off;
                    btnSpeakerBtn.NormalImage = Properties.Resources.off_btn_n;
                    btnSpeakerBtn.HoverImage = Properties.Resources.off_btn_h;
                    btnSpeakerBtn.DownImage = Properties.Resources.off_btn_n;
                    btnSpeakerOptions.Enabled = false;
                }
                // Refresh repaints each control at once instead of waiting for the next paint
                // cycle, so the swapped images and enabled state appear immediately.
                btnSpeakerIcon.Refresh();
                btnSpeakerBtn.Refresh();
                btnSpeakerOptions.Refresh();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("SetSpeakerState", ex.Message, "frmMain");
            }
        }

        /// <summary>
        /// Mirrors SetSpeakerState for the microphone, driven by Program.bRecordMic, and uses the
        /// same on and off toggle images as the speaker control; only the icon images differ.
        /// </summary>
        private void SetMicState()
        {
            try
            {
                if (Program.bRecordMic)
                {
                    btnMicrophoneIcon.NormalImage = Properties.Resources.mic_on;
                    btnMicrophoneBtn.NormalImage = Properties.Resources.on_btn_n;
                    btnMicrophoneBtn.HoverImage = Properties.Resources.on_btn_h;
                    btnMicrophoneBtn.DownImage = Properties.Resources.on_btn_n;
                    btnMicOptions.Enabled = true;
                }
                else
                {
                    btnMicrophoneIcon.NormalImage = Properties.Resources.mic_off;
                    btnMicrophoneBtn.NormalImage = Properties.Resources.off_btn_n;
                    btnMicrophoneBtn.HoverImage = Properties.Resources.off_btn_h;
                    btnMicrophoneBtn.DownImage = Properties.Resources.off_btn_n;
                    btnMicOptions.Enabled = false;
                }
                // As in SetSpeakerState, these repaints make the image change visible immediately;
                // any exception in this method is logged and the controls may be left
                // part-updated.
                btnMicrophoneIcon.Refresh();
                btnMicrophoneBtn.Refresh();
                btnMicOptions.Refresh();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("SetMicState", ex.Message, "frmMain");
            }
        }
        #endregion
        #endregion
    }
}
