namespace YouTubeDownloader
{
    partial class frmRegisterNag4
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
            YouTubeDownloader.BorderSettings borderSettings1 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings2 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings3 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings4 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings5 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings6 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings7 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings8 = new YouTubeDownloader.BorderSettings();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.picBoxshot = new System.Windows.Forms.PictureBox();
            this.btnUpgrade = new YouTubeDownloader.Button3State();
            this.btnClose = new YouTubeDownloader.Button3State();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxshot)).BeginInit();
            this.SuspendLayout();
            // 
            // picBoxshot
            // 
            this.picBoxshot.Image = global::YouTubeDownloader.Properties.Resources.fvd_box2;
            this.picBoxshot.Location = new System.Drawing.Point(11, 78);
            this.picBoxshot.Name = "picBoxshot";
            this.picBoxshot.Size = new System.Drawing.Size(98, 162);
            this.picBoxshot.TabIndex = 2;
            this.picBoxshot.TabStop = false;
            // 
            // btnUpgrade
            // 
            this.btnUpgrade.ControlId = 0;
            this.btnUpgrade.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUpgrade.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderWidth = 0;
            borderSettings1.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings1.LeftBorderWidth = 0;
            borderSettings1.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings1.RightBorderWidth = 0;
            borderSettings1.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings1.TopBorderWidth = 0;
            this.btnUpgrade.DisabledBorderSettings = borderSettings1;
            this.btnUpgrade.DisabledFont = null;
            this.btnUpgrade.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnUpgrade.DisabledImage = null;
            this.btnUpgrade.DownBackColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderWidth = 0;
            borderSettings2.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings2.LeftBorderWidth = 0;
            borderSettings2.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings2.RightBorderWidth = 0;
            borderSettings2.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings2.TopBorderWidth = 0;
            this.btnUpgrade.DownBorderSettings = borderSettings2;
            this.btnUpgrade.DownFont = null;
            this.btnUpgrade.DownForecolor = System.Drawing.Color.Empty;
            this.btnUpgrade.DownImage = null;
            this.btnUpgrade.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderWidth = 0;
            borderSettings3.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings3.LeftBorderWidth = 0;
            borderSettings3.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings3.RightBorderWidth = 0;
            borderSettings3.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings3.TopBorderWidth = 0;
            this.btnUpgrade.HoverBorderSettings = borderSettings3;
            this.btnUpgrade.HoverFont = null;
            this.btnUpgrade.HoverForecolor = System.Drawing.Color.Empty;
            this.btnUpgrade.HoverImage = global::YouTubeDownloader.Properties.Resources.upgrade_btn_h;
            this.btnUpgrade.LeftDisabledImage = null;
            this.btnUpgrade.LeftDownImage = null;
            this.btnUpgrade.LeftHoverImage = null;
            this.btnUpgrade.LeftNormalImage = null;
            this.btnUpgrade.Location = new System.Drawing.Point(168, 199);
            this.btnUpgrade.Name = "btnUpgrade";
            borderSettings4.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings4.BottomBorderWidth = 0;
            borderSettings4.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings4.LeftBorderWidth = 0;
            borderSettings4.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings4.RightBorderWidth = 0;
            borderSettings4.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings4.TopBorderWidth = 0;
            this.btnUpgrade.NormalBorderSettings = borderSettings4;
            this.btnUpgrade.NormalImage = global::YouTubeDownloader.Properties.Resources.upgrade_btn_n;
            this.btnUpgrade.ResizableButton = false;
            this.btnUpgrade.RightDisabledImage = null;
            this.btnUpgrade.RightDownImage = null;
            this.btnUpgrade.RightHoverImage = null;
            this.btnUpgrade.RightNormalImage = null;
            this.btnUpgrade.Size = new System.Drawing.Size(235, 62);
            this.btnUpgrade.TabIndex = 1;
            this.btnUpgrade.TextHeight = 0;
            this.btnUpgrade.TextLeft = 0;
            this.btnUpgrade.TextTop = 0;
            this.btnUpgrade.TextWidth = 0;
            this.btnUpgrade.ThreePartImage = false;
            this.btnUpgrade.UseColorTransition = false;
            this.btnUpgrade.UseCompatibleTextRendering = true;
            this.btnUpgrade.UseDefaultAppearance = false;
            this.btnUpgrade.UseTextHeight = false;
            this.btnUpgrade.UseTextLeft = false;
            this.btnUpgrade.UseTextTop = false;
            this.btnUpgrade.UseTextWidth = false;
            this.btnUpgrade.UseVisualStyleBackColor = true;
            this.btnUpgrade.WrapText = false;
            this.btnUpgrade.Click += new System.EventHandler(this.btnUpgrade_Click);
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
            this.btnClose.DownImage = null;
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
            this.btnClose.HoverImage = null;
            this.btnClose.LeftDisabledImage = null;
            this.btnClose.LeftDownImage = null;
            this.btnClose.LeftHoverImage = null;
            this.btnClose.LeftNormalImage = null;
            this.btnClose.Location = new System.Drawing.Point(547, 6);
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
            this.btnClose.NormalImage = global::YouTubeDownloader.Properties.Resources.close_1;
            this.btnClose.ResizableButton = false;
            this.btnClose.RightDisabledImage = null;
            this.btnClose.RightDownImage = null;
            this.btnClose.RightHoverImage = null;
            this.btnClose.RightNormalImage = null;
            this.btnClose.Size = new System.Drawing.Size(16, 16);
            this.btnClose.TabIndex = 0;
            this.btnClose.TextHeight = 0;
            this.btnClose.TextLeft = 0;
            this.btnClose.TextTop = 0;
            this.btnClose.TextWidth = 0;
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
            // frmRegisterNag4
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::YouTubeDownloader.Properties.Resources.upgrade_nag;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(570, 300);
            this.ControlBox = false;
            this.Controls.Add(this.picBoxshot);
            this.Controls.Add(this.btnUpgrade);
            this.Controls.Add(this.btnClose);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRegisterNag4";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.frmRegisterNag4_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxshot)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip1;
        private Button3State btnClose;
        private Button3State btnUpgrade;
        private System.Windows.Forms.PictureBox picBoxshot;

    }
}
