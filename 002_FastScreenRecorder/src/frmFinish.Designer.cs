namespace FastScreenRecorder
{
    partial class frmFinish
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
            BorderSettings borderSettings13 = new BorderSettings();
            BorderSettings borderSettings14 = new BorderSettings();
            BorderSettings borderSettings15 = new BorderSettings();
            BorderSettings borderSettings16 = new BorderSettings();
            BorderSettings borderSettings17 = new BorderSettings();
            BorderSettings borderSettings18 = new BorderSettings();
            BorderSettings borderSettings19 = new BorderSettings();
            BorderSettings borderSettings20 = new BorderSettings();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFinish));
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label23 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.pnlSaving = new System.Windows.Forms.Panel();
            this.pbProgress = new System.Windows.Forms.ProgressBar();
            this.lblVideoSaving = new System.Windows.Forms.Label();
            this.picImage = new System.Windows.Forms.PictureBox();
            this.lblPleaseWait = new System.Windows.Forms.Label();
            this.pnlSaved = new System.Windows.Forms.Panel();
            this.lblPlay = new System.Windows.Forms.Label();
            this.lblSaved = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.btnRecordMore = new Button3State();
            this.btnPlayVideo = new Button3State();
            this.btnOpenFolder = new Button3State();
            this.btnClose = new Button3State();
            this.btnMinimize = new Button3State();
            this.pnlHeader.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlSaving.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
            this.pnlSaved.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.Black;
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Controls.Add(this.panel1);
            this.pnlHeader.Location = new System.Drawing.Point(1, 1);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(623, 27);
            this.pnlHeader.TabIndex = 60;
            this.pnlHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlHeader_MouseDown);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(6, 5);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(162, 16);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "Fast Screen Recorder";
            this.lblTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlHeader_MouseDown);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnMinimize);
            this.panel1.Location = new System.Drawing.Point(579, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(40, 15);
            this.panel1.TabIndex = 0;
            // 
            // label23
            // 
            this.label23.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(74)))), ((int)(((byte)(74)))));
            this.label23.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label23.Location = new System.Drawing.Point(0, 161);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(625, 1);
            this.label23.TabIndex = 56;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(625, 1);
            this.label2.TabIndex = 59;
            // 
            // label26
            // 
            this.label26.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(74)))), ((int)(((byte)(74)))));
            this.label26.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label26.Location = new System.Drawing.Point(0, 0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(1, 162);
            this.label26.TabIndex = 58;
            // 
            // label24
            // 
            this.label24.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(74)))), ((int)(((byte)(74)))));
            this.label24.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label24.Location = new System.Drawing.Point(624, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(1, 162);
            this.label24.TabIndex = 57;
            // 
            // pnlSaving
            // 
            this.pnlSaving.Controls.Add(this.pbProgress);
            this.pnlSaving.Controls.Add(this.lblVideoSaving);
            this.pnlSaving.Controls.Add(this.picImage);
            this.pnlSaving.Controls.Add(this.lblPleaseWait);
            this.pnlSaving.Location = new System.Drawing.Point(6, 32);
            this.pnlSaving.Name = "pnlSaving";
            this.pnlSaving.Size = new System.Drawing.Size(200, 125);
            this.pnlSaving.TabIndex = 61;
            // 
            // pbProgress
            // 
            this.pbProgress.BackColor = System.Drawing.Color.White;
            this.pbProgress.Location = new System.Drawing.Point(15, 46);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(166, 18);
            this.pbProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbProgress.TabIndex = 3;
            // 
            // lblVideoSaving
            // 
            this.lblVideoSaving.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblVideoSaving.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(36)))), ((int)(((byte)(73)))));
            this.lblVideoSaving.Location = new System.Drawing.Point(9, 82);
            this.lblVideoSaving.Name = "lblVideoSaving";
            this.lblVideoSaving.Size = new System.Drawing.Size(180, 38);
            this.lblVideoSaving.TabIndex = 2;
            this.lblVideoSaving.Text = "Recorded Video is Saving";
            this.lblVideoSaving.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // picImage
            // 
            this.picImage.Image = global::FastScreenRecorder.Properties.Resources.PleaseWait_new;
            this.picImage.Location = new System.Drawing.Point(76, 38);
            this.picImage.Name = "picImage";
            this.picImage.Size = new System.Drawing.Size(48, 48);
            this.picImage.TabIndex = 1;
            this.picImage.TabStop = false;
            this.picImage.Visible = false;
            // 
            // lblPleaseWait
            // 
            this.lblPleaseWait.AutoSize = true;
            this.lblPleaseWait.Location = new System.Drawing.Point(4, 5);
            this.lblPleaseWait.Name = "lblPleaseWait";
            this.lblPleaseWait.Size = new System.Drawing.Size(85, 15);
            this.lblPleaseWait.TabIndex = 0;
            this.lblPleaseWait.Text = "Please Wait ...";
            // 
            // pnlSaved
            // 
            this.pnlSaved.Controls.Add(this.lblPlay);
            this.pnlSaved.Controls.Add(this.lblSaved);
            this.pnlSaved.Controls.Add(this.pictureBox1);
            this.pnlSaved.Location = new System.Drawing.Point(6, 32);
            this.pnlSaved.Name = "pnlSaved";
            this.pnlSaved.Size = new System.Drawing.Size(200, 125);
            this.pnlSaved.TabIndex = 62;
            this.pnlSaved.Visible = false;
            // 
            // lblPlay
            // 
            this.lblPlay.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.lblPlay.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblPlay.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblPlay.Location = new System.Drawing.Point(4, 97);
            this.lblPlay.Name = "lblPlay";
            this.lblPlay.Size = new System.Drawing.Size(193, 15);
            this.lblPlay.TabIndex = 3;
            this.lblPlay.Text = "You can Play Video.";
            this.lblPlay.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblSaved
            // 
            this.lblSaved.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.lblSaved.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblSaved.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblSaved.Location = new System.Drawing.Point(4, 81);
            this.lblSaved.Name = "lblSaved";
            this.lblSaved.Size = new System.Drawing.Size(193, 15);
            this.lblSaved.TabIndex = 2;
            this.lblSaved.Text = "Recorded Video is Saved!";
            this.lblSaved.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::FastScreenRecorder.Properties.Resources.Finish_tick;
            this.pictureBox1.Location = new System.Drawing.Point(76, 23);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnRecordMore
            // 
            this.btnRecordMore.ControlId = 0;
            this.btnRecordMore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRecordMore.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderWidth = 0;
            borderSettings1.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings1.LeftBorderWidth = 0;
            borderSettings1.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings1.RightBorderWidth = 0;
            borderSettings1.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings1.TopBorderWidth = 0;
            this.btnRecordMore.DisabledBorderSettings = borderSettings1;
            this.btnRecordMore.DisabledFont = null;
            this.btnRecordMore.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnRecordMore.DisabledImage = global::FastScreenRecorder.Properties.Resources.openFolder_btn_disable;
            this.btnRecordMore.DownBackColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderWidth = 0;
            borderSettings2.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings2.LeftBorderWidth = 0;
            borderSettings2.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings2.RightBorderWidth = 0;
            borderSettings2.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings2.TopBorderWidth = 0;
            this.btnRecordMore.DownBorderSettings = borderSettings2;
            this.btnRecordMore.DownFont = null;
            this.btnRecordMore.DownForecolor = System.Drawing.Color.Empty;
            this.btnRecordMore.DownImage = global::FastScreenRecorder.Properties.Resources.recVideo_btn_active;
            this.btnRecordMore.Enabled = false;
            this.btnRecordMore.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderWidth = 0;
            borderSettings3.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings3.LeftBorderWidth = 0;
            borderSettings3.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings3.RightBorderWidth = 0;
            borderSettings3.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings3.TopBorderWidth = 0;
            this.btnRecordMore.HoverBorderSettings = borderSettings3;
            this.btnRecordMore.HoverFont = null;
            this.btnRecordMore.HoverForecolor = System.Drawing.Color.Empty;
            this.btnRecordMore.HoverImage = global::FastScreenRecorder.Properties.Resources.recVideo_btn_active;
            this.btnRecordMore.LeftDisabledImage = null;
            this.btnRecordMore.LeftDownImage = null;
            this.btnRecordMore.LeftHoverImage = null;
            this.btnRecordMore.LeftNormalImage = null;
            this.btnRecordMore.Location = new System.Drawing.Point(482, 49);
            this.btnRecordMore.Name = "btnRecordMore";
            borderSettings4.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings4.BottomBorderWidth = 0;
            borderSettings4.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings4.LeftBorderWidth = 0;
            borderSettings4.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings4.RightBorderWidth = 0;
            borderSettings4.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings4.TopBorderWidth = 0;
            this.btnRecordMore.NormalBorderSettings = borderSettings4;
            this.btnRecordMore.NormalImage = global::FastScreenRecorder.Properties.Resources.recVideo_btn_n;
            this.btnRecordMore.ResizableButton = false;
            this.btnRecordMore.RightDisabledImage = null;
            this.btnRecordMore.RightDownImage = null;
            this.btnRecordMore.RightHoverImage = null;
            this.btnRecordMore.RightNormalImage = null;
            this.btnRecordMore.Size = new System.Drawing.Size(122, 89);
            this.btnRecordMore.TabIndex = 65;
            this.btnRecordMore.Text = "Record More";
            this.btnRecordMore.TextHeight = 0F;
            this.btnRecordMore.TextLeft = 0F;
            this.btnRecordMore.TextTop = 59F;
            this.btnRecordMore.TextWidth = 0F;
            this.btnRecordMore.ThreePartImage = false;
            this.btnRecordMore.UseColorTransition = false;
            this.btnRecordMore.UseCompatibleTextRendering = true;
            this.btnRecordMore.UseDefaultAppearance = false;
            this.btnRecordMore.UseTextHeight = false;
            this.btnRecordMore.UseTextLeft = false;
            this.btnRecordMore.UseTextTop = true;
            this.btnRecordMore.UseTextWidth = false;
            this.btnRecordMore.UseVisualStyleBackColor = true;
            this.btnRecordMore.WrapText = false;
            this.btnRecordMore.Click += new System.EventHandler(this.btnRecordMore_Click);
            // 
            // btnPlayVideo
            // 
            this.btnPlayVideo.ControlId = 0;
            this.btnPlayVideo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPlayVideo.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings5.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings5.BottomBorderWidth = 0;
            borderSettings5.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings5.LeftBorderWidth = 0;
            borderSettings5.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings5.RightBorderWidth = 0;
            borderSettings5.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings5.TopBorderWidth = 0;
            this.btnPlayVideo.DisabledBorderSettings = borderSettings5;
            this.btnPlayVideo.DisabledFont = null;
            this.btnPlayVideo.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnPlayVideo.DisabledImage = global::FastScreenRecorder.Properties.Resources.openFolder_btn_disable;
            this.btnPlayVideo.DownBackColor = System.Drawing.Color.Empty;
            borderSettings6.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings6.BottomBorderWidth = 0;
            borderSettings6.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings6.LeftBorderWidth = 0;
            borderSettings6.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings6.RightBorderWidth = 0;
            borderSettings6.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings6.TopBorderWidth = 0;
            this.btnPlayVideo.DownBorderSettings = borderSettings6;
            this.btnPlayVideo.DownFont = null;
            this.btnPlayVideo.DownForecolor = System.Drawing.Color.Empty;
            this.btnPlayVideo.DownImage = global::FastScreenRecorder.Properties.Resources.playVideo_btn_active;
            this.btnPlayVideo.Enabled = false;
            this.btnPlayVideo.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings7.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings7.BottomBorderWidth = 0;
            borderSettings7.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings7.LeftBorderWidth = 0;
            borderSettings7.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings7.RightBorderWidth = 0;
            borderSettings7.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings7.TopBorderWidth = 0;
            this.btnPlayVideo.HoverBorderSettings = borderSettings7;
            this.btnPlayVideo.HoverFont = null;
            this.btnPlayVideo.HoverForecolor = System.Drawing.Color.Empty;
            this.btnPlayVideo.HoverImage = global::FastScreenRecorder.Properties.Resources.playVideo_btn_active;
            this.btnPlayVideo.LeftDisabledImage = null;
            this.btnPlayVideo.LeftDownImage = null;
            this.btnPlayVideo.LeftHoverImage = null;
            this.btnPlayVideo.LeftNormalImage = null;
            this.btnPlayVideo.Location = new System.Drawing.Point(350, 49);
            this.btnPlayVideo.Name = "btnPlayVideo";
            borderSettings8.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings8.BottomBorderWidth = 0;
            borderSettings8.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings8.LeftBorderWidth = 0;
            borderSettings8.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings8.RightBorderWidth = 0;
            borderSettings8.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings8.TopBorderWidth = 0;
            this.btnPlayVideo.NormalBorderSettings = borderSettings8;
            this.btnPlayVideo.NormalImage = global::FastScreenRecorder.Properties.Resources.playVideo_btn_n;
            this.btnPlayVideo.ResizableButton = false;
            this.btnPlayVideo.RightDisabledImage = null;
            this.btnPlayVideo.RightDownImage = null;
            this.btnPlayVideo.RightHoverImage = null;
            this.btnPlayVideo.RightNormalImage = null;
            this.btnPlayVideo.Size = new System.Drawing.Size(122, 89);
            this.btnPlayVideo.TabIndex = 64;
            this.btnPlayVideo.Text = "Play Video";
            this.btnPlayVideo.TextHeight = 0F;
            this.btnPlayVideo.TextLeft = 0F;
            this.btnPlayVideo.TextTop = 59F;
            this.btnPlayVideo.TextWidth = 0F;
            this.btnPlayVideo.ThreePartImage = false;
            this.btnPlayVideo.UseColorTransition = false;
            this.btnPlayVideo.UseCompatibleTextRendering = true;
            this.btnPlayVideo.UseDefaultAppearance = false;
            this.btnPlayVideo.UseTextHeight = false;
            this.btnPlayVideo.UseTextLeft = false;
            this.btnPlayVideo.UseTextTop = true;
            this.btnPlayVideo.UseTextWidth = false;
            this.btnPlayVideo.UseVisualStyleBackColor = true;
            this.btnPlayVideo.WrapText = false;
            this.btnPlayVideo.Click += new System.EventHandler(this.btnPlayVideo_Click);
            // 
            // btnOpenFolder
            // 
            this.btnOpenFolder.ControlId = 0;
            this.btnOpenFolder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOpenFolder.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings9.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings9.BottomBorderWidth = 0;
            borderSettings9.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings9.LeftBorderWidth = 0;
            borderSettings9.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings9.RightBorderWidth = 0;
            borderSettings9.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings9.TopBorderWidth = 0;
            this.btnOpenFolder.DisabledBorderSettings = borderSettings9;
            this.btnOpenFolder.DisabledFont = null;
            this.btnOpenFolder.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnOpenFolder.DisabledImage = global::FastScreenRecorder.Properties.Resources.openFolder_btn_disable;
            this.btnOpenFolder.DownBackColor = System.Drawing.Color.Empty;
            borderSettings10.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings10.BottomBorderWidth = 0;
            borderSettings10.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings10.LeftBorderWidth = 0;
            borderSettings10.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings10.RightBorderWidth = 0;
            borderSettings10.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings10.TopBorderWidth = 0;
            this.btnOpenFolder.DownBorderSettings = borderSettings10;
            this.btnOpenFolder.DownFont = null;
            this.btnOpenFolder.DownForecolor = System.Drawing.Color.Empty;
            this.btnOpenFolder.DownImage = global::FastScreenRecorder.Properties.Resources.openFolder_btn_active;
            this.btnOpenFolder.Enabled = false;
            this.btnOpenFolder.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings11.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings11.BottomBorderWidth = 0;
            borderSettings11.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings11.LeftBorderWidth = 0;
            borderSettings11.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings11.RightBorderWidth = 0;
            borderSettings11.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings11.TopBorderWidth = 0;
            this.btnOpenFolder.HoverBorderSettings = borderSettings11;
            this.btnOpenFolder.HoverFont = null;
            this.btnOpenFolder.HoverForecolor = System.Drawing.Color.Empty;
            this.btnOpenFolder.HoverImage = global::FastScreenRecorder.Properties.Resources.openFolder_btn_active;
            this.btnOpenFolder.LeftDisabledImage = null;
            this.btnOpenFolder.LeftDownImage = null;
            this.btnOpenFolder.LeftHoverImage = null;
            this.btnOpenFolder.LeftNormalImage = null;
            this.btnOpenFolder.Location = new System.Drawing.Point(218, 49);
            this.btnOpenFolder.Name = "btnOpenFolder";
            borderSettings12.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings12.BottomBorderWidth = 0;
            borderSettings12.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings12.LeftBorderWidth = 0;
            borderSettings12.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings12.RightBorderWidth = 0;
            borderSettings12.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings12.TopBorderWidth = 0;
            this.btnOpenFolder.NormalBorderSettings = borderSettings12;
            this.btnOpenFolder.NormalImage = global::FastScreenRecorder.Properties.Resources.openFolder_btn_n;
            this.btnOpenFolder.ResizableButton = false;
            this.btnOpenFolder.RightDisabledImage = null;
            this.btnOpenFolder.RightDownImage = null;
            this.btnOpenFolder.RightHoverImage = null;
            this.btnOpenFolder.RightNormalImage = null;
            this.btnOpenFolder.Size = new System.Drawing.Size(122, 89);
            this.btnOpenFolder.TabIndex = 63;
            this.btnOpenFolder.Text = "Open Folder";
            this.btnOpenFolder.TextHeight = 0F;
            this.btnOpenFolder.TextLeft = 0F;
            this.btnOpenFolder.TextTop = 59F;
            this.btnOpenFolder.TextWidth = 0F;
            this.btnOpenFolder.ThreePartImage = false;
            this.btnOpenFolder.UseColorTransition = false;
            this.btnOpenFolder.UseCompatibleTextRendering = true;
            this.btnOpenFolder.UseDefaultAppearance = false;
            this.btnOpenFolder.UseTextHeight = false;
            this.btnOpenFolder.UseTextLeft = false;
            this.btnOpenFolder.UseTextTop = true;
            this.btnOpenFolder.UseTextWidth = false;
            this.btnOpenFolder.UseVisualStyleBackColor = true;
            this.btnOpenFolder.WrapText = false;
            this.btnOpenFolder.Click += new System.EventHandler(this.btnOpenFolder_Click);
            // 
            // btnClose
            // 
            this.btnClose.ControlId = 0;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings13.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings13.BottomBorderWidth = 0;
            borderSettings13.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings13.LeftBorderWidth = 0;
            borderSettings13.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings13.RightBorderWidth = 0;
            borderSettings13.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings13.TopBorderWidth = 0;
            this.btnClose.DisabledBorderSettings = borderSettings13;
            this.btnClose.DisabledFont = null;
            this.btnClose.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnClose.DisabledImage = null;
            this.btnClose.DownBackColor = System.Drawing.Color.Empty;
            borderSettings14.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings14.BottomBorderWidth = 0;
            borderSettings14.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings14.LeftBorderWidth = 0;
            borderSettings14.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings14.RightBorderWidth = 0;
            borderSettings14.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings14.TopBorderWidth = 0;
            this.btnClose.DownBorderSettings = borderSettings14;
            this.btnClose.DownFont = null;
            this.btnClose.DownForecolor = System.Drawing.Color.Empty;
            this.btnClose.DownImage = global::FastScreenRecorder.Properties.Resources.close_d;
            this.btnClose.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings15.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings15.BottomBorderWidth = 0;
            borderSettings15.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings15.LeftBorderWidth = 0;
            borderSettings15.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings15.RightBorderWidth = 0;
            borderSettings15.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings15.TopBorderWidth = 0;
            this.btnClose.HoverBorderSettings = borderSettings15;
            this.btnClose.HoverFont = null;
            this.btnClose.HoverForecolor = System.Drawing.Color.Empty;
            this.btnClose.HoverImage = global::FastScreenRecorder.Properties.Resources.close_h;
            this.btnClose.LeftDisabledImage = null;
            this.btnClose.LeftDownImage = null;
            this.btnClose.LeftHoverImage = null;
            this.btnClose.LeftNormalImage = null;
            this.btnClose.Location = new System.Drawing.Point(23, 0);
            this.btnClose.Name = "btnClose";
            borderSettings16.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings16.BottomBorderWidth = 0;
            borderSettings16.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings16.LeftBorderWidth = 0;
            borderSettings16.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings16.RightBorderWidth = 0;
            borderSettings16.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings16.TopBorderWidth = 0;
            this.btnClose.NormalBorderSettings = borderSettings16;
            this.btnClose.NormalImage = global::FastScreenRecorder.Properties.Resources.close_n;
            this.btnClose.ResizableButton = false;
            this.btnClose.RightDisabledImage = null;
            this.btnClose.RightDownImage = null;
            this.btnClose.RightHoverImage = null;
            this.btnClose.RightNormalImage = null;
            this.btnClose.Size = new System.Drawing.Size(13, 13);
            this.btnClose.TabIndex = 57;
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
            // btnMinimize
            // 
            this.btnMinimize.ControlId = 0;
            this.btnMinimize.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMinimize.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings17.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings17.BottomBorderWidth = 0;
            borderSettings17.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings17.LeftBorderWidth = 0;
            borderSettings17.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings17.RightBorderWidth = 0;
            borderSettings17.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings17.TopBorderWidth = 0;
            this.btnMinimize.DisabledBorderSettings = borderSettings17;
            this.btnMinimize.DisabledFont = null;
            this.btnMinimize.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnMinimize.DisabledImage = null;
            this.btnMinimize.DownBackColor = System.Drawing.Color.Empty;
            borderSettings18.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings18.BottomBorderWidth = 0;
            borderSettings18.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings18.LeftBorderWidth = 0;
            borderSettings18.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings18.RightBorderWidth = 0;
            borderSettings18.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings18.TopBorderWidth = 0;
            this.btnMinimize.DownBorderSettings = borderSettings18;
            this.btnMinimize.DownFont = null;
            this.btnMinimize.DownForecolor = System.Drawing.Color.Empty;
            this.btnMinimize.DownImage = global::FastScreenRecorder.Properties.Resources.minimize_d;
            this.btnMinimize.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings19.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings19.BottomBorderWidth = 0;
            borderSettings19.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings19.LeftBorderWidth = 0;
            borderSettings19.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings19.RightBorderWidth = 0;
            borderSettings19.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings19.TopBorderWidth = 0;
            this.btnMinimize.HoverBorderSettings = borderSettings19;
            this.btnMinimize.HoverFont = null;
            this.btnMinimize.HoverForecolor = System.Drawing.Color.Empty;
            this.btnMinimize.HoverImage = global::FastScreenRecorder.Properties.Resources.minimize_h;
            this.btnMinimize.LeftDisabledImage = null;
            this.btnMinimize.LeftDownImage = null;
            this.btnMinimize.LeftHoverImage = null;
            this.btnMinimize.LeftNormalImage = null;
            this.btnMinimize.Location = new System.Drawing.Point(0, 0);
            this.btnMinimize.Name = "btnMinimize";
            borderSettings20.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings20.BottomBorderWidth = 0;
            borderSettings20.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings20.LeftBorderWidth = 0;
            borderSettings20.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings20.RightBorderWidth = 0;
            borderSettings20.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings20.TopBorderWidth = 0;
            this.btnMinimize.NormalBorderSettings = borderSettings20;
            this.btnMinimize.NormalImage = global::FastScreenRecorder.Properties.Resources.minimize_n;
            this.btnMinimize.ResizableButton = false;
            this.btnMinimize.RightDisabledImage = null;
            this.btnMinimize.RightDownImage = null;
            this.btnMinimize.RightHoverImage = null;
            this.btnMinimize.RightNormalImage = null;
            this.btnMinimize.Size = new System.Drawing.Size(13, 13);
            this.btnMinimize.TabIndex = 56;
            this.btnMinimize.TextHeight = 0F;
            this.btnMinimize.TextLeft = 0F;
            this.btnMinimize.TextTop = 0F;
            this.btnMinimize.TextWidth = 0F;
            this.btnMinimize.ThreePartImage = false;
            this.btnMinimize.UseColorTransition = false;
            this.btnMinimize.UseCompatibleTextRendering = true;
            this.btnMinimize.UseDefaultAppearance = false;
            this.btnMinimize.UseTextHeight = false;
            this.btnMinimize.UseTextLeft = false;
            this.btnMinimize.UseTextTop = false;
            this.btnMinimize.UseTextWidth = false;
            this.btnMinimize.UseVisualStyleBackColor = true;
            this.btnMinimize.WrapText = false;
            this.btnMinimize.Click += new System.EventHandler(this.btnMinimize_Click);
            // 
            // frmFinish
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(625, 162);
            this.Controls.Add(this.btnRecordMore);
            this.Controls.Add(this.btnPlayVideo);
            this.Controls.Add(this.btnOpenFolder);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.pnlSaved);
            this.Controls.Add(this.pnlSaving);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmFinish";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Fast Screen Recorder";
            this.Load += new System.EventHandler(this.frmFinish_Load);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.pnlSaving.ResumeLayout(false);
            this.pnlSaving.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
            this.pnlSaved.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel panel1;
        private Button3State btnClose;
        private Button3State btnMinimize;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Panel pnlSaving;
        private System.Windows.Forms.PictureBox picImage;
        private System.Windows.Forms.Label lblPleaseWait;
        private System.Windows.Forms.Label lblVideoSaving;
        private System.Windows.Forms.Panel pnlSaved;
        private System.Windows.Forms.Label lblSaved;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblPlay;
        private Button3State btnOpenFolder;
        private Button3State btnPlayVideo;
        private Button3State btnRecordMore;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ProgressBar pbProgress;
    }
}
