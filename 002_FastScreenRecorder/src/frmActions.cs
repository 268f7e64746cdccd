/*
 * Runs the on-screen overlay for a capture. It outlines the chosen screen area, plays a countdown,
 * then starts recording through Program.oMainForm and offers pause, resume and stop from buttons,
 * a tray icon menu and shortcut-key events. Load turns the form into a transparent layer over the
 * whole primary screen and picks where the actions panel goes. When tmrCountDown reaches zero it
 * starts recording, the elapsed-time clock, the tray animation and, when needed, the auto-stop
 * timer. Elapsed time lives in Program.dtCurrentBaseTime and Program.nPreviousElapsedTime: pause
 * folds the running span into the total and resume moves the base to now.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastScreenRecorder
{
    public partial class frmActions : Form
    {
        /// <summary>
        /// Countdown steps still to show. Load shows the first image and lowers this to 2. Each
        /// tick shows the next image and decrements it, and the tick that finds 0 starts recording,
        /// so the default countdown lasts about three one-second ticks.
        /// </summary>
        int nCounter = 3;
        /// <summary>
        /// Auto-stop limit in seconds, compared against the time since Program.dtStopBaseTime. At
        /// the end of the countdown it is replaced by the user's setting, or set to 120 when the
        /// program is not registered or has expired.
        /// </summary>
        double nStopRecordingSeconds = 120;
        /// <summary>
        /// The delegate instances are kept so RemoveHandlerForShortcutKeys can unsubscribe the
        /// exact objects that SetHandlerForShortcutKeys added; null means nothing is subscribed.
        /// </summary>
        private frmMain.delStartStopShortcutKeyPressed oStartStopShortcutKeyPressed;
        private frmMain.delPauseResumeShortcutKeyPressed oPauseResumeShortcutKeyPressed;
        /// <summary>
        /// Set by Load when no side of the region has room for the actions panel. The panel then
        /// stays hidden while recording runs, appears on pause and is hidden again on resume.
        /// </summary>
        bool bNoSpaceForActions = false;
        /// <summary>
        /// Chooses which tray frame the next animation tick shows; it flips on every tick.
        /// </summary>
        bool bAlternatetrayIcon = false;

       


        public frmActions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Localises texts, adds the button icons, lays out the overlay for the capture mode,
        /// applies per-language sizing and only then enables the countdown timer.
        /// </summary>
        private void frmActions_Load(object sender, EventArgs e)
        {
            try
            {
                Program.ShowWindowsTopMost(this.Handle);

                this.Text = Program.sAppTitle;

                lblTitle.Text = Program.sAppTitle;

                lblRecording.Text = Properties.Resources.Action_Recording;
                btnPause.Text = Properties.Resources.Action_Pause;
                btnResume.Text = Properties.Resources.Action_Resume;
                btnStop.Text = Properties.Resources.Action_StopSave;

                toolStripMenuItemPause.Text = Properties.Resources.Action_Pause;
                toolStripMenuItemResume.Text = Properties.Resources.Action_Resume;
                toolStripMenuItemStop.Text = Properties.Resources.Action_StopSave;


                // Each button gets exactly one ImageSettings entry, with its icon at left 9 and
                // top 6. The language code below edits AdvancedImageSettings[0], so these Add
                // calls must run first.
                ImageSettings oSettings = new ImageSettings();
                oSettings.ImageNormal = Properties.Resources.pause_n;
                oSettings.ImageTop = 6;
                oSettings.ImageLeft = 9;
                btnPause.AdvancedImageSettings.Add(oSettings);

                oSettings = new ImageSettings();
                oSettings.ImageNormal = Properties.Resources.resume_h;
                oSettings.ImageTop = 6;
                oSettings.ImageLeft = 9;
                btnResume.AdvancedImageSettings.Add(oSettings);

                oSettings = new ImageSettings();
                oSettings.ImageNormal = Properties.Resources.stop_n;
                oSettings.ImageTop = 6;
                oSettings.ImageLeft = 9;
                btnStop.AdvancedImageSettings.Add(oSettings);


                bNoSpaceForActions = false;
                // Full screen including the taskbar. The form covers the primary screen and is
                // made see-through by using the same colour for BackColor and TransparencyKey. The
                // border labels are hidden because the region is the whole screen. Only the
                // centred countdown image shows; the actions panel appears later in a small window
                // built by tmrCountDown_Tick.
                if (Program.bFullScreen && !Program.bWithoutTaskBar)
                {
                    //Transparent Form
                    this.BackColor = Color.Gray;
                    this.TransparencyKey = Color.Gray;

                    this.Height = Screen.PrimaryScreen.Bounds.Height;
                    this.Width = Screen.PrimaryScreen.Bounds.Width;
                    this.Top = 0;
                    this.Left = 0;

                    lblLeft.Visible = false;
                    lblBottom.Visible = false;
                    lblRight.Visible = false;
                    lblTop.Visible = false;

                    // Centres the countdown image on the screen. For example, a 120x120 image on
                    // 1920x1080 gets top (1080-120)/2 = 480 and left (1920-120)/2 = 900.
                    picCounter.Top = (this.Height - picCounter.Height) / 2;
                    picCounter.Left = (this.Width - picCounter.Width) / 2;

                    pnlActions.Visible = false;
                }
                else
                {
                    //Transparent Form
                    lblMiddle.Visible = true;
                    // Region mode, or full screen without the taskbar. The header is hidden and a
                    // red outline is drawn round the capture area instead.
                    pnlHeader.Visible = false;

                    pnlActions.Visible = true;

                    int nTopPixels = 0;
                    int nRightPixels = 0;
                    int nLeftPixels = 0;
                    int nBottomPixels = 0;

                    int nTopBorder = 0;
                    int nBottomBorder = 0;
                    int nLeftBorder = 0;
                    int nRightBorder = 0;

                    int nWidthMinusBorders = 0;

                    int nXPos = 0;
                    int nYPos = 0;
                    int nWidth = 0;
                    int nHeight = 0;

                    // Full screen without the taskbar uses the working area, which leaves out the
                    // taskbar. Every other mode uses the selected region's offset and size from
                    // Program.
                    if (Program.bFullScreen && Program.bWithoutTaskBar)
                    {
                        //Using working area for full screen without taskbar.
                        nXPos = Screen.PrimaryScreen.WorkingArea.X;
                        nYPos = Screen.PrimaryScreen.WorkingArea.Y;
                        nWidth = Screen.PrimaryScreen.WorkingArea.Width;
                        nHeight = Screen.PrimaryScreen.WorkingArea.Height;
                    }
                    else
                    {
                        nXPos = Program.nOffSetX;
                        nYPos = Program.nOffsetY;
                        nWidth = Program.nSelectedResWidth;
                        nHeight = Program.nSelectedResHeight;
                    }

                    // Free pixels between the region and each screen edge. For example, a region
                    // at (100,50) sized 800x600 on 1920x1080 gives top 50, left 100, bottom
                    // 1080-50-600 = 430 and right 1920-100-800 = 1020.
                    nTopPixels = nYPos;

                    nLeftPixels = nXPos;

                    nBottomPixels = Screen.PrimaryScreen.Bounds.Height - nYPos - nHeight;

                    nRightPixels = Screen.PrimaryScreen.Bounds.Width - nXPos - nWidth;


                    //hide all lables
                    lblLeft.Visible = false;
                    lblBottom.Visible = false;
                    lblRight.Visible = false;
                    lblTop.Visible = false;




                    // Border thickness per side: 0 free pixels gives no border, 1 gives a 1-pixel
                    // border and anything larger gives 2. The outline therefore always fits in the
                    // gap between the region and the screen edge, just outside the region.
                    if (nTopPixels == 1)
                        nTopBorder = 1;
                    else if (nTopPixels > 1)
                        nTopBorder = 2;

                    if (nBottomPixels == 1)
                        nBottomBorder = 1;
                    else if (nBottomPixels > 1)
                        nBottomBorder = 2;

                    if (nLeftPixels == 1)
                        nLeftBorder = 1;
                    else if (nLeftPixels > 1)
                        nLeftBorder = 2;

                    if (nRightPixels == 1)
                        nRightBorder = 1;
                    else if (nRightPixels > 1)
                        nRightBorder = 2;

                    // The top line reaches over the left and right border widths so the corners
                    // are filled. In the example it sits at (98,48) and is 804 wide and 2 high.
                    if (nTopBorder > 0)
                    {
                        lblTop.Left = nXPos - nLeftBorder;
                        lblTop.Top = nYPos - nTopBorder;
                        lblTop.Width = nWidth + nLeftBorder + nRightBorder;
                        lblTop.Height = nTopBorder;
                        lblTop.Visible = true;
                    }

                    // The bottom line starts directly under the region at nYPos + nHeight and has
                    // the same extended width as the top line.
                    if (nBottomBorder > 0)
                    {
                        lblBottom.Left = nXPos - nLeftBorder;
                        lblBottom.Top = nYPos + nHeight;
                        lblBottom.Width = nWidth + nLeftBorder + nRightBorder;
                        lblBottom.Height = nBottomBorder;
                        lblBottom.Visible = true;
                    }

                    // The left and right lines span the region height plus both horizontal border
                    // thicknesses, so they meet the top and bottom lines at the corners.
                    if (nLeftBorder > 0)
                    {
                        lblLeft.Left = nXPos - nLeftBorder;
                        lblLeft.Top = nYPos - nTopBorder;
                        lblLeft.Width = nLeftBorder;
                        lblLeft.Height = nHeight + nTopBorder + nBottomBorder;
                        lblLeft.Visible = true;
                    }

                    if (nRightBorder > 0)
                    {
                        lblRight.Left = nXPos + nWidth;
                        lblRight.Top = nYPos - nTopBorder;
                        lblRight.Width = nRightBorder;
                        lblRight.Height = nHeight + nTopBorder + nBottomBorder;
                        lblRight.Visible = true;
                    }


                    // Sum of the top and bottom border thicknesses; it is used only in the
                    // room-below test that follows.
                    nWidthMinusBorders = nTopBorder + nBottomBorder;

                    //Locate Actions Panel
                    if (nBottomPixels > pnlActions.Height + nWidthMinusBorders)
                    {
                        // Panel placement is tried in this order: below, above, right, left. Below
                        // puts the panel under the bottom border with its right edge on the
                        // outline's right edge, clamped to x 0. In the example, 430 > 64+4, so top
                        // = 50+600+2 = 652 and left = 100+800+2-350 = 552.
                        pnlActions.Top = nYPos + nHeight + nBottomBorder;
                        pnlActions.Left = nXPos + nWidth + nRightBorder - pnlActions.Width;
                        if (pnlActions.Left < 0)
                            pnlActions.Left = 0;
                    }
                    else if (nTopPixels > pnlActions.Height + nTopBorder)
                    {
                        // Above: the panel's bottom edge rests on the top border, again
                        // right-aligned with the outline and clamped to x 0.
                        pnlActions.Top = nYPos - nTopBorder - pnlActions.Height;
                        pnlActions.Left = nXPos + nWidth + nRightBorder - pnlActions.Width;
                        if (pnlActions.Left < 0)
                            pnlActions.Left = 0;
                    }
                    else if (nRightPixels > pnlActions.Width + nRightBorder)
                    {
                        // Right: the panel's bottom edge lines up with the bottom of the outline,
                        // and its top is clamped to 0 when the region is shorter than the panel.
                        pnlActions.Top = nYPos + nHeight + nBottomBorder - pnlActions.Height;
                        pnlActions.Left = nXPos + nWidth + nRightBorder;
                        if (pnlActions.Top < 0)
                            pnlActions.Top = 0;
                    }
                    else if (nLeftPixels > pnlActions.Width + nLeftBorder)
                    {
                        // Left: the same vertical rule as the right side, with the panel ending
                        // just left of the left border.
                        pnlActions.Top = nYPos + nHeight + nBottomBorder - pnlActions.Height;
                        pnlActions.Left = nXPos - nLeftBorder - pnlActions.Width;
                        if (pnlActions.Top < 0)
                            pnlActions.Top = 0;
                    }
                    else
                    {
                        //No blank space, hide actions panel until recording completed                        
                        bNoSpaceForActions = true;
                        // No side has room. The panel is placed inside the region, 10 pixels in
                        // from the outline's bottom-right corner. Because it overlaps the captured
                        // area, bNoSpaceForActions keeps it hidden while recording runs.
                        pnlActions.Top = nYPos + nHeight + nBottomBorder - pnlActions.Height - 10;
                        pnlActions.Left = nXPos + nWidth + nRightBorder - pnlActions.Width - 10;
                    }

                    // The panel is hidden during the countdown in every layout; tmrCountDown_Tick
                    // decides whether to show it.
                    pnlActions.Visible = false;

                    // Centres the countdown image on the region rather than on the screen.
                    picCounter.Top = nYPos + (nHeight - picCounter.Height) / 2;
                    picCounter.Left = nXPos + (nWidth - picCounter.Width) / 2;

                    //Transparent Form
                    this.BackColor = Color.Gray;
                    this.TransparencyKey = Color.Gray;

                    // The form covers the primary screen from (0,0). The label and panel positions
                    // computed above are screen coordinates, and they are only correct while the
                    // form sits there at full size.
                    this.Height = Screen.PrimaryScreen.Bounds.Height;
                    this.Width = Screen.PrimaryScreen.Bounds.Width;
                    this.Top = 0;
                    this.Left = 0;
                }

                // Shows the configured shortcut texts under the pause/resume and stop buttons.
                lblPauseResumeShorcut.Text = Program.sPauseResumeShortcutDisplay;
                lblStopShortcut.Text = Program.sStartStopShortcutDisplay;

                // The first image is shown here, so the counter drops to 2 and the first tick
                // shows the next step.
                picCounter.Image = Properties.Resources.start_3;
                nCounter--;
                // With the countdown turned off, the image is hidden and the counter is set to 0.
                // The first tick, after 100 ms, then starts recording straight away.
                if (Program.bShowCountdown == false)
                {
                    picCounter.Visible = false;
                    tmrCountDown.Interval = 100;
                    nCounter = 0;
                }


                // For the listed language codes, button fonts shrink from the designer's 12 px to
                // 11 or 10 px, and the icon and text offsets move left from 9 and 29/34. Any other
                // code keeps the designer values.
                if (Program.sLanguageCode == "da")
                {
                    btnResume.Font = new Font(btnResume.Font.FontFamily, 11, btnResume.Font.Style, GraphicsUnit.Pixel);
                    btnPause.Font = new Font(btnPause.Font.FontFamily, 11, btnPause.Font.Style, GraphicsUnit.Pixel);
                    btnStop.Font = new Font(btnStop.Font.FontFamily, 11, btnStop.Font.Style, GraphicsUnit.Pixel);

                    //Change setting in side
                    btnPause.AdvancedImageSettings[0].ImageLeft = 5;
                    btnResume.AdvancedImageSettings[0].ImageLeft = 5;
                    btnStop.AdvancedImageSettings[0].ImageLeft = 5;
                    //Change setting in outside
                    btnPause.TextLeft = 25;
                    btnResume.TextLeft = 25;
                    btnStop.TextLeft = 25;
                }
                else if (Program.sLanguageCode == "nl")
                {
                    btnResume.Font = new Font(btnResume.Font.FontFamily, 11, btnResume.Font.Style, GraphicsUnit.Pixel);
                    btnPause.Font = new Font(btnPause.Font.FontFamily, 11, btnPause.Font.Style, GraphicsUnit.Pixel);
                    btnStop.Font = new Font(btnStop.Font.FontFamily, 11, btnStop.Font.Style, GraphicsUnit.Pixel);

                    //Change setting in side
                    btnPause.AdvancedImageSettings[0].ImageLeft = 5;
                    btnResume.AdvancedImageSettings[0].ImageLeft = 5;
                    btnStop.AdvancedImageSettings[0].ImageLeft = 5;
                    //Change setting in outside
                    btnPause.TextLeft = 25;
                    btnResume.TextLeft = 25;
                    btnStop.TextLeft = 25;
                }
                else if (Program.sLanguageCode == "hi")
                {
                    btnResume.Font = new Font(btnResume.Font.FontFamily, 10, btnResume.Font.Style, GraphicsUnit.Pixel);
                    btnPause.Font = new Font(btnPause.Font.FontFamily, 10, btnPause.Font.Style, GraphicsUnit.Pixel);
                    btnStop.Font = new Font(btnStop.Font.FontFamily, 10, btnStop.Font.Style, GraphicsUnit.Pixel);

                    //Change setting in side
                    btnPause.AdvancedImageSettings[0].ImageLeft = 2;
                    btnResume.AdvancedImageSettings[0].ImageLeft = 0;
                    btnStop.AdvancedImageSettings[0].ImageLeft = 2;
                    //Change setting in outside
                    btnPause.TextLeft = 21;
                    btnResume.TextLeft = 19;
                    btnStop.TextLeft = 21;
                }
                else if (Program.sLanguageCode == "fi")
                {
                    btnResume.Font = new Font(btnResume.Font.FontFamily, 11, btnResume.Font.Style, GraphicsUnit.Pixel);
                    btnPause.Font = new Font(btnPause.Font.FontFamily, 11, btnPause.Font.Style, GraphicsUnit.Pixel);
                    btnStop.Font = new Font(btnStop.Font.FontFamily, 11, btnStop.Font.Style, GraphicsUnit.Pixel);

                    //Change setting in side
                    btnPause.AdvancedImageSettings[0].ImageLeft = 5;
                    btnResume.AdvancedImageSettings[0].ImageLeft = 5;
                    btnStop.AdvancedImageSettings[0].ImageLeft = 5;
                    //Change setting in outside
                    btnPause.TextLeft = 25;
                    btnResume.TextLeft = 25;
                    btnStop.TextLeft = 25;
                }
                else if (Program.sLanguageCode == "fr")
                {
                    btnResume.Font = new Font(btnResume.Font.FontFamily, 11, btnResume.Font.Style, GraphicsUnit.Pixel);
                    btnPause.Font = new Font(btnPause.Font.FontFamily, 11, btnPause.Font.Style, GraphicsUnit.Pixel);
                    btnStop.Font = new Font(btnStop.Font.FontFamily, 11, btnStop.Font.Style, GraphicsUnit.Pixel);
                    // This branch also shrinks the Recording label to 11 px and moves the
                    // recording icon to x 2 and its label to x 34.
                    lblRecording.Font = new Font(lblRecording.Font.FontFamily, 11, lblRecording.Font.Style, GraphicsUnit.Pixel);

                    //Change setting in side
                    btnPause.AdvancedImageSettings[0].ImageLeft = 5;
                    btnResume.AdvancedImageSettings[0].ImageLeft = 5;
                    btnStop.AdvancedImageSettings[0].ImageLeft = 5;
                    //Change setting in outside
                    btnPause.TextLeft = 25;
                    btnResume.TextLeft = 25;
                    btnStop.TextLeft = 25;

                    picRecording.Left = 2;
                    lblRecording.Left = 34;
                }
                else if (Program.sLanguageCode == "de")
                {
                    btnResume.Font = new Font(btnResume.Font.FontFamily, 11, btnResume.Font.Style, GraphicsUnit.Pixel);
                    btnPause.Font = new Font(btnPause.Font.FontFamily, 11, btnPause.Font.Style, GraphicsUnit.Pixel);
                    btnStop.Font = new Font(btnStop.Font.FontFamily, 11, btnStop.Font.Style, GraphicsUnit.Pixel);
                    lblRecording.Font = new Font(lblRecording.Font.FontFamily, 11, lblRecording.Font.Style, GraphicsUnit.Pixel);

                    //Change setting in side
                    btnPause.AdvancedImageSettings[0].ImageLeft = 5;
                    btnResume.AdvancedImageSettings[0].ImageLeft = 5;
                    btnStop.AdvancedImageSettings[0].ImageLeft = 5;
                    //Change setting in outside
                    btnPause.TextLeft = 25;
                    btnResume.TextLeft = 25;
                    btnStop.TextLeft = 25;

                    picRecording.Left = 2;
                    lblRecording.Left = 34;
                }
                else if (Program.sLanguageCode == "it")
                {
                    btnResume.Font = new Font(btnResume.Font.FontFamily, 11, btnResume.Font.Style, GraphicsUnit.Pixel);
                    btnPause.Font = new Font(btnPause.Font.FontFamily, 11, btnPause.Font.Style, GraphicsUnit.Pixel);
                    btnStop.Font = new Font(btnStop.Font.FontFamily, 11, btnStop.Font.Style, GraphicsUnit.Pixel);
                    lblRecording.Font = new Font(lblRecording.Font.FontFamily, 11, lblRecording.Font.Style, GraphicsUnit.Pixel);

                    //Change setting in side
                    btnPause.AdvancedImageSettings[0].ImageLeft = 2;
                    btnResume.AdvancedImageSettings[0].ImageLeft = 0;
                    btnStop.AdvancedImageSettings[0].ImageLeft = 2;
                    //Change setting in outside
                    btnPause.TextLeft = 21;
                    btnResume.TextLeft = 19;
                    btnStop.TextLeft = 21;

                    picRecording.Left = 2;
                    lblRecording.Left = 34;
                }
                else if (Program.sLanguageCode == "no")
                {
                    //Change setting in side
                    btnPause.AdvancedImageSettings[0].ImageLeft = 5;
                    // Here only the offsets change; the button fonts keep the designer's 12 px.
                    btnResume.AdvancedImageSettings[0].ImageLeft = 5;
                    btnStop.AdvancedImageSettings[0].ImageLeft = 5;
                    //Change setting in outside
                    btnPause.TextLeft = 25;
                    btnResume.TextLeft = 25;
                    btnStop.TextLeft = 25;
                }
                else if (Program.sLanguageCode == "es")
                {
                    //Change setting in side
                    btnPause.AdvancedImageSettings[0].ImageLeft = 5;
                    btnResume.AdvancedImageSettings[0].ImageLeft = 5;
                    btnStop.AdvancedImageSettings[0].ImageLeft = 5;
                    //Change setting in outside
                    btnPause.TextLeft = 25;
                    btnResume.TextLeft = 25;
                    btnStop.TextLeft = 25;
                }
                else if (Program.sLanguageCode == "sv")
                {
                    //Change setting in side
                    btnPause.AdvancedImageSettings[0].ImageLeft = 5;
                    btnResume.AdvancedImageSettings[0].ImageLeft = 5;
                    btnStop.AdvancedImageSettings[0].ImageLeft = 5;
                    //Change setting in outside
                    btnPause.TextLeft = 25;
                    btnResume.TextLeft = 25;
                    btnStop.TextLeft = 25;
                }
                else if (Program.sLanguageCode == "ru")
                {
                    //Change setting in side
                    btnPause.AdvancedImageSettings[0].ImageLeft = 2;
                    btnResume.AdvancedImageSettings[0].ImageLeft = 0;
                    btnStop.AdvancedImageSettings[0].ImageLeft = 2;
                    //Change setting in outside
                    btnPause.TextLeft = 21;
                    btnResume.TextLeft = 18;
                    btnStop.TextLeft = 21;

                    // This branch uses 10 px, the smallest size, for the buttons and the Recording
                    // label.
                    btnResume.Font = new Font(btnResume.Font.FontFamily, 10, btnResume.Font.Style, GraphicsUnit.Pixel);
                    btnPause.Font = new Font(btnPause.Font.FontFamily, 10, btnPause.Font.Style, GraphicsUnit.Pixel);
                    btnStop.Font = new Font(btnStop.Font.FontFamily, 10, btnStop.Font.Style, GraphicsUnit.Pixel);
                    lblRecording.Font = new Font(lblRecording.Font.FontFamily, 10, lblRecording.Font.Style, GraphicsUnit.Pixel);
                }
                else if (Program.sLanguageCode == "tr")
                {
                    //Change setting in side
                    btnPause.AdvancedImageSettings[0].ImageLeft = 2;
                    btnResume.AdvancedImageSettings[0].ImageLeft = 0;
                    btnStop.AdvancedImageSettings[0].ImageLeft = 2;
                    //Change setting in outside
                    btnPause.TextLeft = 21;
                    btnResume.TextLeft = 18;
                    btnStop.TextLeft = 21;

                    btnResume.Font = new Font(btnResume.Font.FontFamily, 11, btnResume.Font.Style, GraphicsUnit.Pixel);
                    btnPause.Font = new Font(btnPause.Font.FontFamily, 11, btnPause.Font.Style, GraphicsUnit.Pixel);
                    btnStop.Font = new Font(btnStop.Font.FontFamily, 11, btnStop.Font.Style, GraphicsUnit.Pixel);
                    lblRecording.Font = new Font(lblRecording.Font.FontFamily, 11, lblRecording.Font.Style, GraphicsUnit.Pixel);
                }
                else if (Program.sLanguageCode == "pl")
                {
                    //Change setting in side
                    btnPause.AdvancedImageSettings[0].ImageLeft = 2;
                    btnResume.AdvancedImageSettings[0].ImageLeft = 0;
                    btnStop.AdvancedImageSettings[0].ImageLeft = 2;
                    //Change setting in outside
                    btnPause.TextLeft = 21;
                    btnResume.TextLeft = 18;
                    btnStop.TextLeft = 21;

                    btnResume.Font = new Font(btnResume.Font.FontFamily, 11, btnResume.Font.Style, GraphicsUnit.Pixel);
                    btnPause.Font = new Font(btnPause.Font.FontFamily, 11, btnPause.Font.Style, GraphicsUnit.Pixel);
                    btnStop.Font = new Font(btnStop.Font.FontFamily, 11, btnStop.Font.Style, GraphicsUnit.Pixel);
                    lblRecording.Font = new Font(lblRecording.Font.FontFamily, 11, lblRecording.Font.Style, GraphicsUnit.Pixel);
                }
                    
                // The countdown is the last step inside the try. An exception anywhere above
                // leaves this timer off, and recording never starts from this form.
                tmrCountDown.Enabled = true;



            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("frmActions_Load", ex.Message, "frmActions");
            }
        }

        /// <summary>
        /// Closes the form from the hidden Close button; nothing is stopped or saved here.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("button1_Click", ex.Message, "frmActions");
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            try
            {
                Program.oMainForm.PauseRecording();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("button3_Click", ex.Message, "frmActions");
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            try
            {
                Program.oMainForm.ResumeRecording();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("button4_Click", ex.Message, "frmActions");
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                Program.oMainForm.StopSaveRecording();
                this.Close();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("button2_Click", ex.Message, "frmActions");
            }
        }

        private void button5_Click(object sender, EventArgs e)
        {
            try
            {
                // Discards only after the user answers Yes to the confirmation box; No leaves the
                // recording untouched.
                if (MessageBox.Show("Do you want to discard recording.", "Discard Recording", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    //Discard Recording.
                    Program.oMainForm.DiscardRecording();
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("button5_Click", ex.Message, "frmActions");
            }
        }

        /// <summary>
        /// The Stop &amp; Save button, the tray menu item, the auto-stop timer and the start/stop
        /// shortcut all end in StopRecording.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            try
            {
                StopRecording();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnStop_Click", ex.Message, "frmActions");
            }
        }

        private void StopRecording()
        {
            try
            {
                // Flag for other code that a stop is in progress; it is set before any other step.
                Program.bStopProcessRunning = true;

                // The tray icon is disposed and its animation stopped before the form closes.
                CloseNotifyIcon();

                toolStripMenuItemPause.Visible = false;
                toolStripMenuItemResume.Visible = true;

                // Shortcut handlers are removed first, so a key pressed during the stop no longer
                // reaches this closing form.
                RemoveHandlerForShortcutKeys();

                // Read before the pause call so it holds the state before stopping. If recording
                // was already paused, the local PauseRecording has already added the last span to
                // nPreviousElapsedTime, and adding again would count the paused time.
                bool bWasPaused = Program.oMainForm.bRecordingPaused;

                Program.oMainForm.PauseRecording();

                // An existing finish form is reused unless it has been disposed; a disposed
                // instance is replaced by a new one.
                if (Program.ofrmFinish != null && Program.ofrmFinish.IsDisposed)
                {
                    Program.ofrmFinish = null;
                }

                if (Program.ofrmFinish == null)
                {
                    Program.ofrmFinish = new frmFinish();
                }

                // Folds the last running span into the total. For example, with a base time of
                // 10:00:00, a previous total of 30 s and a stop at 10:00:45, the total becomes
                // 45+30 = 75 s.
                if (!bWasPaused)
                    Program.nPreviousElapsedTime = DateTime.Now.Subtract(Program.dtCurrentBaseTime).TotalSeconds + Program.nPreviousElapsedTime;
                // The finish form is shown before this form closes.
                Program.ofrmFinish.Show();
                this.Close();

            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("StopRecording", ex.Message, "frmActions");
            }
        }

        private void btnResume_Click(object sender, EventArgs e)
        {
            try
            {
                ResumeRecording();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnResume_Click", ex.Message, "frmActions");
            }
        }

        private void btnPause_Click(object sender, EventArgs e)
        {
            try
            {
                PauseRecording();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnPause_Click", ex.Message, "frmActions");
            }
        }

        /// <summary>
        /// Shared by the Pause button, the tray menu, a tray double-click and the pause/resume
        /// shortcut.
        /// </summary>
        private void PauseRecording()
        {
            try
            {
                Program.bPauseProcessRunning = true;

                // In full screen with the taskbar the compact window is hidden while recording, so
                // pausing brings it back.
                this.Show();

                toolStripMenuItemPause.Visible = false;
                toolStripMenuItemResume.Visible = true;

                // The panel is shown even when bNoSpaceForActions is set, so it covers part of the
                // region while paused.
                pnlActions.Visible = true;

                Program.oMainForm.PauseRecording();

                // btnPause and btnResume share location (128,10), so swapping their visibility
                // toggles one slot between the two actions.
                btnPause.Visible = false;
                btnResume.Visible = true;


                picRecording.Image = Properties.Resources.recording_icon_dis;

                // The stop button takes its alternate images while paused; ResumeRecording puts
                // back the normal ones.
                btnStop.AdvancedImageSettings[0].ImageNormal = Properties.Resources.stop_h;
                btnStop.NormalImage = Properties.Resources.stop_save_btn_d;
                btnStop.Refresh();

                // The label must be updated before the total is folded in at the end. UpdateLabel
                // adds now minus base to nPreviousElapsedTime, so after the fold it would count
                // the last span twice until resume moves the base.
                UpdateLabel();

                // The clock stops and the label stays frozen at the paused total.
                tmrTime.Stop();

                toolStripMenuItemStop.Image = Properties.Resources.stop_h;
                // Animation stops and the tray shows the fixed paused icon.
                tmrAnimate.Stop();
                notifyIcon1.Icon = Properties.Resources.recording_tray_icon_3;

                // For example, base 10:00:00, previous total 0 and a pause at 10:01:05 leave a
                // total of 65 s. The label shows 00:01:05 until resume.
                Program.nPreviousElapsedTime = DateTime.Now.Subtract(Program.dtCurrentBaseTime).TotalSeconds + Program.nPreviousElapsedTime;

            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("PauseRecording", ex.Message, "frmActions");
            }
        }

        /// <summary>
        /// Mirrors PauseRecording: it hides controls that would cover the capture, resumes the main
        /// form, restores the normal images and restarts the clock from a new base.
        /// </summary>
        private void ResumeRecording()
        {
            try
            {
                Program.bResumeProcessRunning = true;

                //Hide Screen on resume for full screen capture
                if (bNoSpaceForActions)
                {
                    // With no room outside the region, the panel would sit over the captured area,
                    // so it is hidden again.
                    pnlActions.Visible = false;
                }
                else if (Program.bFullScreen)
                {
                    // In full screen without the taskbar the window stays as it is. In full screen
                    // with the taskbar the whole compact window is hidden while recording runs.
                    if (Program.bWithoutTaskBar)
                    {
                        //Do nothing. Just keep it as it is for without taskbar full screen capture.
                    }
                    else
                        this.Hide();
                }

                Program.oMainForm.ResumeRecording();

                toolStripMenuItemPause.Visible = true;
                toolStripMenuItemResume.Visible = false;

                btnPause.Visible = true;
                btnResume.Visible = false;

                picRecording.Image = Properties.Resources.recording_animation;

                btnStop.AdvancedImageSettings[0].ImageNormal = Properties.Resources.stop_n;
                btnStop.NormalImage = Properties.Resources.stop_save_btn_n;
                btnStop.Refresh();

                // The new base means the clock adds only time since resume to the paused total.
                // For example, 65 s paused and 10 s after resume the label shows 00:01:15.
                Program.dtCurrentBaseTime = DateTime.Now;


                toolStripMenuItemStop.Image = Properties.Resources.stop_n;
                notifyIcon1.Icon = Properties.Resources.recording_tray_icon_1;
                tmrAnimate.Start();
                tmrTime.Start();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ResumeRecording", ex.Message, "frmActions");
            }
        }

        /// <summary>
        /// Drags the form by its header or title, which are visible only in the compact full-screen
        /// window.
        /// </summary>
        private void pnlHeader_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                Program.DragForm(this, e);
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("pnlHeader_MouseDown", ex.Message, "frmActions");
            }
        }

        /// <summary>
        /// Fires once a second while recording runs; it is stopped on pause and restarted on
        /// resume.
        /// </summary>
        private void tmrTime_Tick(object sender, EventArgs e)
        {
            try
            {
                UpdateLabel();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("tmrTime_Tick", ex.Message, "frmActions");
            }
        }

        private void UpdateLabel()
        {
            try
            {
                // Elapsed seconds are the current span plus the total from earlier spans. For
                // example, 3725 s becomes a TimeSpan of 1 hour, 2 minutes and 5 seconds, shown as
                // 01:02:05.
                double nSeconds = DateTime.Now.Subtract(Program.dtCurrentBaseTime).TotalSeconds + Program.nPreviousElapsedTime;
                TimeSpan tSpan = TimeSpan.FromSeconds(nSeconds);
                lblTime.Text = string.Format("{0:00}:{1:00}:{2:00}", tSpan.Hours, tSpan.Minutes, tSpan.Seconds);
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("UpdateLabel", ex.Message, "frmActions");
            }
        }

        private void tmrStopTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // dtStopBaseTime is set once at the end of the countdown and is not moved by pause
                // or resume, so the limit counts wall time including pauses.
                double nSeconds = DateTime.Now.Subtract(Program.dtStopBaseTime).TotalSeconds;

                if (nSeconds >= nStopRecordingSeconds)
                {
                    // The timer is stopped before stopping so a later tick cannot call
                    // StopRecording a second time.
                    tmrStopTimer.Stop();

                    StopRecording();
                    
                }

            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("tmrStopTimer_Tick", ex.Message, "frmActions");
            }
        }

        /// <summary>
        /// Subscribe to main form events required for pause/resume and start/stop shortcut key  event
        /// </summary>
        public void SetHandlerForShortcutKeys()
        {
            try
            {
                //Add Event Handler of Shortcut Keys
                oStartStopShortcutKeyPressed = new frmMain.delStartStopShortcutKeyPressed(oMainForm_StartStopShortcutKeyPressed);
                // Each call overwrites the stored delegate. Only the last one subscribed can be
                // removed by RemoveHandlerForShortcutKeys, so calls are expected to be paired.
                Program.oMainForm.StartStopShortcutKeyPressed += oStartStopShortcutKeyPressed;

                oPauseResumeShortcutKeyPressed = new frmMain.delPauseResumeShortcutKeyPressed(oMainForm_PauseResumeShortcutKeyPressed);
                Program.oMainForm.PauseResumeShortcutKeyPressed += oPauseResumeShortcutKeyPressed;

            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("SetHandlerForShortcutKeys", ex.Message, "frmActions");
            }
        }

        /// <summary>
        /// Unsubscribe events of main form which are defined for pause/resume and start/stop shortcut keys
        /// </summary>
        public void RemoveHandlerForShortcutKeys()
        {
            try
            {
                //Remove Event Handler of Shortcut Keys
                if (oStartStopShortcutKeyPressed != null)
                {
                    // After unsubscribing, the field is nulled, so a second call does nothing.
                    Program.oMainForm.StartStopShortcutKeyPressed -= oStartStopShortcutKeyPressed;
                    oStartStopShortcutKeyPressed = null;
                }

                if (oPauseResumeShortcutKeyPressed != null)
                {
                    Program.oMainForm.PauseResumeShortcutKeyPressed -= oPauseResumeShortcutKeyPressed;
                    oPauseResumeShortcutKeyPressed = null;
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("RemoveHandlerForShortcutKeys", ex.Message, "frmActions");
            }
        }

        /// <summary>
        /// The main form passes its paused state. True resumes and false pauses, so one key toggles
        /// between the two.
        /// </summary>
        private void oMainForm_PauseResumeShortcutKeyPressed(object sender, bool bRecordingPaused)
        {
            try
            {
                if (bRecordingPaused)
                {
                    ResumeRecording();
                }
                else
                {
                    PauseRecording();
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("oMainForm_PauseResumeShortcutKeyPressed", ex.Message, "frmActions");
            }
        }

        /// <summary>
        /// Recording is already running while this form exists, so the start/stop key only stops
        /// it.
        /// </summary>
        private void oMainForm_StartStopShortcutKeyPressed(object sender)
        {
            try
            {
                StopRecording();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("oMainForm_StartStopShortcutKeyPressed", ex.Message, "frmActions");
            }
        }


        /// <summary>
        /// A counter above zero advances the countdown image. At zero the overlay is rebuilt for
        /// recording and recording starts.
        /// </summary>
        private void tmrCountDown_Tick(object sender, EventArgs e)
        {
            try
            {
                if (nCounter == 0)
                {
                    // Turned off first so the start sequence runs only once.
                    tmrCountDown.Enabled = false;

                    picCounter.Visible = false;

                    // Layout is held for the many control changes below and released by
                    // ResumeLayout at the end.
                    this.SuspendLayout();

                    if (Program.bFullScreen && !Program.bWithoutTaskBar)
                    {
                        // Full screen with the taskbar: the screen-sized transparent layer becomes
                        // a hidden, opaque compact window holding the header and actions panel. It
                        // appears again on pause.
                        this.Hide();

                        lblLeft.Visible = false;
                        lblBottom.Visible = false;
                        lblRight.Visible = false;
                        lblTop.Visible = false;

                        // Clearing the transparency key makes the gray background opaque in the
                        // compact window.
                        this.TransparencyKey = Color.Empty;
                        pnlHeader.Visible = true;
                        lblMiddle.Visible = false;

                        
                        pnlActions.Visible = true;
                        pnlActions.Left = 0;
                        pnlActions.Top = pnlHeader.Height;

                        // The window is the panel's 350 width and header plus panel high, centred.
                        // On 1920x1080 that is 27+64 = 91 high, at left (1920-350)/2 = 785 and top
                        // (1080-91)/2 = 494.
                        this.Width = 350;
                        this.Height = pnlHeader.Height + pnlActions.Height;
                        this.Left = (Screen.PrimaryScreen.Bounds.Width - this.Width) / 2;
                        this.Top = (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2;
                    }
                    else
                    {
                        // In region mode the panel appears only when Load found room outside the
                        // region.
                        if (bNoSpaceForActions == false)
                        {
                            //Show actions panel only if space is available.
                            pnlActions.Visible = true;
                        }

                    }


                    // Recording starts only now, after the countdown and the layout switch.
                    Program.oMainForm.StartActualRecording();

                    notifyIcon1.Text = Program.sAppTitle;
                    notifyIcon1.BalloonTipText = Program.sAppTitle;
                    notifyIcon1.BalloonTipTitle = Program.sAppTitle;
                    notifyIcon1.Icon = Properties.Resources.recording_tray_icon_1;
                    notifyIcon1.ContextMenuStrip = contextMenuStrip1;
                    // After the text, icon and menu are set, the tray entry is turned off and on
                    // again so it shows them.
                    notifyIcon1.Visible = false;
                    notifyIcon1.Visible = true;
                    tmrAnimate.Enabled = true;

                    // Both bases get the same start moment. The clock base moves on each resume,
                    // while the stop base stays fixed for the auto-stop check.
                    Program.dtCurrentBaseTime = DateTime.Now;
                    Program.dtStopBaseTime = DateTime.Now;

                    tmrTime.Start();

                    // The user's limit applies only when auto-stop is turned on.
                    if (Program.bStopRecordingAfter)
                    {
                        nStopRecordingSeconds = Program.nStopRecordingAfterSeconds;
                        tmrStopTimer.Start(); //start the timer to check if recording stop time has reached
                    }

                    // True when the program is not registered or has expired.
                    bool bSoftwareExpired = false;

                    if (!Program.bRegistered)
                    {
                        bSoftwareExpired = true;
                    }
                    else if (Program.bExpired)
                    {
                        bSoftwareExpired = true;
                    }

                    if (bSoftwareExpired)
                    {
                        // This runs after the user-limit branch, so 120 s replaces any user limit.
                        // For example, a 600 s setting on an unregistered copy still stops after
                        // about 120 s.
                        nStopRecordingSeconds = 120;
                        tmrStopTimer.Start(); //start the timer to check if recording stop time has reached  
                    }

                    this.ResumeLayout();

                }
                else
                {
                    // A counter of 2 shows the second image and 1 shows the last one; the
                    // decrement below makes the following tick reach 0.
                    if (nCounter == 2)
                    {
                        picCounter.Image = Properties.Resources.start_2;
                    }
                    else
                    {
                        picCounter.Image = Properties.Resources.start_1;
                    }


                    nCounter--;
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("tmrCountDown_Tick", ex.Message, "frmActions");
            }

        }

        private void toolStripMenuItemPause_Click(object sender, EventArgs e)
        {
            try
            {
                PauseRecording();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("toolStripMenuItemPause_Click", ex.Message, "frmActions");
            }
        }

        private void toolStripMenuItemResume_Click(object sender, EventArgs e)
        {
            try
            {
                ResumeRecording();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("toolStripMenuItemResume_Click", ex.Message, "frmActions");
            }
            
        }

        private void toolStripMenuItemStop_Click(object sender, EventArgs e)
        {
            try
            {
                StopRecording();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("toolStripMenuItemStop_Click", ex.Message, "frmActions");
            }
        }

        /// <summary>
        /// Called by StopRecording. It disposes the tray icon and stops the timer that swaps its
        /// image.
        /// </summary>
        public void CloseNotifyIcon()
        {
            try
            {
                notifyIcon1.Dispose();
                tmrAnimate.Enabled = false;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("CloseNotifyIcon", ex.Message, "frmActions");
            }
        }

        private void tmrAnimate_Tick(object sender, EventArgs e)
        {
            try
            {
                // Every 500 ms the tray icon swaps between two frames, producing a blink while
                // recording runs.
                if (bAlternatetrayIcon == false)
                {
                    notifyIcon1.Icon = Properties.Resources.recording_tray_icon_2;
                }
                else
                {
                    notifyIcon1.Icon = Properties.Resources.recording_tray_icon_1;
                }
                bAlternatetrayIcon = !bAlternatetrayIcon;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("tmrAnimate_Tick", ex.Message, "frmActions");
            }
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Only a left double-click acts; it pauses or resumes according to the main form's
                // paused flag.
                if (e.Button == MouseButtons.Left)
                {
                    if (Program.oMainForm.bRecordingPaused)
                    {
                        ResumeRecording();
                    }
                    else
                    {
                        PauseRecording();
                    }
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("notifyIcon1_MouseDoubleClick", ex.Message, "frmActions");
            }
        }



    }
}
