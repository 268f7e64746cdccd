using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace YouTubeDownloader
{
    /// <summary>
    /// The plain layout the small screens share (settings, register, download, report, offers and
    /// nags): a fixed white dialog whose labels, boxes and buttons are placed in code, plus the
    /// slide-in from the screen's bottom right that ShowAnimated gives the pop-ups.
    /// </summary>
    public class frmPlainScreen : Form
    {
        #region Fields

        /// <summary>Error log tagged with the screen's class name.</summary>
        protected cErrorLog oErrorLog = new cErrorLog();

        /// <summary>Moves a ShowAnimated pop-up up until it sits on the working area's bottom.</summary>
        private Timer tmrSlide;

        #endregion

        #region Constructor

        /// <summary>Sets up an empty fixed dialog of the given client size with the caption given.</summary>
        public frmPlainScreen(string sCaption, int nWidth, int nHeight)
        {
            oErrorLog.ClassName = GetType().Name;
            oErrorLog.DisableLogging = Program.DisableLogging;
            Text = sCaption;
            ClientSize = new Size(nWidth, nHeight);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            BackColor = Color.White;
            Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
        }

        #endregion

        #region Layout helpers

        /// <summary>Adds a label spanning the dialog's width at the given top.</summary>
        protected Label AddText(string sText, int nTop, int nHeight)
        {
            Label oLabel = new Label();
            oLabel.Text = sText;
            oLabel.SetBounds(12, nTop, ClientSize.Width - 24, nHeight);
            Controls.Add(oLabel);
            return oLabel;
        }

        /// <summary>Adds a label and, beside it, the given input control.</summary>
        protected T AddField<T>(string sCaption, T oControl, int nTop) where T : Control
        {
            Label oLabel = new Label();
            oLabel.Text = sCaption;
            oLabel.SetBounds(12, nTop + 3, 150, 20);
            Controls.Add(oLabel);
            oControl.SetBounds(168, nTop, ClientSize.Width - 180, 22);
            Controls.Add(oControl);
            return oControl;
        }

        /// <summary>Adds a button at the given place that runs oClick.</summary>
        protected Button AddButton(string sText, int nLeft, int nTop, EventHandler oClick)
        {
            Button oButton = new Button();
            oButton.Text = sText;
            oButton.SetBounds(nLeft, nTop, 110, 28);
            oButton.Click += oClick;
            Controls.Add(oButton);
            return oButton;
        }

        /// <summary>Opens a web page in the default browser; a failure is only logged.</summary>
        protected void OpenUrl(string sUrl)
        {
            try
            {
                Process.Start(sUrl);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("OpenUrl", ex.Message);
            }
        }

        /// <summary>The vendor's purchase page, tagged with the setup source and campaign like the nags' links.</summary>
        protected static string GetPurchaseUrl(string sStep)
        {
            return Program.sPurchasePageUrl + "?utm_source=" + Program.sSetupSource + "&utm_campaign=" + Program.sSetupCampaign + "&step=" + sStep;
        }

        #endregion

        #region ShowAnimated

        /// <summary>
        /// Shows the screen without blocking, just below the working area's bottom right corner, and
        /// slides it up into view.
        /// </summary>
        public void ShowAnimated()
        {
            try
            {
                if (Program.oFrmMain != null && Program.oFrmMain.InvokeRequired)
                {
                    Program.oFrmMain.Invoke(new MethodInvoker(ShowAnimated));
                    return;
                }
                Rectangle oArea = Screen.PrimaryScreen.WorkingArea;
                StartPosition = FormStartPosition.Manual;
                Location = new Point(oArea.Right - Width, oArea.Bottom);
                TopMost = true;
                Show();
                tmrSlide = new Timer();
                tmrSlide.Interval = 10;
                tmrSlide.Tick += tmrSlide_Tick;
                tmrSlide.Enabled = true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("ShowAnimated", ex.Message);
            }
        }

        /// <summary>Moves the pop-up 10 px up per tick until its bottom meets the working area's bottom.</summary>
        private void tmrSlide_Tick(object sender, EventArgs e)
        {
            try
            {
                int nDestinationY = Screen.PrimaryScreen.WorkingArea.Bottom - Height;
                int nNewY = Math.Max(Location.Y - 10, nDestinationY);
                Location = new Point(Location.X, nNewY);
                if (nNewY == nDestinationY)
                    tmrSlide.Enabled = false;
            }
            catch (Exception ex)
            {
                tmrSlide.Enabled = false;
                oErrorLog.Write("tmrSlide_Tick", ex.Message);
            }
        }

        #endregion
    }
}
