/*
 * A fixed-size tile, 141 by 150 at design time, that shows one video's thumbnail, title and
 * duration, with a play label and a download button. The host sets the Video* properties and
 * ImagePath. Setting ImagePath starts a worker thread that fetches the picture and hands it back
 * to the UI thread. Clicking the play label raises ViewVideo with the id. Clicking the button
 * raises DownloadVideo with the URL and a ref flag, and if a handler sets that flag the button
 * shows its added state. ResizeControl lays out the children for the two view modes and for the
 * main window being maximized or not.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using YouTubeDownloader.Properties;

namespace YouTubeDownloader.CustomControls
{
    /// <summary>
    /// 	Class to display video information and download that particular video 
    /// </summary>
    public class cVideoInfo : UserControl
    {
        /// <summary>
        /// bSuccess starts false for each click, and handlers share the same ref variable, so with
        /// several handlers the last assignment decides whether the tile is marked as added.
        /// </summary>
        public delegate void delDownloadVideo(object sender, string sVideoUrl, ref bool bSuccess); public event delDownloadVideo DownloadVideo;
        /// <summary>
        /// The id, not the URL, is passed to viewers.
        /// </summary>
        public delegate void delViewVideo(object sender, string sVideoId); public event delViewVideo ViewVideo;

        Image m_VideoImage;
        string m_ImagePath = string.Empty;
        string m_VideoTitle = string.Empty;
        string m_VideoUrl = string.Empty;
        string m_VideoId = string.Empty;
        string m_VideoDuration = string.Empty;
        bool m_ViewMode;

        private System.ComponentModel.IContainer components = null;
        private PictureBox picImage;
        private Button3State btnDownload;
        private Label lblLeft;
        private Label lblRight;
        private Label lblTop;
        private Label lblTitle;
        private Label lblButton;
        private Label lblDuration;

        #region "Properties"
        /// <summary>
        /// Setting the mode reruns the layout at once, so no separate ResizeControl call is needed
        /// after changing it.
        /// </summary>
        public bool ViewMode { get { return m_ViewMode; } set { m_ViewMode = value; ResizeControl(); } }

        /// <summary>
        /// In the maximized branch each size is the design value (141 wide, 150 high) times
        /// Height/150 or Width/141; for a 282 by 300 tile both factors are 2, giving a button at
        /// top 252, 48 high and 282 wide. Any exception is swallowed, and the steps that already
        /// ran stay applied.
        /// </summary>
        public void ResizeControl()
        {
            try
            {
                if (m_ViewMode)
                {
                    lblTitle.Location = new Point(142, 3);
                    lblTitle.TextAlign = ContentAlignment.TopLeft;
                    btnDownload.Location = new Point(142, 56);
                    // This mode moves the title and button beside the picture and hides the
                    // 1-pixel border labels, but leaves the picture size as it was.
                    lblLeft.Visible = lblRight.Visible = lblTop.Visible = false;
                }
                else
                {
                    // Reads the main form's maximized flag; when it is false, every child is reset
                    // to its fixed design size.
                    if (!Program.oFrmMain.bMaximized)
                    {
                        lblTitle.Location = new Point(5, 89);
                        lblTitle.TextAlign = ContentAlignment.MiddleCenter;
                        btnDownload.Location = new Point(0, 126);
                        lblLeft.Visible = lblRight.Visible = lblTop.Visible = true;
                        picImage.Height = 82;
                        picImage.Width = 131;
                        lblTitle.Height = 31;
                        lblTitle.Width = 131;
                        btnDownload.Top = 126;
                        btnDownload.Height = 24;
                        btnDownload.Width = 141;
                        // Centres the play label over the picture: (131 - 42) / 2.0 = 44.5, which
                        // Convert.ToInt32 rounds to even, giving 44; the top is (82 - 42) / 2 =
                        // 20.
                        lblButton.Left = Convert.ToInt32((picImage.Width - lblButton.Width) / 2.0);
                        lblButton.Top = Convert.ToInt32((picImage.Height - lblButton.Height) / 2.0);
                        lblLeft.Height = 126;
                        lblRight.Height = 126;
                        lblRight.Left = 140;
                        // Index 0 is the ImageSettings entry added by the constructor, so this
                        // needs the constructor to have run first.
                        btnDownload.AdvancedImageSettings[0].ImageTop = 3;
                        btnDownload.Font = new System.Drawing.Font(btnDownload.Font.FontFamily, 13, btnDownload.Font.Style, System.Drawing.GraphicsUnit.Pixel);

                    }
                    else
                    {
                        float scaleH = Convert.ToSingle(Height / 150.0);
                        float scaleW = Convert.ToSingle(Width / 141.0);
                        btnDownload.Top = Convert.ToInt32(126 * scaleH);
                        btnDownload.Height = Convert.ToInt32(24 * scaleH);
                        btnDownload.Width = Convert.ToInt32(141 * scaleW);
                        lblLeft.Height = Height - btnDownload.Height;
                        lblRight.Height = Height - btnDownload.Height;
                        // Puts the right border on the last pixel column of the scaled tile.
                        lblRight.Left = Width - 1;
                        lblTop.Width = Width;
                        picImage.Height = Convert.ToInt32(82 * scaleH);
                        picImage.Width = Width - 10;
                        lblButton.Left = Convert.ToInt32((picImage.Width - lblButton.Width) / 2.0);
                        lblButton.Top = Convert.ToInt32((picImage.Height - lblButton.Height) / 2.0);
                        lblTitle.Top = Convert.ToInt32(89 * scaleH);
                        lblTitle.Height = Convert.ToInt32(31 * scaleH);
                        lblTitle.Width = Convert.ToInt32(131 * scaleW);
                        // Centres the 16-pixel icon vertically: a 48-pixel button gives (48 - 16)
                        // / 2 - 1 = 15.
                        btnDownload.AdvancedImageSettings[0].ImageTop = Convert.ToInt32((((btnDownload.Height - 16) / 2.0)) - 1);
                        // The font is 13 × scaleH / 2 pixels, so scaleH 2 gives the restored 13 px
                        // and scaleH 1 would give 6.5 px.
                        btnDownload.Font = new System.Drawing.Font(btnDownload.Font.FontFamily, Convert.ToSingle(13.0 * (scaleH / 2.0)), btnDownload.Font.Style, System.Drawing.GraphicsUnit.Pixel);                       
                    }
                    // lblDuration is a child of picImage, so these coordinates pin it to the
                    // picture's bottom edge across its full width.
                    lblDuration.Left = 0;
                    lblDuration.Top = picImage.Height - lblDuration.Height;
                    lblDuration.Width = picImage.Width;
                }
            }
            catch (Exception) { }
        }

        public string VideoId { get { return m_VideoId; } set { m_VideoId = value; } }

        public string ImagePath
        {
            get { return m_ImagePath; }
            set
            {
                m_ImagePath = value;
                // Each assignment starts a new thread, so whichever fetch finishes last sets the
                // picture.
                Thread oImageThread = new Thread(FetchImageFromUrl);
                oImageThread.Start(m_ImagePath);
            }
        }

        delegate void delLoadImageInPic(Image img);
        /// <summary>
        /// Re-enters itself through Invoke when called off the UI thread, so the worker blocks
        /// until the picture is set.
        /// </summary>
        private void LoadImageInPic(Image img)
        {
            if (InvokeRequired)
            {
                Invoke(new delLoadImageInPic(LoadImageInPic), new object[] { img });
                return;
            }
            picImage.Image = img;
        }

        /// <summary>
        /// A null or empty URL fetches nothing, and any failure is swallowed, leaving the previous
        /// picture in place.
        /// </summary>
        private void FetchImageFromUrl(object objData)
        {
            try
            {
                string sImageUrl = (string)objData;
                if (!string.IsNullOrEmpty(sImageUrl))
                {
                    Image videoImage = Program.GetImageFromUrl(sImageUrl);
                    LoadImageInPic(videoImage);
                    
                }
            }
            catch (Exception) { }
        }

        public string VideoUrl { get { return m_VideoUrl; } set { m_VideoUrl = value; } }
        public string VideoTitle { get { return m_VideoTitle; } set { m_VideoTitle = value; lblTitle.Text = m_VideoTitle; } }
        public string VideoDuration { get { return m_VideoDuration; } set { m_VideoDuration = value; lblDuration.Text = m_VideoDuration; } }
        /// <summary>
        /// Unlike ImagePath, this sets the picture synchronously on the calling thread.
        /// </summary>
        public Image VideoImage { get { return m_VideoImage; } set { m_VideoImage = value; picImage.Image = m_VideoImage; } }
        #endregion
        #region "Constructor"
            /// <summary>
            /// Adds the single ImageSettings entry that ResizeControl and SetSucessImage address as
            /// index 0, then replaces the designer's borderless normal border with a 1-pixel grey
            /// one.
            /// </summary>
            public cVideoInfo()
            {
                InitializeComponent();
                btnDownload.Text = Properties.Resources.Main_btnDownloadText;
                ImageSettings isetting = new ImageSettings();
                isetting.ImageNormal = Resources.add_video_16;
                isetting.ImageTop = 3;
                isetting.ImageLeft = 5;
                this.btnDownload.AdvancedImageSettings.Add(isetting);
                BorderSettings BorderSettings = new BorderSettings();
                BorderSettings.BottomBorderColor = Color.FromArgb(192, 192, 192);
                BorderSettings.LeftBorderColor = Color.FromArgb(192, 192, 192);
                BorderSettings.RightBorderColor = Color.FromArgb(192, 192, 192);
                BorderSettings.TopBorderColor = Color.FromArgb(192, 192, 192);
                BorderSettings.BottomBorderWidth = 1;
                BorderSettings.LeftBorderWidth = 1;
                BorderSettings.RightBorderWidth = 1;
                BorderSettings.TopBorderWidth = 1;
                this.btnDownload.NormalBorderSettings = BorderSettings;
            }
        #endregion
            #region "Mouse Events"

            /// <summary>
            /// Wired to the tile and each child, so moving between children raises a leave and then
            /// an enter, and the highlight stays on.
            /// </summary>
            private void cVideoInfo_MouseEnter(object sender, EventArgs e)
            {
                lblButton.Image = Resources.play_video_hover;
                lblLeft.BackColor = lblRight.BackColor = lblTop.BackColor = Color.FromArgb(30, 153, 14);
            }

            private void cVideoInfo_MouseLeave(object sender, EventArgs e)
            {
                lblButton.Image = Resources.play_video_normal;
                lblLeft.BackColor = lblRight.BackColor = lblTop.BackColor = Color.FromArgb(192, 192, 192);
            }
            #endregion
            /// <summary>
            /// With no subscribers nothing happens, and exceptions thrown by handlers are
            /// swallowed.
            /// </summary>
            private void btnDownload_Click(object sender, EventArgs e)
            {
                try
                {
                    if (DownloadVideo != null)
                    {
                        bool bAdded = false;
                        DownloadVideo(this, m_VideoUrl,ref bAdded);
                        if (bAdded)
                        {
                            SetSucessImage();
                        }
                    }
                }
                catch (Exception) { }
            }
            /// <summary>
            /// Swaps the button to the added icon and text and disables it; it is public, so the
            /// host can also mark a tile directly.
            /// </summary>
            public void SetSucessImage()
            {
                try
                {
                    btnDownload.AdvancedImageSettings[0].ImageNormal = Resources.select_video_16;
                    btnDownload.Text = Resources.Search_Added;
                    btnDownload.Enabled = false;
                }
                catch (Exception) { }
            }
            /// <summary>
            /// Wired to the play label's Click, not to the picture box.
            /// </summary>
            private void picPlay_Click(object sender, EventArgs e)
            {
                try
                {
                    if (ViewVideo != null)
                    {
                        ViewVideo(this, m_VideoId);
                    }
                }
                catch (Exception) { }
            }

            private void linkLabel1_Click(object sender, EventArgs e)
            {

            }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region "Component Designer generated code"
        /// <summary>
        /// lblButton and lblDuration are added to picImage rather than to the tile, which is why
        /// their coordinates are relative to the picture.
        /// </summary>
        private void InitializeComponent()
        {
            BorderSettings borderSettings1 = new BorderSettings();
            BorderSettings borderSettings2 = new BorderSettings();
            BorderSettings borderSettings3 = new BorderSettings();
            BorderSettings borderSettings4 = new BorderSettings();
            this.picImage = new System.Windows.Forms.PictureBox();
            this.lblButton = new System.Windows.Forms.Label();
            this.lblDuration = new System.Windows.Forms.Label();
            this.lblLeft = new System.Windows.Forms.Label();
            this.lblRight = new System.Windows.Forms.Label();
            this.lblTop = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnDownload = new Button3State();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
            this.picImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // picImage
            // 
            this.picImage.BackColor = System.Drawing.Color.Black;
            this.picImage.Controls.Add(this.lblButton);
            this.picImage.Controls.Add(this.lblDuration);
            this.picImage.Location = new System.Drawing.Point(5, 3);
            this.picImage.Name = "picImage";
            this.picImage.Size = new System.Drawing.Size(131, 82);
            this.picImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picImage.TabIndex = 0;
            this.picImage.TabStop = false;
            this.picImage.MouseLeave += new System.EventHandler(this.cVideoInfo_MouseLeave);
            this.picImage.MouseEnter += new System.EventHandler(this.cVideoInfo_MouseEnter);
            // 
            // lblButton
            // 
            this.lblButton.BackColor = System.Drawing.Color.Transparent;
            this.lblButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblButton.Image = Resources.play_video_normal;
            this.lblButton.Location = new System.Drawing.Point(44, 20);
            this.lblButton.Name = "lblButton";
            this.lblButton.Size = new System.Drawing.Size(42, 42);
            this.lblButton.TabIndex = 31;
            this.lblButton.MouseLeave += new System.EventHandler(this.cVideoInfo_MouseLeave);
            this.lblButton.Click += new System.EventHandler(this.picPlay_Click);
            this.lblButton.MouseEnter += new System.EventHandler(this.cVideoInfo_MouseEnter);
            // 
            // lblDuration
            // 
            this.lblDuration.BackColor = System.Drawing.Color.Transparent;
            this.lblDuration.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDuration.ForeColor = System.Drawing.Color.White;
            this.lblDuration.Location = new System.Drawing.Point(7, 66);
            this.lblDuration.Name = "lblDuration";
            this.lblDuration.Size = new System.Drawing.Size(125, 15);
            this.lblDuration.TabIndex = 31;
            this.lblDuration.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // lblLeft
            // 
            this.lblLeft.BackColor = System.Drawing.Color.Silver;
            this.lblLeft.Location = new System.Drawing.Point(0, 0);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(1, 126);
            this.lblLeft.TabIndex = 27;
            this.lblLeft.MouseLeave += new System.EventHandler(this.cVideoInfo_MouseLeave);
            this.lblLeft.MouseEnter += new System.EventHandler(this.cVideoInfo_MouseEnter);
            // 
            // lblRight
            // 
            this.lblRight.BackColor = System.Drawing.Color.Silver;
            this.lblRight.Location = new System.Drawing.Point(140, 0);
            this.lblRight.Name = "lblRight";
            this.lblRight.Size = new System.Drawing.Size(1, 126);
            this.lblRight.TabIndex = 28;
            this.lblRight.MouseLeave += new System.EventHandler(this.cVideoInfo_MouseLeave);
            this.lblRight.MouseEnter += new System.EventHandler(this.cVideoInfo_MouseEnter);
            // 
            // lblTop
            // 
            this.lblTop.BackColor = System.Drawing.Color.Silver;
            this.lblTop.Location = new System.Drawing.Point(0, 0);
            this.lblTop.Name = "lblTop";
            this.lblTop.Size = new System.Drawing.Size(141, 1);
            this.lblTop.TabIndex = 29;
            this.lblTop.MouseLeave += new System.EventHandler(this.cVideoInfo_MouseLeave);
            this.lblTop.MouseEnter += new System.EventHandler(this.cVideoInfo_MouseEnter);
            // 
            // lblTitle
            // 
            this.lblTitle.Location = new System.Drawing.Point(5, 89);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(131, 31);
            this.lblTitle.TabIndex = 30;
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblTitle.MouseLeave += new System.EventHandler(this.cVideoInfo_MouseLeave);
            this.lblTitle.MouseEnter += new System.EventHandler(this.cVideoInfo_MouseEnter);
            // 
            // btnDownload
            // 
            this.btnDownload.BackColor = System.Drawing.Color.FromArgb(17, 148, 0);
            this.btnDownload.ControlId = 0;
            this.btnDownload.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDownload.DisabledBackColor = System.Drawing.Color.FromArgb(126, 134, 124);
            borderSettings1.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderWidth = 0;
            borderSettings1.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings1.LeftBorderWidth = 0;
            borderSettings1.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings1.RightBorderWidth = 0;
            borderSettings1.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings1.TopBorderWidth = 0;
            this.btnDownload.DisabledBorderSettings = borderSettings1;
            this.btnDownload.DisabledFont = null;
            this.btnDownload.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnDownload.DisabledImage = null;
            this.btnDownload.DownBackColor = System.Drawing.Color.FromArgb(15, 121, 0);
            borderSettings2.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderWidth = 0;
            borderSettings2.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings2.LeftBorderWidth = 0;
            borderSettings2.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings2.RightBorderWidth = 0;
            borderSettings2.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings2.TopBorderWidth = 0;
            this.btnDownload.DownBorderSettings = borderSettings2;
            this.btnDownload.DownFont = null;
            this.btnDownload.DownForecolor = System.Drawing.Color.Empty;
            this.btnDownload.DownImage = null;
            this.btnDownload.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnDownload.ForeColor = System.Drawing.Color.White;
            this.btnDownload.HoverBackColor = System.Drawing.Color.FromArgb(19, 166, 0);
            borderSettings3.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderWidth = 0;
            borderSettings3.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings3.LeftBorderWidth = 0;
            borderSettings3.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings3.RightBorderWidth = 0;
            borderSettings3.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings3.TopBorderWidth = 0;
            this.btnDownload.HoverBorderSettings = borderSettings3;
            this.btnDownload.HoverFont = null;
            this.btnDownload.HoverForecolor = System.Drawing.Color.Empty;
            this.btnDownload.HoverImage = null;
            this.btnDownload.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDownload.LeftDisabledImage = null;
            this.btnDownload.LeftDownImage = null;
            this.btnDownload.LeftHoverImage = null;
            this.btnDownload.LeftNormalImage = null;
            this.btnDownload.Location = new System.Drawing.Point(0, 126);
            this.btnDownload.Name = "btnDownload";
            borderSettings4.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings4.BottomBorderWidth = 0;
            borderSettings4.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings4.LeftBorderWidth = 0;
            borderSettings4.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings4.RightBorderWidth = 0;
            borderSettings4.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings4.TopBorderWidth = 0;
            this.btnDownload.NormalBorderSettings = borderSettings4;
            this.btnDownload.NormalImage = null;
            this.btnDownload.ResizableButton = false;
            this.btnDownload.RightDisabledImage = null;
            this.btnDownload.RightDownImage = null;
            this.btnDownload.RightHoverImage = null;
            this.btnDownload.RightNormalImage = null;
            this.btnDownload.Size = new System.Drawing.Size(141, 24);
            this.btnDownload.TabIndex = 26;
            this.btnDownload.Text = "Download";
            this.btnDownload.TextHeight = 0F;
            this.btnDownload.TextLeft = 0F;
            this.btnDownload.TextTop = 0F;
            this.btnDownload.TextWidth = 0F;
            this.btnDownload.ThreePartImage = false;
            this.btnDownload.UseColorTransition = true;
            this.btnDownload.UseCompatibleTextRendering = true;
            this.btnDownload.UseDefaultAppearance = false;
            this.btnDownload.UseTextHeight = false;
            this.btnDownload.UseTextLeft = false;
            this.btnDownload.UseTextTop = false;
            this.btnDownload.UseTextWidth = false;
            this.btnDownload.UseVisualStyleBackColor = false;
            this.btnDownload.WrapText = false;
            this.btnDownload.MouseLeave += new System.EventHandler(this.cVideoInfo_MouseLeave);
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            this.btnDownload.MouseEnter += new System.EventHandler(this.cVideoInfo_MouseEnter);
            // 
            // cVideoInfo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(227, 227, 227);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblTop);
            this.Controls.Add(this.lblRight);
            this.Controls.Add(this.lblLeft);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.picImage);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "cVideoInfo";
            this.Size = new System.Drawing.Size(141, 150);
            this.MouseLeave += new System.EventHandler(this.cVideoInfo_MouseLeave);
            this.MouseEnter += new System.EventHandler(this.cVideoInfo_MouseEnter);
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
            this.picImage.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
