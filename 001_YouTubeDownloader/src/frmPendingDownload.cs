/*
 * Shows a borderless, topmost popup that slides up at the bottom-right of the primary screen's
 * working area, lists up to three pending video downloads, then slides back down and closes
 * itself. The caller sets the three public downloader fields before the form loads, and Load fills
 * one row for each field that is not null. ShowAnimated starts tmrLoad, which raises the form, and
 * once it is fully up tmrAutoClose waits two ticks before handing off to tmrClose, which lowers
 * it. If the cursor is over the form while it lowers, tmrClose hands control back to tmrLoad. Each
 * handler logs any exception message instead of rethrowing.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace YouTubeDownloader
{
    public partial class frmPendingDownload : Form
    {
        #region DLL APIs

        /// <summary>
        /// Sequential layout of two ints gives the same shape as the Win32 POINT structure that
        /// GetCursorPos fills and WindowFromPoint takes by value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LPPOINT
        {
            public int x;
            public int y;
        };

        [DllImport("user32")]
        private extern static int GetCursorPos(out LPPOINT oPoint);

        [DllImport("user32.dll")]
        private extern static IntPtr WindowFromPoint(LPPOINT oPoint);

        #endregion

        /// <summary>
        /// Counts tmrAutoClose ticks since the form last finished rising; tmrLoad_Tick resets it to
        /// 0 each time, so every rise restarts the full wait.
        /// </summary>
        private int nCloseCount = 0;
        /// <summary>
        /// Rows are filled only for non-null fields, so these must be assigned before the form is
        /// first shown, because that is when Load runs.
        /// </summary>
        public VideoDownloader oVideoDownloaderFirst = null;
        public VideoDownloader oVideoDownloaderSecond = null;
        public VideoDownloader oVideoDownloaderThird = null;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public frmPendingDownload()
        {
            InitializeComponent();
            try
            {
                lblWindowTitle.Text = Program.GetAssemblyTitle();
                lblDownloadComplete.Text = Properties.Resources.PendingDownload_PendingDownload;
                lnkViewDetail.Text = Properties.Resources.DownloadComplete_ViewDetail;
                btnStartDownload.Text = Properties.Resources.PendingDownload_StartDownload;

                // Registered users get no upgrade button, so Start is widened to 253 pixels to
                // span both button slots; otherwise it keeps the right-hand slot next to the
                // upgrade button.
                if (!Program.bRegistered)
                {
                    btnRegisterNow.Text = Properties.Resources.DownloadComplete_Upgrade;
                    btnStartDownload.Location = new Point(137, 229);
                    btnStartDownload.Size = new Size(124, 36);
                }
                else
                {
                    btnRegisterNow.Visible = false;
                    btnStartDownload.Location = new Point(8, 229);
                    btnStartDownload.Size = new Size(253, 36);
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("frmPendingDownload", ex.Message, "frmPendingDownload");
            }
        }
        #endregion

        /// <summary>
        /// Form Load
        /// Data Initialization 
        /// </summary>
        private void frmPendingDownload_Load(object sender, EventArgs e)
        {
            try
            {
                // For 1st video
                if (oVideoDownloaderFirst != null)
                {
                    Image image;
                    // Thumbnails are looked up by the downloader's Id in the main form's image
                    // dictionary, and the bundled placeholder is used when none is cached.
                    if (Program.oFrmMain.oDictPathWiseImage.ContainsKey(oVideoDownloaderFirst.Id))
                    {
                        image = (Program.oFrmMain.oDictPathWiseImage[oVideoDownloaderFirst.Id]);
                    }
                    else
                    {
                        image = Properties.Resources.video_thumb;
                    }

                    picImage.Image = image;
                    lblTitle.Text = oVideoDownloaderFirst.VideoTitle;
                    // The byte count is converted by Program.GetMBFromBytes and formatted through
                    // the resource format string.
                    lblSize.Text = string.Format(Properties.Resources.Main_FormatMB, (Program.GetMBFromBytes(oVideoDownloaderFirst.FileSize)));
                }

                // For 2nd video
                if (oVideoDownloaderSecond!=null)
                {
                    Image image;
                    if (Program.oFrmMain.oDictPathWiseImage.ContainsKey(oVideoDownloaderSecond.Id))
                    {
                        image = (Program.oFrmMain.oDictPathWiseImage[oVideoDownloaderSecond.Id]);
                    }
                    else
                    {
                        image = Properties.Resources.video_thumb;
                    }

                    picImage2.Image = image;
                    lblTitle2.Text = oVideoDownloaderSecond.VideoTitle;
                    lblSize2.Text = string.Format(Properties.Resources.Main_FormatMB, (Program.GetMBFromBytes(oVideoDownloaderSecond.FileSize)));
                    // The second and third rows are hidden by default and shown only when their
                    // downloader is set; the first row's panel is always visible and stays blank
                    // when the first field is null.
                    pnlVideoSecond.Visible = true;
                }

                // For 3rd video
                if (oVideoDownloaderThird != null)
                {
                    Image image;
                    if (Program.oFrmMain.oDictPathWiseImage.ContainsKey(oVideoDownloaderThird.Id))
                    {
                        image = (Program.oFrmMain.oDictPathWiseImage[oVideoDownloaderThird.Id]);
                    }
                    else
                    {
                        image = Properties.Resources.video_thumb;
                    }

                    picImage3.Image = image;
                    lblTitle3.Text = oVideoDownloaderThird.VideoTitle;
                    lblSize3.Text = string.Format(Properties.Resources.Main_FormatMB, (Program.GetMBFromBytes(oVideoDownloaderThird.FileSize)));
                    pnlVideoThird.Visible = true;
                }


            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("frmPendingDownload_Load", ex.Message, "frmPendingDownload");
            }
        }

        /// <summary>
        /// Shows form animated from bottom of screen
        /// </summary>
        public void ShowAnimated()
        {
            try
            {
                // Puts the form's top edge exactly at the working area's bottom, right-aligned, so
                // it starts fully out of view and tmrLoad slides it in.
                this.Location = new Point(Screen.PrimaryScreen.WorkingArea.Width - this.Width, Screen.PrimaryScreen.WorkingArea.Bottom);
                Show();
                this.TopMost = true;
                this.tmrLoad.Enabled = true;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ShowAnimated", ex.Message, "frmPendingDownload");
            }
        }

        /// <summary>
        /// Timer Load Tick
        /// </summary>
        private void tmrLoad_Tick(object sender, EventArgs e)
        {
            try
            {
                Rectangle r = Screen.PrimaryScreen.WorkingArea;
                // The target top is where the whole form fits above the working area's bottom.
                // Example: bottom 1040 and height 275 give 765, so ticks move the top 1040, 1030,
                // … 770, then 760 is clamped to 765 and the timer stops.
                int nNewTop = r.Bottom - this.Height;
                if (this.Location.Y > nNewTop)
                {
                    int nPointY = this.Location.Y - 10;
                    if (nPointY < nNewTop)
                    {
                        nPointY = nNewTop;
                        tmrLoad.Enabled = false;
                    }
                    this.Location = new Point(this.Location.X, nPointY);
                }
                else
                {
                    tmrLoad.Enabled = false;
                }

                // Once rising is finished, whether clamped or already in place, the auto-close
                // countdown starts from zero.
                if (!tmrLoad.Enabled)
                {
                    tmrAutoClose.Enabled = true;
                    nCloseCount = 0;
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("tmrLoad_Tick", ex.Message, "frmPendingDownload");
            }
        }

        /// <summary>
        /// Closes the Notification Window
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnClose_Click", ex.Message, "frmPendingDownload");
            }
        }

        /// <summary>
        /// Timer Close Tick
        /// </summary>
        private void tmrClose_Tick(object sender, EventArgs e)
        {
            try
            {
                LPPOINT oPoint;
                // WindowFromPoint returns the deepest window under the cursor, so this matches
                // only when the cursor is over the form's own surface, not over one of its child
                // controls.
                GetCursorPos(out oPoint);
                IntPtr hWnd = WindowFromPoint(oPoint);
                if (this.Handle == hWnd)
                {
                    // Hovering stops the descent and raises the form again; tmrLoad then restarts
                    // tmrAutoClose, giving another full wait.
                    tmrLoad.Enabled = true;
                    tmrClose.Enabled = false;
                    return;
                }

                Rectangle r = Screen.PrimaryScreen.WorkingArea;
                int nNewTop = r.Bottom;

                // Lowers 10 pixels per tick and closes as soon as the next step would reach the
                // working area's bottom. Example: from 765 the top goes 775, … 1035, and the next
                // step, 1045, is at least 1040, so the form closes.
                if (this.Location.Y < nNewTop)
                {
                    int nPointY = this.Location.Y + 10;
                    if (nPointY >= nNewTop)
                    {
                        this.Close();
                    }
                    else
                    {
                        this.Location = new Point(this.Location.X, nPointY);
                    }
                }
                else
                {
                    tmrClose.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("tmrClose_Tick", ex.Message, "frmPendingDownload");
            }
        }

        /// <summary>
        /// Timer AutoClose Tick
        /// </summary>
        private void tmrAutoClose_Tick(object sender, EventArgs e)
        {
            try
            {
                // The first tick after rising only sets the count to 1, and the second tick starts
                // tmrClose, so the form stays up for two tmrAutoClose intervals: with the
                // designer's 45000 ms that is about 90 seconds.
                if (nCloseCount >= 1)
                {
                    tmrClose.Enabled = true;
                    tmrAutoClose.Enabled = false;
                }
                nCloseCount++;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("tmrAutoClose_Tick", ex.Message, "frmPendingDownload");
            }
        }

        /// <summary>
        /// Opens the purchase page
        /// </summary>
        private void btnRegisterNow_Click(object sender, EventArgs e)
        {
            try
            {
                // Tracking parameters are joined onto the purchase URL, and the affiliate and
                // sub-id parameters are added only when they are non-empty. Process.Start with a
                // URL opens it in the default handler.
                string sURL = Program.sPurchasePageUrl + "?utm_source=" + Program.sSetupSource + "&utm_campaign=" + Program.sSetupCampaign + "&step=app_dcomplete";
                if (!string.IsNullOrEmpty(Program.sAffiliateId))
                {
                    sURL += "&p_affid=" + Program.sAffiliateId;
                }
                if (!string.IsNullOrEmpty(Program.sSubId))
                {
                    sURL += "&subid=" + Program.sSubId;
                }
                System.Diagnostics.Process.Start(sURL);
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnRegisterNow_Click", ex.Message, "frmPendingDownload");
            }
        }

        /// <summary>
        /// Event raised when Start Button is clicked
        /// </summary>
        private void btnStartDownload_Click(object sender, EventArgs e)
        {
            try
            {
                // The popup is closed before the main form starts the pending downloads, and an
                // exception from either call is logged.
                this.Close();
                Program.oFrmMain.StartPendingDownloads();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnStartDownload_Click", ex.Message, "frmPendingDownload");
            }
        }
    }
}
