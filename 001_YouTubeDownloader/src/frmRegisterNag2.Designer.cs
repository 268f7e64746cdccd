namespace YouTubeDownloader
{
    partial class frmRegisterNag2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            BorderSettings borderSettings1 = new BorderSettings();
            BorderSettings borderSettings2 = new BorderSettings();
            BorderSettings borderSettings3 = new BorderSettings();
            BorderSettings borderSettings4 = new BorderSettings();
            BorderSettings borderSettings5 = new BorderSettings();
            BorderSettings borderSettings6 = new BorderSettings();
            BorderSettings borderSettings7 = new BorderSettings();
            BorderSettings borderSettings8 = new BorderSettings();
            this.picBack = new System.Windows.Forms.PictureBox();
            this.lblHeading = new System.Windows.Forms.Label();
            this.lblSubHeading = new System.Windows.Forms.Label();
            this.lblFeatureHeading = new System.Windows.Forms.Label();
            this.lblPoint1 = new System.Windows.Forms.Label();
            this.lblPoint2 = new System.Windows.Forms.Label();
            this.lblPoint3 = new System.Windows.Forms.Label();
            this.lblPoint4 = new System.Windows.Forms.Label();
            this.lblPoint5 = new System.Windows.Forms.Label();
            this.lblPoint6 = new System.Windows.Forms.Label();
            this.lblRegistrationKeyMessage = new System.Windows.Forms.Label();
            this.lnkActivate = new System.Windows.Forms.LinkLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnUpgradeNow = new Button3State();
            this.btnClose = new Button3State();
            ((System.ComponentModel.ISupportInitialize)(this.picBack)).BeginInit();
            this.SuspendLayout();
            // 
            // picBack
            // 
            this.picBack.Image = global::YouTubeDownloader.Properties.Resources.NewNag_bg1;
            this.picBack.Location = new System.Drawing.Point(0, 0);
            this.picBack.Margin = new System.Windows.Forms.Padding(0);
            this.picBack.Name = "picBack";
            this.picBack.Size = new System.Drawing.Size(747, 405);
            this.picBack.TabIndex = 0;
            this.picBack.TabStop = false;
            // 
            // lblHeading
            // 
            this.lblHeading.AutoSize = true;
            this.lblHeading.BackColor = System.Drawing.Color.White;
            this.lblHeading.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblHeading.Location = new System.Drawing.Point(99, 24);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.Size = new System.Drawing.Size(497, 26);
            this.lblHeading.TabIndex = 36;
            this.lblHeading.Text = "You have reached simultaneous download limit.";
            // 
            // lblSubHeading
            // 
            this.lblSubHeading.BackColor = System.Drawing.Color.White;
            this.lblSubHeading.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblSubHeading.ForeColor = System.Drawing.Color.FromArgb(17, 17, 17);
            this.lblSubHeading.Location = new System.Drawing.Point(104, 53);
            this.lblSubHeading.Name = "lblSubHeading";
            this.lblSubHeading.Size = new System.Drawing.Size(610, 31);
            this.lblSubHeading.TabIndex = 37;
            this.lblSubHeading.Text = "In current free version you have only 5 video limit simultaneous. Wait for a download to complete or Upgrade now for hassle-free download.";
            // 
            // lblFeatureHeading
            // 
            this.lblFeatureHeading.AutoSize = true;
            this.lblFeatureHeading.BackColor = System.Drawing.Color.FromArgb(244, 244, 244);
            this.lblFeatureHeading.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblFeatureHeading.ForeColor = System.Drawing.Color.FromArgb(254, 106, 16);
            this.lblFeatureHeading.Location = new System.Drawing.Point(121, 115);
            this.lblFeatureHeading.Name = "lblFeatureHeading";
            this.lblFeatureHeading.Size = new System.Drawing.Size(380, 16);
            this.lblFeatureHeading.TabIndex = 38;
            this.lblFeatureHeading.Text = "Upgrade to full featured version of Fast Video Downloader.";
            // 
            // lblPoint1
            // 
            this.lblPoint1.AutoSize = true;
            this.lblPoint1.BackColor = System.Drawing.Color.FromArgb(244, 244, 244);
            this.lblPoint1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPoint1.Location = new System.Drawing.Point(141, 141);
            this.lblPoint1.Name = "lblPoint1";
            this.lblPoint1.Size = new System.Drawing.Size(205, 16);
            this.lblPoint1.TabIndex = 48;
            this.lblPoint1.Text = "Unlimited simultaneous download.";
            // 
            // lblPoint2
            // 
            this.lblPoint2.AutoSize = true;
            this.lblPoint2.BackColor = System.Drawing.Color.FromArgb(244, 244, 244);
            this.lblPoint2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPoint2.Location = new System.Drawing.Point(141, 165);
            this.lblPoint2.Name = "lblPoint2";
            this.lblPoint2.Size = new System.Drawing.Size(381, 16);
            this.lblPoint2.TabIndex = 52;
            this.lblPoint2.Text = "Download Unlimited Videos and playlists from 1000+ video sites.";
            // 
            // lblPoint3
            // 
            this.lblPoint3.AutoSize = true;
            this.lblPoint3.BackColor = System.Drawing.Color.FromArgb(244, 244, 244);
            this.lblPoint3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPoint3.Location = new System.Drawing.Point(141, 189);
            this.lblPoint3.Name = "lblPoint3";
            this.lblPoint3.Size = new System.Drawing.Size(391, 16);
            this.lblPoint3.TabIndex = 53;
            this.lblPoint3.Text = "Convert Videos to MP4, AVI, WMV,  MP3, iPhone, iPad and more.";
            // 
            // lblPoint4
            // 
            this.lblPoint4.AutoSize = true;
            this.lblPoint4.BackColor = System.Drawing.Color.FromArgb(244, 244, 244);
            this.lblPoint4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPoint4.Location = new System.Drawing.Point(141, 213);
            this.lblPoint4.Name = "lblPoint4";
            this.lblPoint4.Size = new System.Drawing.Size(112, 16);
            this.lblPoint4.TabIndex = 54;
            this.lblPoint4.Text = "Download Subtitle";
            // 
            // lblPoint5
            // 
            this.lblPoint5.AutoSize = true;
            this.lblPoint5.BackColor = System.Drawing.Color.FromArgb(244, 244, 244);
            this.lblPoint5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPoint5.Location = new System.Drawing.Point(141, 237);
            this.lblPoint5.Name = "lblPoint5";
            this.lblPoint5.Size = new System.Drawing.Size(187, 16);
            this.lblPoint5.TabIndex = 55;
            this.lblPoint5.Text = "Set Video Download Schedule.";
            // 
            // lblPoint6
            // 
            this.lblPoint6.AutoSize = true;
            this.lblPoint6.BackColor = System.Drawing.Color.FromArgb(244, 244, 244);
            this.lblPoint6.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPoint6.Location = new System.Drawing.Point(141, 261);
            this.lblPoint6.Name = "lblPoint6";
            this.lblPoint6.Size = new System.Drawing.Size(124, 16);
            this.lblPoint6.TabIndex = 56;
            this.lblPoint6.Text = "Free Email Support.";
            // 
            // lblRegistrationKeyMessage
            // 
            this.lblRegistrationKeyMessage.AutoSize = true;
            this.lblRegistrationKeyMessage.BackColor = System.Drawing.Color.LightGray;
            this.lblRegistrationKeyMessage.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblRegistrationKeyMessage.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            this.lblRegistrationKeyMessage.Location = new System.Drawing.Point(25, 378);
            this.lblRegistrationKeyMessage.Margin = new System.Windows.Forms.Padding(0);
            this.lblRegistrationKeyMessage.Name = "lblRegistrationKeyMessage";
            this.lblRegistrationKeyMessage.Size = new System.Drawing.Size(259, 16);
            this.lblRegistrationKeyMessage.TabIndex = 57;
            this.lblRegistrationKeyMessage.Text = "If you already have a registration key of {0}?";
            // 
            // lnkActivate
            // 
            this.lnkActivate.ActiveLinkColor = System.Drawing.Color.FromArgb(28, 28, 28);
            this.lnkActivate.AutoSize = true;
            this.lnkActivate.BackColor = System.Drawing.Color.LightGray;
            this.lnkActivate.DisabledLinkColor = System.Drawing.Color.FromArgb(28, 28, 28);
            this.lnkActivate.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lnkActivate.LinkColor = System.Drawing.Color.FromArgb(28, 28, 28);
            this.lnkActivate.Location = new System.Drawing.Point(403, 378);
            this.lnkActivate.Margin = new System.Windows.Forms.Padding(0);
            this.lnkActivate.Name = "lnkActivate";
            this.lnkActivate.Size = new System.Drawing.Size(201, 16);
            this.lnkActivate.TabIndex = 58;
            this.lnkActivate.TabStop = true;
            this.lnkActivate.Text = "activate now your registration key";
            this.lnkActivate.VisitedLinkColor = System.Drawing.Color.FromArgb(28, 28, 28);
            this.lnkActivate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkActivate_LinkClicked);
            // 
            // btnUpgradeNow
            // 
            this.btnUpgradeNow.ControlId = 0;
            this.btnUpgradeNow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUpgradeNow.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderWidth = 0;
            borderSettings1.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings1.LeftBorderWidth = 0;
            borderSettings1.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings1.RightBorderWidth = 0;
            borderSettings1.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings1.TopBorderWidth = 0;
            this.btnUpgradeNow.DisabledBorderSettings = borderSettings1;
            this.btnUpgradeNow.DisabledFont = null;
            this.btnUpgradeNow.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnUpgradeNow.DisabledImage = null;
            this.btnUpgradeNow.DownBackColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderWidth = 0;
            borderSettings2.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings2.LeftBorderWidth = 0;
            borderSettings2.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings2.RightBorderWidth = 0;
            borderSettings2.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings2.TopBorderWidth = 0;
            this.btnUpgradeNow.DownBorderSettings = borderSettings2;
            this.btnUpgradeNow.DownFont = null;
            this.btnUpgradeNow.DownForecolor = System.Drawing.Color.Empty;
            this.btnUpgradeNow.DownImage = global::YouTubeDownloader.Properties.Resources.upgradeNow_big_n;
            this.btnUpgradeNow.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnUpgradeNow.ForeColor = System.Drawing.Color.FromArgb(88, 26, 0);
            this.btnUpgradeNow.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderWidth = 0;
            borderSettings3.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings3.LeftBorderWidth = 0;
            borderSettings3.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings3.RightBorderWidth = 0;
            borderSettings3.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings3.TopBorderWidth = 0;
            this.btnUpgradeNow.HoverBorderSettings = borderSettings3;
            this.btnUpgradeNow.HoverFont = null;
            this.btnUpgradeNow.HoverForecolor = System.Drawing.Color.Empty;
            this.btnUpgradeNow.HoverImage = global::YouTubeDownloader.Properties.Resources.upgradeNow_big_h;
            this.btnUpgradeNow.LeftDisabledImage = null;
            this.btnUpgradeNow.LeftDownImage = null;
            this.btnUpgradeNow.LeftHoverImage = null;
            this.btnUpgradeNow.LeftNormalImage = null;
            this.btnUpgradeNow.Location = new System.Drawing.Point(270, 305);
            this.btnUpgradeNow.Name = "btnUpgradeNow";
            borderSettings4.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings4.BottomBorderWidth = 0;
            borderSettings4.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings4.LeftBorderWidth = 0;
            borderSettings4.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings4.RightBorderWidth = 0;
            borderSettings4.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings4.TopBorderWidth = 0;
            this.btnUpgradeNow.NormalBorderSettings = borderSettings4;
            this.btnUpgradeNow.NormalImage = global::YouTubeDownloader.Properties.Resources.upgradeNow_big_n;
            this.btnUpgradeNow.ResizableButton = false;
            this.btnUpgradeNow.RightDisabledImage = null;
            this.btnUpgradeNow.RightDownImage = null;
            this.btnUpgradeNow.RightHoverImage = null;
            this.btnUpgradeNow.RightNormalImage = null;
            this.btnUpgradeNow.Size = new System.Drawing.Size(242, 41);
            this.btnUpgradeNow.TabIndex = 34;
            this.btnUpgradeNow.Text = "Upgrade Now";
            this.btnUpgradeNow.TextHeight = 0F;
            this.btnUpgradeNow.TextLeft = 0F;
            this.btnUpgradeNow.TextTop = 0F;
            this.btnUpgradeNow.TextWidth = 0F;
            this.btnUpgradeNow.ThreePartImage = false;
            this.btnUpgradeNow.UseColorTransition = false;
            this.btnUpgradeNow.UseCompatibleTextRendering = true;
            this.btnUpgradeNow.UseDefaultAppearance = false;
            this.btnUpgradeNow.UseTextHeight = false;
            this.btnUpgradeNow.UseTextLeft = false;
            this.btnUpgradeNow.UseTextTop = false;
            this.btnUpgradeNow.UseTextWidth = false;
            this.btnUpgradeNow.UseVisualStyleBackColor = true;
            this.btnUpgradeNow.WrapText = false;
            this.btnUpgradeNow.Click += new System.EventHandler(this.btnUpgradeNow_Click);
            // 
            // btnClose
            // 
            this.btnClose.ControlId = 0;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings5.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings5.BottomBorderWidth = 0;
            borderSettings5.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings5.LeftBorderWidth = 0;
            borderSettings5.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings5.RightBorderWidth = 0;
            borderSettings5.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings5.TopBorderWidth = 0;
            this.btnClose.DisabledBorderSettings = borderSettings5;
            this.btnClose.DisabledFont = null;
            this.btnClose.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnClose.DisabledImage = null;
            this.btnClose.DownBackColor = System.Drawing.Color.Empty;
            borderSettings6.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings6.BottomBorderWidth = 0;
            borderSettings6.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings6.LeftBorderWidth = 0;
            borderSettings6.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings6.RightBorderWidth = 0;
            borderSettings6.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings6.TopBorderWidth = 0;
            this.btnClose.DownBorderSettings = borderSettings6;
            this.btnClose.DownFont = null;
            this.btnClose.DownForecolor = System.Drawing.Color.Empty;
            this.btnClose.DownImage = global::YouTubeDownloader.Properties.Resources.close_btn_regnag;
            this.btnClose.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings7.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings7.BottomBorderWidth = 0;
            borderSettings7.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings7.LeftBorderWidth = 0;
            borderSettings7.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings7.RightBorderWidth = 0;
            borderSettings7.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings7.TopBorderWidth = 0;
            this.btnClose.HoverBorderSettings = borderSettings7;
            this.btnClose.HoverFont = null;
            this.btnClose.HoverForecolor = System.Drawing.Color.Empty;
            this.btnClose.HoverImage = global::YouTubeDownloader.Properties.Resources.close_btn_regnag;
            this.btnClose.LeftDisabledImage = null;
            this.btnClose.LeftDownImage = null;
            this.btnClose.LeftHoverImage = null;
            this.btnClose.LeftNormalImage = null;
            this.btnClose.Location = new System.Drawing.Point(716, 14);
            this.btnClose.Name = "btnClose";
            borderSettings8.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings8.BottomBorderWidth = 0;
            borderSettings8.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings8.LeftBorderWidth = 0;
            borderSettings8.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings8.RightBorderWidth = 0;
            borderSettings8.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings8.TopBorderWidth = 0;
            this.btnClose.NormalBorderSettings = borderSettings8;
            this.btnClose.NormalImage = global::YouTubeDownloader.Properties.Resources.close_btn_regnag;
            this.btnClose.ResizableButton = false;
            this.btnClose.RightDisabledImage = null;
            this.btnClose.RightDownImage = null;
            this.btnClose.RightHoverImage = null;
            this.btnClose.RightNormalImage = null;
            this.btnClose.Size = new System.Drawing.Size(16, 18);
            this.btnClose.TabIndex = 33;
            this.btnClose.TextHeight = 0F;
            this.btnClose.TextLeft = 0F;
            this.btnClose.TextTop = 0F;
            this.btnClose.TextWidth = 0F;
            this.btnClose.ThreePartImage = false;
            this.btnClose.UseColorTransition = false;
            this.btnClose.UseCompatibleTextRendering = true;
            this.btnClose.UseDefaultAppearance = false;
            this.btnClose.UseTextHeight = false;
            this.btnClose.UseTextLeft = false;
            this.btnClose.UseTextTop = false;
            this.btnClose.UseTextWidth = false;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.WrapText = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmRegisterNag2
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.ClientSize = new System.Drawing.Size(747, 405);
            this.ControlBox = false;
            this.Controls.Add(this.lblRegistrationKeyMessage);
            this.Controls.Add(this.lnkActivate);
            this.Controls.Add(this.lblPoint6);
            this.Controls.Add(this.lblPoint5);
            this.Controls.Add(this.lblPoint4);
            this.Controls.Add(this.lblPoint3);
            this.Controls.Add(this.lblPoint2);
            this.Controls.Add(this.lblPoint1);
            this.Controls.Add(this.lblFeatureHeading);
            this.Controls.Add(this.lblSubHeading);
            this.Controls.Add(this.lblHeading);
            this.Controls.Add(this.btnUpgradeNow);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.picBack);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRegisterNag2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Register";
            this.Load += new System.EventHandler(this.frmRegisterNag2_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picBack)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox picBack;
        private Button3State btnClose;
        private Button3State btnUpgradeNow;
        private System.Windows.Forms.Label lblHeading;
        private System.Windows.Forms.Label lblSubHeading;
        private System.Windows.Forms.Label lblFeatureHeading;
        private System.Windows.Forms.Label lblPoint1;
        private System.Windows.Forms.Label lblPoint2;
        private System.Windows.Forms.Label lblPoint3;
        private System.Windows.Forms.Label lblPoint4;
        private System.Windows.Forms.Label lblPoint5;
        private System.Windows.Forms.Label lblPoint6;
        private System.Windows.Forms.Label lblRegistrationKeyMessage;
        private System.Windows.Forms.LinkLabel lnkActivate;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
