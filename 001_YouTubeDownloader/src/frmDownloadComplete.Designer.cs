using System.Windows.Forms;
using YouTubeDownloader;
namespace YouTubeDownloader
{
    partial class frmDownloadComplete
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
            BorderSettings borderSettings9 = new BorderSettings();
            BorderSettings borderSettings10 = new BorderSettings();
            BorderSettings borderSettings11 = new BorderSettings();
            BorderSettings borderSettings12 = new BorderSettings();
            this.lblUpdateText = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblDownloadComplete = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnRegisterNow = new Button3State();
            this.btnShareOnFacebook = new Button3State();
            this.lblWindowTitle = new System.Windows.Forms.Label();
            this.tmrLoad = new System.Windows.Forms.Timer(this.components);
            this.tmrClose = new System.Windows.Forms.Timer(this.components);
            this.btnClose = new Button3State();
            this.tmrAutoClose = new System.Windows.Forms.Timer(this.components);
            this.lnkViewDetail = new System.Windows.Forms.LinkLabel();
            this.picImage = new System.Windows.Forms.PictureBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lnkShareVideo = new System.Windows.Forms.LinkLabel();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblUpdateText
            // 
            this.lblUpdateText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblUpdateText.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblUpdateText.Location = new System.Drawing.Point(0, 0);
            this.lblUpdateText.Name = "lblUpdateText";
            this.lblUpdateText.Size = new System.Drawing.Size(203, 1);
            this.lblUpdateText.TabIndex = 13;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(0, 269);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(203, 1);
            this.label1.TabIndex = 14;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(1, 270);
            this.label2.TabIndex = 15;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.label3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(200, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(1, 270);
            this.label3.TabIndex = 16;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(250)))), ((int)(((byte)(172)))));
            this.panel2.Controls.Add(this.lblDownloadComplete);
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Location = new System.Drawing.Point(8, 25);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(185, 31);
            this.panel2.TabIndex = 18;
            // 
            // lblDownloadComplete
            // 
            this.lblDownloadComplete.AutoSize = true;
            this.lblDownloadComplete.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblDownloadComplete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(148)))), ((int)(((byte)(0)))));
            this.lblDownloadComplete.Location = new System.Drawing.Point(34, 6);
            this.lblDownloadComplete.Name = "lblDownloadComplete";
            this.lblDownloadComplete.Size = new System.Drawing.Size(135, 16);
            this.lblDownloadComplete.TabIndex = 36;
            this.lblDownloadComplete.Text = "Download Complete";
            this.lblDownloadComplete.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::YouTubeDownloader.Properties.Resources.select_video_16;
            this.pictureBox1.Location = new System.Drawing.Point(11, 7);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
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
            this.btnRegisterNow.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.btnRegisterNow.Size = new System.Drawing.Size(88, 36);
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
            // btnShareOnFacebook
            // 
            this.btnShareOnFacebook.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(148)))), ((int)(((byte)(0)))));
            this.btnShareOnFacebook.ControlId = 0;
            this.btnShareOnFacebook.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnShareOnFacebook.DisabledBackColor = System.Drawing.Color.White;
            borderSettings5.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings5.BottomBorderWidth = 0;
            borderSettings5.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings5.LeftBorderWidth = 0;
            borderSettings5.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings5.RightBorderWidth = 0;
            borderSettings5.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings5.TopBorderWidth = 0;
            this.btnShareOnFacebook.DisabledBorderSettings = borderSettings5;
            this.btnShareOnFacebook.DisabledFont = null;
            this.btnShareOnFacebook.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnShareOnFacebook.DisabledImage = null;
            this.btnShareOnFacebook.DownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(149)))), ((int)(((byte)(0)))));
            borderSettings6.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings6.BottomBorderWidth = 0;
            borderSettings6.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings6.LeftBorderWidth = 0;
            borderSettings6.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings6.RightBorderWidth = 0;
            borderSettings6.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings6.TopBorderWidth = 0;
            this.btnShareOnFacebook.DownBorderSettings = borderSettings6;
            this.btnShareOnFacebook.DownFont = null;
            this.btnShareOnFacebook.DownForecolor = System.Drawing.Color.Empty;
            this.btnShareOnFacebook.DownImage = null;
            this.btnShareOnFacebook.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnShareOnFacebook.ForeColor = System.Drawing.Color.White;
            this.btnShareOnFacebook.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(168)))), ((int)(((byte)(0)))));
            borderSettings7.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings7.BottomBorderWidth = 0;
            borderSettings7.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings7.LeftBorderWidth = 0;
            borderSettings7.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings7.RightBorderWidth = 0;
            borderSettings7.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings7.TopBorderWidth = 0;
            this.btnShareOnFacebook.HoverBorderSettings = borderSettings7;
            this.btnShareOnFacebook.HoverFont = null;
            this.btnShareOnFacebook.HoverForecolor = System.Drawing.Color.Empty;
            this.btnShareOnFacebook.HoverImage = null;
            this.btnShareOnFacebook.LeftDisabledImage = null;
            this.btnShareOnFacebook.LeftDownImage = null;
            this.btnShareOnFacebook.LeftHoverImage = null;
            this.btnShareOnFacebook.LeftNormalImage = null;
            this.btnShareOnFacebook.Location = new System.Drawing.Point(105, 229);
            this.btnShareOnFacebook.Name = "btnShareOnFacebook";
            borderSettings8.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings8.BottomBorderWidth = 0;
            borderSettings8.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings8.LeftBorderWidth = 0;
            borderSettings8.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings8.RightBorderWidth = 0;
            borderSettings8.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings8.TopBorderWidth = 0;
            this.btnShareOnFacebook.NormalBorderSettings = borderSettings8;
            this.btnShareOnFacebook.NormalImage = null;
            this.btnShareOnFacebook.ResizableButton = false;
            this.btnShareOnFacebook.RightDisabledImage = null;
            this.btnShareOnFacebook.RightDownImage = null;
            this.btnShareOnFacebook.RightHoverImage = null;
            this.btnShareOnFacebook.RightNormalImage = null;
            this.btnShareOnFacebook.Size = new System.Drawing.Size(88, 36);
            this.btnShareOnFacebook.TabIndex = 20;
            this.btnShareOnFacebook.TextHeight = 0F;
            this.btnShareOnFacebook.TextLeft = 0F;
            this.btnShareOnFacebook.TextTop = 0F;
            this.btnShareOnFacebook.TextWidth = 0F;
            this.btnShareOnFacebook.ThreePartImage = false;
            this.btnShareOnFacebook.UseColorTransition = false;
            this.btnShareOnFacebook.UseCompatibleTextRendering = true;
            this.btnShareOnFacebook.UseDefaultAppearance = false;
            this.btnShareOnFacebook.UseTextHeight = false;
            this.btnShareOnFacebook.UseTextLeft = false;
            this.btnShareOnFacebook.UseTextTop = false;
            this.btnShareOnFacebook.UseTextWidth = false;
            this.btnShareOnFacebook.UseVisualStyleBackColor = true;
            this.btnShareOnFacebook.WrapText = true;
            this.btnShareOnFacebook.Click += new System.EventHandler(this.btnShareOnFacebook_Click);
            // 
            // lblWindowTitle
            // 
            this.lblWindowTitle.AutoSize = true;
            this.lblWindowTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.btnClose.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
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
            this.btnClose.Location = new System.Drawing.Point(183, 7);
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
            this.lnkViewDetail.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lnkViewDetail.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lnkViewDetail.LinkColor = System.Drawing.Color.White;
            this.lnkViewDetail.Location = new System.Drawing.Point(14, 273);
            this.lnkViewDetail.Margin = new System.Windows.Forms.Padding(20, 6, 3, 0);
            this.lnkViewDetail.Name = "lnkViewDetail";
            this.lnkViewDetail.Size = new System.Drawing.Size(68, 15);
            this.lnkViewDetail.TabIndex = 52;
            this.lnkViewDetail.TabStop = true;
            this.lnkViewDetail.Text = "View Detail";
            this.lnkViewDetail.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lnkViewDetail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkViewDetail_LinkClicked);
            // 
            // picImage
            // 
            this.picImage.BackColor = System.Drawing.Color.Black;
            this.picImage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picImage.Location = new System.Drawing.Point(27, 15);
            this.picImage.Name = "picImage";
            this.picImage.Size = new System.Drawing.Size(131, 82);
            this.picImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picImage.TabIndex = 31;
            this.picImage.TabStop = false;
            this.picImage.Click += new System.EventHandler(this.picImage_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Location = new System.Drawing.Point(7, 109);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(172, 53);
            this.lblTitle.TabIndex = 35;
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Controls.Add(this.picImage);
            this.panel1.Location = new System.Drawing.Point(8, 56);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(185, 167);
            this.panel1.TabIndex = 17;
            // 
            // lnkShareVideo
            // 
            this.lnkShareVideo.AutoSize = true;
            this.lnkShareVideo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lnkShareVideo.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lnkShareVideo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lnkShareVideo.LinkColor = System.Drawing.Color.White;
            this.lnkShareVideo.Location = new System.Drawing.Point(108, 273);
            this.lnkShareVideo.Margin = new System.Windows.Forms.Padding(20, 6, 3, 0);
            this.lnkShareVideo.Name = "lnkShareVideo";
            this.lnkShareVideo.Size = new System.Drawing.Size(74, 15);
            this.lnkShareVideo.TabIndex = 53;
            this.lnkShareVideo.TabStop = true;
            this.lnkShareVideo.Text = "Share Video";
            this.lnkShareVideo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lnkShareVideo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkShareVideo_LinkClicked);
            // 
            // frmDownloadComplete
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(201, 298);
            this.ControlBox = false;
            this.Controls.Add(this.lnkShareVideo);
            this.Controls.Add(this.lnkViewDetail);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblWindowTitle);
            this.Controls.Add(this.btnShareOnFacebook);
            this.Controls.Add(this.btnRegisterNow);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblUpdateText);
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmDownloadComplete";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmDownloadComplete";
            this.Load += new System.EventHandler(this.frmDownloadComplete_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Drawing.Image m_VideoImage;
        private int nCloseCount = 0;

        public System.Drawing.Image VideoImage
        {
            get { return m_VideoImage; }
            set { m_VideoImage = value; }
        }

        private string m_VideoTitle = string.Empty;      
        private Label lblUpdateText;
        private Label label1;
        private Label label2;
        private Label label3;
        private Panel panel2;
        private PictureBox pictureBox1;
        private Label lblDownloadComplete;
        private Button3State btnRegisterNow;
        private Button3State btnShareOnFacebook;
        private Label lblWindowTitle;
        private Timer tmrLoad;
        private Timer tmrClose;
        private Button3State btnClose;
        private Timer tmrAutoClose;
        private LinkLabel lnkViewDetail;
        private PictureBox picImage;
        private Label lblTitle;
        private Panel panel1;
        private LinkLabel lnkShareVideo;
        public string VideoTitle
        {
            get { return m_VideoTitle; }
            set { m_VideoTitle = value; }
        }
        private string m_VideoUrl = string.Empty;        

        public string VideoUrl
        {
            get { return m_VideoUrl; }
            set { m_VideoUrl = value; }
        }
        private string m_FileName = string.Empty;
        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }


        struct LPPOINT
        {
            public int x;
            public int y;
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern int GetCursorPos(out LPPOINT oPoint);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern System.IntPtr WindowFromPoint(LPPOINT oPoint);

    }
}
