namespace YouTubeDownloader
{
    partial class frmPendingDownload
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
        /// Required method for Designer support.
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
            BorderSettings borderSettings9 = new BorderSettings();
            BorderSettings borderSettings10 = new BorderSettings();
            BorderSettings borderSettings11 = new BorderSettings();
            BorderSettings borderSettings12 = new BorderSettings();
            this.lblUpdateText = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblDownloadComplete = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnRegisterNow = new Button3State();
            this.btnStartDownload = new Button3State();
            this.lblWindowTitle = new System.Windows.Forms.Label();
            this.tmrLoad = new System.Windows.Forms.Timer(this.components);
            this.tmrClose = new System.Windows.Forms.Timer(this.components);
            this.btnClose = new Button3State();
            this.tmrAutoClose = new System.Windows.Forms.Timer(this.components);
            this.lnkViewDetail = new System.Windows.Forms.LinkLabel();
            this.pnlVideoFirst = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblSize = new System.Windows.Forms.Label();
            this.picImage = new System.Windows.Forms.PictureBox();
            this.pnlVideoSecond = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.lblTitle2 = new System.Windows.Forms.Label();
            this.lblSize2 = new System.Windows.Forms.Label();
            this.picImage2 = new System.Windows.Forms.PictureBox();
            this.pnlVideoThird = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.lblTitle3 = new System.Windows.Forms.Label();
            this.lblSize3 = new System.Windows.Forms.Label();
            this.picImage3 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlVideoFirst.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
            this.pnlVideoSecond.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picImage2)).BeginInit();
            this.pnlVideoThird.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picImage3)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblUpdateText
            // 
            this.lblUpdateText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblUpdateText.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblUpdateText.Location = new System.Drawing.Point(0, 0);
            this.lblUpdateText.Name = "lblUpdateText";
            this.lblUpdateText.Size = new System.Drawing.Size(268, 1);
            this.lblUpdateText.TabIndex = 13;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(1, 276);
            this.label2.TabIndex = 15;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(250)))), ((int)(((byte)(172)))));
            this.panel2.Controls.Add(this.lblDownloadComplete);
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Location = new System.Drawing.Point(8, 25);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(253, 31);
            this.panel2.TabIndex = 18;
            // 
            // lblDownloadComplete
            // 
            this.lblDownloadComplete.AutoSize = true;
            this.lblDownloadComplete.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblDownloadComplete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(3)))), ((int)(((byte)(44)))));
            this.lblDownloadComplete.Location = new System.Drawing.Point(34, 6);
            this.lblDownloadComplete.Name = "lblDownloadComplete";
            this.lblDownloadComplete.Size = new System.Drawing.Size(135, 16);
            this.lblDownloadComplete.TabIndex = 36;
            this.lblDownloadComplete.Text = "Download Complete";
            this.lblDownloadComplete.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::YouTubeDownloader.Properties.Resources.alert_icon;
            this.pictureBox1.Location = new System.Drawing.Point(11, 7);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(14, 14);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // btnRegisterNow
            // 
            this.btnRegisterNow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(79)))), ((int)(((byte)(1)))));
            this.btnRegisterNow.ControlId = 0;
            this.btnRegisterNow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRegisterNow.DisabledBackColor = System.Drawing.Color.White;
            borderSettings1.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderWidth = 0;
            borderSettings1.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings1.LeftBorderWidth = 0;
            borderSettings1.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings1.RightBorderWidth = 0;
            borderSettings1.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings1.TopBorderWidth = 0;
            this.btnRegisterNow.DisabledBorderSettings = borderSettings1;
            this.btnRegisterNow.DisabledFont = null;
            this.btnRegisterNow.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnRegisterNow.DisabledImage = null;
            this.btnRegisterNow.DownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(73)))), ((int)(((byte)(1)))));
            borderSettings2.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderWidth = 0;
            borderSettings2.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings2.LeftBorderWidth = 0;
            borderSettings2.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings2.RightBorderWidth = 0;
            borderSettings2.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings2.TopBorderWidth = 0;
            this.btnRegisterNow.DownBorderSettings = borderSettings2;
            this.btnRegisterNow.DownFont = null;
            this.btnRegisterNow.DownForecolor = System.Drawing.Color.Empty;
            this.btnRegisterNow.DownImage = null;
            this.btnRegisterNow.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnRegisterNow.ForeColor = System.Drawing.Color.White;
            this.btnRegisterNow.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(83)))), ((int)(((byte)(1)))));
            borderSettings3.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderWidth = 0;
            borderSettings3.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings3.LeftBorderWidth = 0;
            borderSettings3.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings3.RightBorderWidth = 0;
            borderSettings3.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings3.TopBorderWidth = 0;
            this.btnRegisterNow.HoverBorderSettings = borderSettings3;
            this.btnRegisterNow.HoverFont = null;
            this.btnRegisterNow.HoverForecolor = System.Drawing.Color.Empty;
            this.btnRegisterNow.HoverImage = null;
            this.btnRegisterNow.LeftDisabledImage = null;
            this.btnRegisterNow.LeftDownImage = null;
            this.btnRegisterNow.LeftHoverImage = null;
            this.btnRegisterNow.LeftNormalImage = null;
            this.btnRegisterNow.Location = new System.Drawing.Point(8, 229);
            this.btnRegisterNow.Name = "btnRegisterNow";
            borderSettings4.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings4.BottomBorderWidth = 0;
            borderSettings4.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings4.LeftBorderWidth = 0;
            borderSettings4.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings4.RightBorderWidth = 0;
            borderSettings4.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings4.TopBorderWidth = 0;
            this.btnRegisterNow.NormalBorderSettings = borderSettings4;
            this.btnRegisterNow.NormalImage = null;
            this.btnRegisterNow.ResizableButton = false;
            this.btnRegisterNow.RightDisabledImage = null;
            this.btnRegisterNow.RightDownImage = null;
            this.btnRegisterNow.RightHoverImage = null;
            this.btnRegisterNow.RightNormalImage = null;
            this.btnRegisterNow.Size = new System.Drawing.Size(124, 36);
            this.btnRegisterNow.TabIndex = 19;
            this.btnRegisterNow.TextHeight = 0F;
            this.btnRegisterNow.TextLeft = 0F;
            this.btnRegisterNow.TextTop = 0F;
            this.btnRegisterNow.TextWidth = 0F;
            this.btnRegisterNow.ThreePartImage = false;
            this.btnRegisterNow.UseColorTransition = false;
            this.btnRegisterNow.UseCompatibleTextRendering = true;
            this.btnRegisterNow.UseDefaultAppearance = false;
            this.btnRegisterNow.UseTextHeight = false;
            this.btnRegisterNow.UseTextLeft = false;
            this.btnRegisterNow.UseTextTop = false;
            this.btnRegisterNow.UseTextWidth = false;
            this.btnRegisterNow.UseVisualStyleBackColor = true;
            this.btnRegisterNow.WrapText = false;
            this.btnRegisterNow.Click += new System.EventHandler(this.btnRegisterNow_Click);
            // 
            // btnStartDownload
            // 
            this.btnStartDownload.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(148)))), ((int)(((byte)(0)))));
            this.btnStartDownload.ControlId = 0;
            this.btnStartDownload.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStartDownload.DisabledBackColor = System.Drawing.Color.White;
            borderSettings5.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings5.BottomBorderWidth = 0;
            borderSettings5.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings5.LeftBorderWidth = 0;
            borderSettings5.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings5.RightBorderWidth = 0;
            borderSettings5.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings5.TopBorderWidth = 0;
            this.btnStartDownload.DisabledBorderSettings = borderSettings5;
            this.btnStartDownload.DisabledFont = null;
            this.btnStartDownload.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnStartDownload.DisabledImage = null;
            this.btnStartDownload.DownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(149)))), ((int)(((byte)(0)))));
            borderSettings6.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings6.BottomBorderWidth = 0;
            borderSettings6.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings6.LeftBorderWidth = 0;
            borderSettings6.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings6.RightBorderWidth = 0;
            borderSettings6.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings6.TopBorderWidth = 0;
            this.btnStartDownload.DownBorderSettings = borderSettings6;
            this.btnStartDownload.DownFont = null;
            this.btnStartDownload.DownForecolor = System.Drawing.Color.Empty;
            this.btnStartDownload.DownImage = null;
            this.btnStartDownload.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnStartDownload.ForeColor = System.Drawing.Color.White;
            this.btnStartDownload.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(168)))), ((int)(((byte)(0)))));
            borderSettings7.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings7.BottomBorderWidth = 0;
            borderSettings7.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings7.LeftBorderWidth = 0;
            borderSettings7.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings7.RightBorderWidth = 0;
            borderSettings7.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings7.TopBorderWidth = 0;
            this.btnStartDownload.HoverBorderSettings = borderSettings7;
            this.btnStartDownload.HoverFont = null;
            this.btnStartDownload.HoverForecolor = System.Drawing.Color.Empty;
            this.btnStartDownload.HoverImage = null;
            this.btnStartDownload.LeftDisabledImage = null;
            this.btnStartDownload.LeftDownImage = null;
            this.btnStartDownload.LeftHoverImage = null;
            this.btnStartDownload.LeftNormalImage = null;
            this.btnStartDownload.Location = new System.Drawing.Point(137, 229);
            this.btnStartDownload.Name = "btnStartDownload";
            borderSettings8.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings8.BottomBorderWidth = 0;
            borderSettings8.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings8.LeftBorderWidth = 0;
            borderSettings8.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings8.RightBorderWidth = 0;
            borderSettings8.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings8.TopBorderWidth = 0;
            this.btnStartDownload.NormalBorderSettings = borderSettings8;
            this.btnStartDownload.NormalImage = null;
            this.btnStartDownload.ResizableButton = false;
            this.btnStartDownload.RightDisabledImage = null;
            this.btnStartDownload.RightDownImage = null;
            this.btnStartDownload.RightHoverImage = null;
            this.btnStartDownload.RightNormalImage = null;
            this.btnStartDownload.Size = new System.Drawing.Size(124, 36);
            this.btnStartDownload.TabIndex = 20;
            this.btnStartDownload.TextHeight = 0F;
            this.btnStartDownload.TextLeft = 0F;
            this.btnStartDownload.TextTop = 0F;
            this.btnStartDownload.TextWidth = 0F;
            this.btnStartDownload.ThreePartImage = false;
            this.btnStartDownload.UseColorTransition = false;
            this.btnStartDownload.UseCompatibleTextRendering = true;
            this.btnStartDownload.UseDefaultAppearance = false;
            this.btnStartDownload.UseTextHeight = false;
            this.btnStartDownload.UseTextLeft = false;
            this.btnStartDownload.UseTextTop = false;
            this.btnStartDownload.UseTextWidth = false;
            this.btnStartDownload.UseVisualStyleBackColor = true;
            this.btnStartDownload.WrapText = true;
            this.btnStartDownload.Click += new System.EventHandler(this.btnStartDownload_Click);
            // 
            // lblWindowTitle
            // 
            this.lblWindowTitle.AutoSize = true;
            this.lblWindowTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblWindowTitle.ForeColor = System.Drawing.Color.White;
            this.lblWindowTitle.Location = new System.Drawing.Point(7, 6);
            this.lblWindowTitle.Name = "lblWindowTitle";
            this.lblWindowTitle.Size = new System.Drawing.Size(109, 14);
            this.lblWindowTitle.TabIndex = 37;
            this.lblWindowTitle.Text = "Pending Download";
            this.lblWindowTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tmrLoad
            // 
            this.tmrLoad.Tick += new System.EventHandler(this.tmrLoad_Tick);
            // 
            // tmrClose
            // 
            this.tmrClose.Tick += new System.EventHandler(this.tmrClose_Tick);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.ControlId = 0;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.DisabledBackColor = System.Drawing.Color.Transparent;
            borderSettings9.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings9.BottomBorderWidth = 0;
            borderSettings9.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings9.LeftBorderWidth = 0;
            borderSettings9.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings9.RightBorderWidth = 0;
            borderSettings9.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings9.TopBorderWidth = 0;
            this.btnClose.DisabledBorderSettings = borderSettings9;
            this.btnClose.DisabledFont = null;
            this.btnClose.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnClose.DisabledImage = null;
            this.btnClose.DownBackColor = System.Drawing.Color.Transparent;
            borderSettings10.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings10.BottomBorderWidth = 0;
            borderSettings10.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings10.LeftBorderWidth = 0;
            borderSettings10.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings10.RightBorderWidth = 0;
            borderSettings10.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings10.TopBorderWidth = 0;
            this.btnClose.DownBorderSettings = borderSettings10;
            this.btnClose.DownFont = null;
            this.btnClose.DownForecolor = System.Drawing.Color.Empty;
            this.btnClose.DownImage = null;
            this.btnClose.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnClose.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.btnClose.HoverBackColor = System.Drawing.Color.Transparent;
            borderSettings11.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings11.BottomBorderWidth = 0;
            borderSettings11.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings11.LeftBorderWidth = 0;
            borderSettings11.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings11.RightBorderWidth = 0;
            borderSettings11.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings11.TopBorderWidth = 0;
            this.btnClose.HoverBorderSettings = borderSettings11;
            this.btnClose.HoverFont = null;
            this.btnClose.HoverForecolor = System.Drawing.Color.Empty;
            this.btnClose.HoverImage = null;
            this.btnClose.LeftDisabledImage = null;
            this.btnClose.LeftDownImage = null;
            this.btnClose.LeftHoverImage = null;
            this.btnClose.LeftNormalImage = null;
            this.btnClose.Location = new System.Drawing.Point(252, 7);
            this.btnClose.Name = "btnClose";
            borderSettings12.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings12.BottomBorderWidth = 0;
            borderSettings12.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings12.LeftBorderWidth = 0;
            borderSettings12.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings12.RightBorderWidth = 0;
            borderSettings12.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings12.TopBorderWidth = 0;
            this.btnClose.NormalBorderSettings = borderSettings12;
            this.btnClose.NormalImage = null;
            this.btnClose.ResizableButton = false;
            this.btnClose.RightDisabledImage = null;
            this.btnClose.RightDownImage = null;
            this.btnClose.RightHoverImage = null;
            this.btnClose.RightNormalImage = null;
            this.btnClose.Size = new System.Drawing.Size(8, 15);
            this.btnClose.TabIndex = 38;
            this.btnClose.Text = "X";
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
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.WrapText = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tmrAutoClose
            // 
            this.tmrAutoClose.Interval = 45000;
            this.tmrAutoClose.Tick += new System.EventHandler(this.tmrAutoClose_Tick);
            // 
            // lnkViewDetail
            // 
            this.lnkViewDetail.AutoSize = true;
            this.lnkViewDetail.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lnkViewDetail.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lnkViewDetail.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lnkViewDetail.LinkColor = System.Drawing.Color.White;
            this.lnkViewDetail.Location = new System.Drawing.Point(64, 303);
            this.lnkViewDetail.Margin = new System.Windows.Forms.Padding(20, 6, 3, 0);
            this.lnkViewDetail.Name = "lnkViewDetail";
            this.lnkViewDetail.Size = new System.Drawing.Size(0, 16);
            this.lnkViewDetail.TabIndex = 52;
            this.lnkViewDetail.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pnlVideoFirst
            // 
            this.pnlVideoFirst.Controls.Add(this.lblTitle);
            this.pnlVideoFirst.Controls.Add(this.lblSize);
            this.pnlVideoFirst.Controls.Add(this.picImage);
            this.pnlVideoFirst.Location = new System.Drawing.Point(0, 1);
            this.pnlVideoFirst.Name = "pnlVideoFirst";
            this.pnlVideoFirst.Size = new System.Drawing.Size(253, 54);
            this.pnlVideoFirst.TabIndex = 37;
            // 
            // lblTitle
            // 
            this.lblTitle.Location = new System.Drawing.Point(49, 11);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(193, 16);
            this.lblTitle.TabIndex = 35;
            // 
            // lblSize
            // 
            this.lblSize.Location = new System.Drawing.Point(49, 27);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(193, 16);
            this.lblSize.TabIndex = 36;
            // 
            // picImage
            // 
            this.picImage.BackColor = System.Drawing.Color.Black;
            this.picImage.Location = new System.Drawing.Point(8, 11);
            this.picImage.Name = "picImage";
            this.picImage.Size = new System.Drawing.Size(32, 32);
            this.picImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picImage.TabIndex = 31;
            this.picImage.TabStop = false;
            // 
            // pnlVideoSecond
            // 
            this.pnlVideoSecond.Controls.Add(this.label6);
            this.pnlVideoSecond.Controls.Add(this.lblTitle2);
            this.pnlVideoSecond.Controls.Add(this.lblSize2);
            this.pnlVideoSecond.Controls.Add(this.picImage2);
            this.pnlVideoSecond.Location = new System.Drawing.Point(0, 54);
            this.pnlVideoSecond.Name = "pnlVideoSecond";
            this.pnlVideoSecond.Size = new System.Drawing.Size(253, 55);
            this.pnlVideoSecond.TabIndex = 38;
            this.pnlVideoSecond.Visible = false;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.label6.Location = new System.Drawing.Point(8, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(236, 1);
            this.label6.TabIndex = 37;
            // 
            // lblTitle2
            // 
            this.lblTitle2.Location = new System.Drawing.Point(49, 11);
            this.lblTitle2.Name = "lblTitle2";
            this.lblTitle2.Size = new System.Drawing.Size(193, 16);
            this.lblTitle2.TabIndex = 35;
            // 
            // lblSize2
            // 
            this.lblSize2.Location = new System.Drawing.Point(49, 27);
            this.lblSize2.Name = "lblSize2";
            this.lblSize2.Size = new System.Drawing.Size(193, 16);
            this.lblSize2.TabIndex = 36;
            // 
            // picImage2
            // 
            this.picImage2.BackColor = System.Drawing.Color.Black;
            this.picImage2.Location = new System.Drawing.Point(8, 11);
            this.picImage2.Name = "picImage2";
            this.picImage2.Size = new System.Drawing.Size(32, 32);
            this.picImage2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picImage2.TabIndex = 31;
            this.picImage2.TabStop = false;
            // 
            // pnlVideoThird
            // 
            this.pnlVideoThird.Controls.Add(this.label7);
            this.pnlVideoThird.Controls.Add(this.lblTitle3);
            this.pnlVideoThird.Controls.Add(this.lblSize3);
            this.pnlVideoThird.Controls.Add(this.picImage3);
            this.pnlVideoThird.Location = new System.Drawing.Point(0, 111);
            this.pnlVideoThird.Name = "pnlVideoThird";
            this.pnlVideoThird.Size = new System.Drawing.Size(253, 55);
            this.pnlVideoThird.TabIndex = 39;
            this.pnlVideoThird.Visible = false;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.label7.Location = new System.Drawing.Point(8, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(236, 1);
            this.label7.TabIndex = 37;
            // 
            // lblTitle3
            // 
            this.lblTitle3.Location = new System.Drawing.Point(49, 11);
            this.lblTitle3.Name = "lblTitle3";
            this.lblTitle3.Size = new System.Drawing.Size(193, 16);
            this.lblTitle3.TabIndex = 35;
            // 
            // lblSize3
            // 
            this.lblSize3.Location = new System.Drawing.Point(49, 27);
            this.lblSize3.Name = "lblSize3";
            this.lblSize3.Size = new System.Drawing.Size(193, 16);
            this.lblSize3.TabIndex = 36;
            // 
            // picImage3
            // 
            this.picImage3.BackColor = System.Drawing.Color.Black;
            this.picImage3.Location = new System.Drawing.Point(8, 11);
            this.picImage3.Name = "picImage3";
            this.picImage3.Size = new System.Drawing.Size(32, 32);
            this.picImage3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picImage3.TabIndex = 31;
            this.picImage3.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.panel1.Controls.Add(this.pnlVideoThird);
            this.panel1.Controls.Add(this.pnlVideoSecond);
            this.panel1.Controls.Add(this.pnlVideoFirst);
            this.panel1.Location = new System.Drawing.Point(8, 56);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(253, 167);
            this.panel1.TabIndex = 17;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.label3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label3.Location = new System.Drawing.Point(267, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(1, 276);
            this.label3.TabIndex = 16;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.Location = new System.Drawing.Point(0, 274);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(277, 1);
            this.label1.TabIndex = 14;
            // 
            // frmPendingDownload
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(268, 275);
            this.ControlBox = false;
            this.Controls.Add(this.lnkViewDetail);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblWindowTitle);
            this.Controls.Add(this.btnStartDownload);
            this.Controls.Add(this.btnRegisterNow);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblUpdateText);
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmPendingDownload";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmPendingDownload";
            this.Load += new System.EventHandler(this.frmPendingDownload_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlVideoFirst.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
            this.pnlVideoSecond.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picImage2)).EndInit();
            this.pnlVideoThird.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picImage3)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblUpdateText;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblDownloadComplete;
        private Button3State btnRegisterNow;
        private Button3State btnStartDownload;
        private System.Windows.Forms.Label lblWindowTitle;
        private System.Windows.Forms.Timer tmrLoad;
        private System.Windows.Forms.Timer tmrClose;
        private Button3State btnClose;
        private System.Windows.Forms.Timer tmrAutoClose;
        private System.Windows.Forms.LinkLabel lnkViewDetail;
        private System.Windows.Forms.Panel pnlVideoFirst;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblSize;
        private System.Windows.Forms.PictureBox picImage;
        private System.Windows.Forms.Panel pnlVideoSecond;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblTitle2;
        private System.Windows.Forms.Label lblSize2;
        private System.Windows.Forms.PictureBox picImage2;
        private System.Windows.Forms.Panel pnlVideoThird;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblTitle3;
        private System.Windows.Forms.Label lblSize3;
        private System.Windows.Forms.PictureBox picImage3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
    }
}
