/*
 * The form shown after recording stops. It starts the stop-and-save work, shows the combining
 * progress, and unlocks the follow-up actions once saving ends. Load subscribes to two main-form
 * events and enables timer1. The first tick starts StopRecording on a background thread.
 * CombineProcessProgress updates the bar, and RecordingStopped swaps the "saving" panel for the
 * "saved" panel and enables the Open Folder, Play Video and Record More buttons. Either event may
 * be raised off the UI thread, so both handlers marshal through Invoke before touching controls.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using Microsoft.Win32;

namespace FastScreenRecorder
{
    public partial class frmFinish : Form
    {
        #region ProgressBar

        /// <summary>
        /// Signature ShowProgress uses to re-enter itself on the UI thread with the same
        /// percentage.
        /// </summary>
        private delegate void delShowProgress(double nProgress);

        /// <summary>
        /// Raw Win32 SendMessage, used in Load to set the bar and background colours on the native
        /// progress control.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// Standard common-control message ids: PBM_SETBARCOLOR is 0x400 + 9 = 0x409 and
        /// PBM_SETBKCOLOR is 0x2000 + 1 = 0x2001.
        /// </summary>
        private const int WM_USER = 0x400;
        private const int CCM_FIRST = 0x2000;
        private const int PBM_SETBARCOLOR = (WM_USER + 9);
        private const int PBM_SETBKCOLOR = CCM_FIRST + 0x0001;

        #endregion

        public frmFinish()
        {
            InitializeComponent();
        }

        #region Header Move
        /// <summary>
        /// Wired to both pnlHeader and lblTitle, so dragging either moves the borderless form.
        /// </summary>
        private void pnlHeader_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                Program.DragForm(this, e);
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("pnlHeader_MouseDown", ex.Message, "frmFinish");
            }
        }
        #endregion

        #region Minimize & Close Form

        private void btnMinimize_Click(object sender, EventArgs e)
        {
            try
            {
                this.WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnMinimize_Click", ex.Message, "frmFinish");
            }
        }

        /// <summary>
        /// btnOpenFolder is only enabled by RecordingStopped, so its Enabled state tells whether
        /// saving has finished. An unfinished save needs confirmation, and No leaves the form open
        /// with saving still running. Yes stops the running process first, then the same return
        /// path as Record More follows: close this form, clear the recording flag, show the main
        /// form and its area selection.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                if (!btnOpenFolder.Enabled) //If video not saved completely
                {
                    if (MessageBox.Show(Properties.Resources.Finish_NotSaved, Program.sAppTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        return;
                    }

                    Program.StopPreviousProcess();
                }

                Program.bStopProcessRunning = false;
                this.Close();
                Program.bRecordingStarted = false;
                Program.oMainForm.Show();
                Program.oMainForm.ShowAreaSelection();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnClose_Click", ex.Message, "frmFinish");
            }
        }
        #endregion

        /// <summary>
        /// Builds the localized UI, hooks the main-form events, and starts the timer that launches
        /// saving. Any exception is logged and the rest of the setup is skipped.
        /// </summary>
        private void frmFinish_Load(object sender, EventArgs e)
        {
            try
            {
                //Top Header Text
                this.Text = Program.sAppTitle;
                lblTitle.Text = Program.sAppTitle;

                //All Text from Language Setting
                lblPleaseWait.Text = Properties.Resources.Finish_PleaseWait;
                lblVideoSaving.Text = Properties.Resources.Finish_Saving;
                lblSaved.Text = Properties.Resources.Finish_Saved;
                lblPlay.Text = Properties.Resources.Finish_PlayVideo;
                btnOpenFolder.Text = Properties.Resources.Finish_OpenFolder;
                btnPlayVideo.Text = Properties.Resources.Finish_PlayVideoBtn;
                btnRecordMore.Text = Properties.Resources.Finish_RecordMore;

                //Buttons Icons        
                ImageSettings imgsetting = new ImageSettings();
                // Each button gets an overlay icon at the given offset, plus a disabled variant
                // that shows while the buttons stay disabled during saving.
                imgsetting.ImageNormal = Properties.Resources.folder_icon;
                imgsetting.ImageDisabled = Properties.Resources.folder_dis;
                imgsetting.ImageLeft = 37;
                imgsetting.ImageTop = 6;
                btnOpenFolder.AdvancedImageSettings.Add(imgsetting);

                imgsetting = new ImageSettings();
                imgsetting.ImageNormal = Properties.Resources.play_icon;
                imgsetting.ImageDisabled = Properties.Resources.play_dis;
                imgsetting.ImageLeft = 37;
                imgsetting.ImageTop = 6;
                btnPlayVideo.AdvancedImageSettings.Add(imgsetting);

                imgsetting = new ImageSettings();
                imgsetting.ImageNormal = Properties.Resources.recording_icon;
                imgsetting.ImageDisabled = Properties.Resources.recording_icon_dis;
                imgsetting.ImageLeft = 45;
                imgsetting.ImageTop = 14;
                btnRecordMore.AdvancedImageSettings.Add(imgsetting);

                //Event Handler
                Program.oMainForm.RecordingStopped += new frmMain.delRecordingStopped(oMainForm_RecordingStopped);
                // Progress events feed pbProgress, while the stopped event is the only thing that
                // enables the buttons.
                Program.oMainForm.CombineProcessProgress += new frmMain.delCombineProcessProgress(oMainForm_CombineProcessProgress);

                //Timer - Start
                timer1.Enabled = true;

                //Always On Top
                Program.ShowWindowsTopMost(this.Handle);

                //Set Progressbar Color
                SendMessage(pbProgress.Handle, PBM_SETBARCOLOR, 0, System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.FromArgb(0, 210, 173)));
                // Colours go through COLORREF values from ColorTranslator.ToWin32, because the
                // native control expects that format.
                SendMessage(pbProgress.Handle, PBM_SETBKCOLOR, 0, System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.White));
                pbProgress.Style = ProgressBarStyle.Continuous;

            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("frmFinish_Load", ex.Message, "frmFinish");
            }
        }

        /// <summary>
        /// Percent = (finished segments time + current segment time) / total elapsed time × 100.
        /// For example, 30 + 15 over 60 gives 75. The result is capped at 99, so the bar never
        /// shows completion; the saved panel replaces it instead. A zero elapsed time skips the
        /// update rather than dividing by zero.
        /// </summary>
        private void oMainForm_CombineProcessProgress(object sender)
        {
            try
            {
                if (Program.nPreviousElapsedTime > 0)
                {
                    double nProgress = (Program.nPreviousSegmentsTime + Program.nCurrentSegmentTime) / Program.nPreviousElapsedTime * 100;
                    if (nProgress > 99)
                    {
                        nProgress = 99;
                    }

                    ShowProgress(nProgress);
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("oMainForm_CombineProcessProgress", ex.Message, "frmFinish");
            }
        }

        private void ShowProgress(double nProgress)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Invoke is synchronous, so the raising thread waits until the bar has been
                    // updated.
                    this.Invoke(new delShowProgress(ShowProgress), new object[] { nProgress });
                }
                else
                {
                    // Convert.ToInt32 rounds half to even, so 74.5 becomes 74. A value outside the
                    // bar's Minimum..Maximum throws, and the catch below logs it.
                    pbProgress.Value = Convert.ToInt32(nProgress);
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ShowProgress", ex.Message, "frmFinish");
            }
        }

        /// <summary>
        /// Called from whichever thread raises the event; it hops to the UI thread before changing
        /// panels and buttons.
        /// </summary>
        private void oMainForm_RecordingStopped(object sender)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(RecordingStopped));
                }
                else
                {
                    RecordingStopped();
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("oMainForm_RecordingStopped", ex.Message, "frmFinish");
            }
        }

        /// <summary>
        /// Both panels share the same location, so toggling visibility replaces the saving view
        /// with the saved view in place.
        /// </summary>
        private void RecordingStopped()
        {
            try
            {
                pnlSaved.Visible = true;
                pnlSaving.Visible = false;

                //Enable Buttons
                btnOpenFolder.Enabled = true;
                btnPlayVideo.Enabled = true;
                btnRecordMore.Enabled = true;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("RecordingStopped", ex.Message, "frmFinish");
            }
        }

        #region Others

        /// <summary>
        /// Disabling the timer first makes this tick run only once. Because it fires after Load
        /// returns, the form is already up before saving begins.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                timer1.Enabled = false;

                Thread oThread = new Thread(new ThreadStart(StopRecording));
                // A background thread does not keep the process alive if the application exits
                // during saving.
                oThread.IsBackground = true;
                oThread.Start();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("timer1_Tick", ex.Message, "frmFinish");
            }
        }

        /// <summary>
        /// Runs on the worker thread. StopSaveRecording blocks here, and its progress and
        /// completion reach this form through the subscribed events.
        /// </summary>
        private void StopRecording()
        {
            try
            {
                Program.oMainForm.StopSaveRecording();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("StopRecording", ex.Message, "frmFinish");
            }
        }

        /// <summary>
        /// Same return path as btnClose_Click without the confirmation. The button is only enabled
        /// after saving finishes.
        /// </summary>
        private void btnRecordMore_Click(object sender, EventArgs e)
        {
            try
            {
                Program.bStopProcessRunning = false;
                this.Close();
                Program.bRecordingStarted = false;
                Program.oMainForm.Show();
                Program.oMainForm.ShowAreaSelection();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnRecordMore_Click", ex.Message, "frmFinish");
            }
        }

        /// <summary>
        /// If the expected video file is missing, the shell opens the recording folder instead.
        /// Otherwise the file is highlighted in Explorer.
        /// </summary>
        private void btnOpenFolder_Click(object sender, EventArgs e)
        {
            try
            {
                if (!File.Exists(Program.sCurrentVideoFileName))
                {
                    System.Diagnostics.Process.Start(Program.sRecordingLocation);
                }
                else
                {
                    YouTubeDownloader.OpenInExplorer.HighlightFile(Program.sCurrentVideoFileName);
                }
                
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnOpenFolder_Click", ex.Message, "frmFinish");
            }
        }

        /// <summary>
        /// The path is wrapped in quotes so that a path with spaces reaches the player as a single
        /// argument.
        /// </summary>
        private void btnPlayVideo_Click(object sender, EventArgs e)
        {
            try
            {
                PlayVideo("\"" + Program.sCurrentVideoFileName + "\"");
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnPlayVideo_Click", ex.Message, "frmFinish");
            }
        }

        /// <summary>
        /// Opens the video with a player whose path is read from the per-user Software registry key
        /// when that executable exists. Otherwise the shell opens it with the default file
        /// association. Every failure is swallowed silently, so a failed launch gives the user no
        /// message.
        /// </summary>
        public static void PlayVideo(string sVideoFile)
        {
            try
            {
                RegistryKey oReg = null;
                RegistryKey oKey = null;

                try
                {
                    if (Program.bFvpChecked == false)//check once
                    {
                        // Set before the lookup, so the registry is read at most once per run,
                        // even if the read fails; later calls reuse sFvpPath and bFvpInstalled.
                        Program.bFvpChecked = true;

                        oReg = Registry.CurrentUser.OpenSubKey("Software", false);

                        if (oReg != null)
                        {
                            oKey = oReg.OpenSubKey(string.Format("{0}", @"GardaTec\FastVideoPlayer"));
                            if (oKey != null)
                            {
                                Program.sFvpPath = Program.GetStringFromRegistry(oKey, "Path");

                                if (File.Exists(Program.sFvpPath))
                                {
                                    Program.bFvpInstalled = true;
                                }

                                // Keys are closed and nulled as soon as they are used, so the
                                // finally block only closes keys left open by an exception.
                                oKey.Close();
                                oKey = null;
                            }

                            oReg.Close();
                            oReg = null;
                        }
                    }

                    if (Program.bFvpInstalled)
                    {
                        System.Diagnostics.Process.Start(Program.sFvpPath, sVideoFile);
                    }
                    else
                    {
                        System.Diagnostics.Process.Start(sVideoFile);
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (oKey != null)
                    {
                        oKey.Close();
                        oKey = null;
                    }

                    if (oReg != null)
                    {
                        oReg.Close();
                        oReg = null;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
