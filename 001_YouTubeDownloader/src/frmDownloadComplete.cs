/*
 * A borderless popup that slides up from the bottom-right of the primary screen's working area
 * after a download, shows the video's title and thumbnail, then slides down and closes itself. The
 * constructor sets localized texts and lays out the buttons by registration state. Callers set
 * VideoTitle, VideoImage, FileName and VideoUrl and then call ShowAnimated. tmrLoad raises the
 * form, tmrAutoClose waits, and tmrClose lowers and closes it, handing control back to tmrLoad
 * while the cursor rests on the form. The buttons and links play the saved file, open the purchase
 * page, show the main window's download list or open a share dialog for the video URL.
 */
using System;
using System.Web;

namespace YouTubeDownloader
{
    public partial class frmDownloadComplete : System.Windows.Forms.Form
    {

        public frmDownloadComplete()
        {
            InitializeComponent();
            try
            {
                lblWindowTitle.Text = Program.GetAssemblyTitle();
                lblDownloadComplete.Text = YouTubeDownloader.Properties.Resources.Main_StatusDownloadCompleted;

                lnkViewDetail.Text = Properties.Resources.DownloadComplete_ViewDetail;

                btnShareOnFacebook.Text = YouTubeDownloader.Properties.Resources.Main_PlayVideo;
                lnkShareVideo.Text = Properties.Resources.DownloadComplete_ShareVideoOnly;
                // Unregistered users see two half-width buttons at 8 and 105; registered users
                // lose the register button and the play button is widened to 185 px, spanning from
                // 8 to 193 and filling both slots.
                if (!Program.bRegistered)
                {
                    TextSettings oTextSetting1
                        = new TextSettings()
                    {
                        Text = YouTubeDownloader.Properties.Resources.DownloadComplete_Upgrade,
                        TextNormalColor = System.Drawing.Color.FromArgb(255, 255, 255),
                        TextTop = 8,
                        TextLeft = 5,
                        TextNormalFont = new System.Drawing.Font(btnRegisterNow.Font.FontFamily, 12, System.Drawing.GraphicsUnit.Pixel)
                    };
                    TextSettings oTextSetting2 = new TextSettings()
                        {
                            Text = Properties.Resources.DownloadComplete_50perOff,
                            TextNormalColor = System.Drawing.Color.FromArgb(255, 255, 255),
                            TextTop = 20,
                            TextLeft = 15,
                            TextNormalFont = new System.Drawing.Font(btnRegisterNow.Font.FontFamily, 11, System.Drawing.GraphicsUnit.Pixel),
                        };

                    // Only the first text setting is added, and it draws the upgrade text at
                    // offset (5, 8) in 12 px white.
                    btnRegisterNow.AdvancedTextSettings.Add(oTextSetting1);
                    btnShareOnFacebook.Location = new System.Drawing.Point(105, 229);
                    btnShareOnFacebook.Size = new System.Drawing.Size(88, 36);
                }
                else
                {
                    btnRegisterNow.Visible = false;
                    btnShareOnFacebook.Location = new System.Drawing.Point(8, 229);
                    btnShareOnFacebook.Size = new System.Drawing.Size(185, 36);

                }
                // For Hindi the listed controls are enlarged to 15 px, keeping each font's family
                // and style.
                if (Program.sLanguageCode == "hi")
                {
                    btnRegisterNow.Font = new System.Drawing.Font(btnRegisterNow.Font.FontFamily, 15, btnRegisterNow.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                    btnShareOnFacebook.Font = new System.Drawing.Font(btnShareOnFacebook.Font.FontFamily, 15, btnShareOnFacebook.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                    lblDownloadComplete.Font = new System.Drawing.Font(lblDownloadComplete.Font.FontFamily, 15, lblDownloadComplete.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                    lblUpdateText.Font = new System.Drawing.Font(lblUpdateText.Font.FontFamily, 15, lblUpdateText.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                    lblWindowTitle.Font = new System.Drawing.Font(lblWindowTitle.Font.FontFamily, 15, lblWindowTitle.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                    lnkViewDetail.Font = new System.Drawing.Font(lnkViewDetail.Font.FontFamily, 15, lnkViewDetail.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                    
                }
            }
            catch (Exception Ex)
            {
                // Any failure while setting texts is logged and the form still opens with its
                // designer defaults.
                Program.oErrorLog.Write("frmDownloadComplete", Ex.Message, this.Name);  
            }
        }


        /// <summary>
        /// Title and image are copied only here, so the properties must be set before the first
        /// Show; later changes do not reach the controls.
        /// </summary>
        private void frmDownloadComplete_Load(object sender, EventArgs e)
        {
            try
            {
                lblTitle.Text = m_VideoTitle;
                picImage.Image = m_VideoImage;
            }
            catch (Exception Ex)
            {
                Program.oErrorLog.Write("frmDownloadComplete_Load", Ex.Message, this.Name);
            }
        }        

        public void ShowAnimated()
        {
            try
            {
                // The left edge is set so the right edge meets the working area's width, and the
                // top sits on the working area's bottom, so the form starts just out of view.
                this.Location = new System.Drawing.Point(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - this.Width, System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Bottom);
                this.Show();
                // TopMost is set after Show so the popup stays above other windows while it
                // slides.
                TopMost = true;
                tmrLoad.Enabled = true;
            }
            catch (Exception Ex)
            {
                Program.oErrorLog.Write("ShowAnimated", Ex.Message, this.Name);
            }
        }

        /// <summary>
        /// Raises the form 10 px per tick until its bottom meets the working area's bottom. With a
        /// bottom of 1040 and height 298 the target Y is 742: the form starts at 1040, reaches 750
        /// after 29 ticks, and the 30th tick clamps 740 to 742 and stops the timer.
        /// </summary>
        private void tmrLoad_Tick(object sender, EventArgs e)
        {
            try
            {
                System.Drawing.Rectangle workingRectangle = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
                int nDestinationY = workingRectangle.Bottom - this.Height;
                if (this.Location.Y > nDestinationY)
                {
                    int nNewYPosition = this.Location.Y - 10;
                    if (nNewYPosition < nDestinationY)
                    {
                        nNewYPosition = nDestinationY;
                        tmrLoad.Enabled = false;
                    }
                    this.Location = new System.Drawing.Point(this.Location.X, nNewYPosition);
                }
                else
                {
                    tmrLoad.Enabled = false;
                }

                // Once the slide ends, the auto-close countdown restarts from zero, also when
                // tmrClose handed control back because the mouse was over the form.
                if (!tmrLoad.Enabled)
                {
                    tmrAutoClose.Enabled = true;
                    nCloseCount = 0;
                }
            }
            catch (Exception Ex)
            {
                Program.oErrorLog.Write("tmrLoad_Tick", Ex.Message, this.Name);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception Ex)
            {
                Program.oErrorLog.Write("btnClose_Click", Ex.Message, this.Name);
            }
        }

        /// <summary>
        /// Lowers the form 10 px per tick. From Y 742 with a bottom of 1040, the 29th tick reaches
        /// 1032 and the next would give 1042, which is at or past the bottom, so the form closes
        /// instead of moving.
        /// </summary>
        private void tmrClose_Tick(object sender, EventArgs e)
        {
            try
            {
                LPPOINT cursorPosForm;
                GetCursorPos(out cursorPosForm);
                IntPtr hwnd = WindowFromPoint(cursorPosForm);
                // WindowFromPoint returns the handle of the control under the cursor, so this
                // matches only when the cursor is on the form's own surface, not on one of its
                // child controls. The form then rises again through tmrLoad.
                if (this.Handle == hwnd)
                {
                    tmrLoad.Enabled = true;
                    tmrClose.Enabled = false;
                    return;
                }                 
                System.Drawing.Rectangle workingRectangle = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
                int nDestinationY = workingRectangle.Bottom;
                if (this.Location.Y < nDestinationY)
                {
                    int nNewYPosition = this.Location.Y + 10;
                    if (nNewYPosition >= nDestinationY)
                    {                        
                        this.Close();
                    }
                    else
                    {
                        this.Location = new System.Drawing.Point(this.Location.X, nNewYPosition);
                    }
                }
                else
                {
                    tmrClose.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
                Program.oErrorLog.Write("tmrClose_Tick", Ex.Message, this.Name);
            }
        }

        /// <summary>
        /// With the designer's 45000 ms interval, the first tick only raises nCloseCount to 1 and
        /// the second tick starts the slide-down, so the popup stays up for about 90 seconds after
        /// arriving.
        /// </summary>
        private void tmrAutoClose_Tick(object sender, EventArgs e)
        {
            try
            {
                if (nCloseCount >= 1)
                {
                    tmrClose.Enabled = true;
                    tmrAutoClose.Enabled = false;
                }
                nCloseCount ++;
            }
            catch (Exception Ex)
            {
                Program.oErrorLog.Write("tmrAutoClose_Tick", Ex.Message, this.Name);
            }
        }

        private void btnShareOnFacebook_Click(object sender, EventArgs e)
        {
            try
            {
                // Despite its name, this button plays the saved file, passing its path in double
                // quotes.
                Program.PlayVideo("\"" + m_FileName + "\"");
            }
            catch (Exception Ex)
            {
                Program.oErrorLog.Write("btnShareOnFacebook_Click", Ex.Message, this.Name);
            }
        }



        private void btnRegisterNow_Click(object sender, EventArgs e)
        {
            try
            {
                // The purchase URL always carries source, campaign and step parameters. The
                // affiliate and sub IDs are appended only when non-empty, so with an empty
                // affiliate ID and sub ID "x" it ends "...&step=app_dcomplete&subid=x".
                string sPath = Program.sPurchasePageUrl
                    + "?utm_source=" + Program.sSetupSource + "&utm_campaign=" + Program.sSetupCampaign + "&step=app_dcomplete";
                if (!String.IsNullOrEmpty(Program.sAffiliateId))
                {
                    sPath += "&p_affid=" + Program.sAffiliateId;
                }
                if (!String.IsNullOrEmpty(Program.sSubId))
                {
                    sPath += "&subid=" + Program.sSubId;
                }
                // Process.Start with a URL hands it to the shell, which opens the default browser.
                System.Diagnostics.Process.Start(sPath);
            }
            catch (Exception Ex)
            {
                Program.oErrorLog.Write("btnRegisterNow_Click", Ex.Message, this.Name);
            }
        }



        private void lnkViewDetail_LinkClicked(object sender,
            System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Brings the main window forward and switches it to the download list before this
                // popup closes.
                Program.oFrmMain.ShowMe();
                Program.oFrmMain.ShowDownloadList();
                this.Close();
            }
            catch (Exception Ex)
            {
                Program.oErrorLog.Write("lnkViewDetail_LinkClicked", Ex.Message, this.Name);
            }
        }

        private void picImage_Click(object sender, EventArgs e)
        {
            try
            {
                // Same action as the play button, but failures here are neither logged nor shown.
                Program.PlayVideo("\"" + m_FileName + "\"");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Share this video on Facebook
        /// </summary>
        private void lnkShareVideo_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The video URL is URL-encoded so it survives as a single href query value in the
                // share-dialog address; any failure to open the browser is ignored.
                string urlEncode = System.Web.HttpUtility.UrlEncode(this.m_VideoUrl);
                System.Diagnostics.Process.Start(
                    string.Format("http://www.facebook.com/dialog/share?app_id=YOUR_FACEBOOK_APP_ID&display=page&href={0}&redirect_uri=http%3A%2F%2Fvideotools.example%2Ffvd&quote=I+liked+this+video+and+downloaded+it+using+Fast+Video+Downloader+%28https%3A%2F%2Fvideotools.example%2Ffvd%29%0D%0A", urlEncode));
            }
            catch (Exception)
            {
            }
        }
    }
}
