namespace FastScreenRecorder
{
    partial class frmActions
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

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
            this.button1 = new System.Windows.Forms.Button();
            this.lblBottom = new System.Windows.Forms.Label();
            this.lblTop = new System.Windows.Forms.Label();
            this.lblLeft = new System.Windows.Forms.Label();
            this.lblRight = new System.Windows.Forms.Label();
            this.button5 = new System.Windows.Forms.Button();
            this.pnlActions = new System.Windows.Forms.Panel();
            this.lblStopShortcut = new System.Windows.Forms.Label();
            this.lblPauseResumeShorcut = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.lblRecording = new System.Windows.Forms.Label();
            this.picRecording = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblMiddle = new System.Windows.Forms.Label();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.tmrTime = new System.Windows.Forms.Timer(this.components);
            this.tmrStopTimer = new System.Windows.Forms.Timer(this.components);
            this.tmrCountDown = new System.Windows.Forms.Timer(this.components);
            this.lblCounter = new System.Windows.Forms.Label();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemPause = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemResume = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemStop = new System.Windows.Forms.ToolStripMenuItem();
            this.tmrAnimate = new System.Windows.Forms.Timer(this.components);
            this.picCounter = new System.Windows.Forms.PictureBox();
            this.btnStop = new Button3State();
            this.btnPause = new Button3State();
            this.btnResume = new Button3State();
            this.pnlActions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picRecording)).BeginInit();
            this.pnlHeader.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCounter)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(8, 158);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lblBottom
            // 
            this.lblBottom.BackColor = System.Drawing.Color.Red;
            this.lblBottom.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBottom.Location = new System.Drawing.Point(0, 210);
            this.lblBottom.Name = "lblBottom";
            this.lblBottom.Size = new System.Drawing.Size(655, 2);
            this.lblBottom.TabIndex = 55;
            // 
            // lblTop
            // 
            this.lblTop.BackColor = System.Drawing.Color.Red;
            this.lblTop.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTop.Location = new System.Drawing.Point(0, 0);
            this.lblTop.Name = "lblTop";
            this.lblTop.Size = new System.Drawing.Size(655, 2);
            this.lblTop.TabIndex = 58;
            // 
            // lblLeft
            // 
            this.lblLeft.BackColor = System.Drawing.Color.Red;
            this.lblLeft.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLeft.Location = new System.Drawing.Point(0, 49);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(2, 162);
            this.lblLeft.TabIndex = 57;
            // 
            // lblRight
            // 
            this.lblRight.BackColor = System.Drawing.Color.Red;
            this.lblRight.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRight.Location = new System.Drawing.Point(469, 49);
            this.lblRight.Name = "lblRight";
            this.lblRight.Size = new System.Drawing.Size(2, 162);
            this.lblRight.TabIndex = 56;
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(215, 181);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(99, 25);
            this.button5.TabIndex = 62;
            this.button5.Text = "Discard";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Visible = false;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // pnlActions
            // 
            this.pnlActions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.pnlActions.Controls.Add(this.lblStopShortcut);
            this.pnlActions.Controls.Add(this.lblPauseResumeShorcut);
            this.pnlActions.Controls.Add(this.lblTime);
            this.pnlActions.Controls.Add(this.btnStop);
            this.pnlActions.Controls.Add(this.lblRecording);
            this.pnlActions.Controls.Add(this.picRecording);
            this.pnlActions.Controls.Add(this.btnPause);
            this.pnlActions.Controls.Add(this.label4);
            this.pnlActions.Controls.Add(this.label3);
            this.pnlActions.Controls.Add(this.label2);
            this.pnlActions.Controls.Add(this.lblMiddle);
            this.pnlActions.Controls.Add(this.button1);
            this.pnlActions.Controls.Add(this.button5);
            this.pnlActions.Controls.Add(this.btnResume);
            this.pnlActions.Location = new System.Drawing.Point(0, 27);
            this.pnlActions.Name = "pnlActions";
            this.pnlActions.Size = new System.Drawing.Size(350, 64);
            this.pnlActions.TabIndex = 63;
            this.pnlActions.Visible = false;
            // 
            // lblStopShortcut
            // 
            this.lblStopShortcut.Location = new System.Drawing.Point(235, 47);
            this.lblStopShortcut.Name = "lblStopShortcut";
            this.lblStopShortcut.Size = new System.Drawing.Size(102, 14);
            this.lblStopShortcut.TabIndex = 74;
            this.lblStopShortcut.Text = "Ctrl+F7";
            this.lblStopShortcut.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblPauseResumeShorcut
            // 
            this.lblPauseResumeShorcut.Location = new System.Drawing.Point(125, 45);
            this.lblPauseResumeShorcut.Name = "lblPauseResumeShorcut";
            this.lblPauseResumeShorcut.Size = new System.Drawing.Size(90, 14);
            this.lblPauseResumeShorcut.TabIndex = 73;
            this.lblPauseResumeShorcut.Text = "Ctrl+F6";
            this.lblPauseResumeShorcut.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Location = new System.Drawing.Point(47, 42);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(49, 14);
            this.lblTime.TabIndex = 72;
            this.lblTime.Text = "00:00:00";
            // 
            // lblRecording
            // 
            this.lblRecording.AutoSize = true;
            this.lblRecording.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblRecording.Location = new System.Drawing.Point(42, 18);
            this.lblRecording.Name = "lblRecording";
            this.lblRecording.Size = new System.Drawing.Size(73, 16);
            this.lblRecording.TabIndex = 69;
            this.lblRecording.Text = "Recording";
            // 
            // picRecording
            // 
            this.picRecording.Image = global::FastScreenRecorder.Properties.Resources.recording_animation;
            this.picRecording.Location = new System.Drawing.Point(8, 8);
            this.picRecording.Margin = new System.Windows.Forms.Padding(0);
            this.picRecording.Name = "picRecording";
            this.picRecording.Size = new System.Drawing.Size(32, 32);
            this.picRecording.TabIndex = 68;
            this.picRecording.TabStop = false;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(63)))), ((int)(((byte)(63)))));
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(349, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(1, 64);
            this.label4.TabIndex = 66;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(63)))), ((int)(((byte)(63)))));
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(1, 64);
            this.label3.TabIndex = 65;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(63)))), ((int)(((byte)(63)))));
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(0, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(350, 1);
            this.label2.TabIndex = 64;
            // 
            // lblMiddle
            // 
            this.lblMiddle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(63)))), ((int)(((byte)(63)))));
            this.lblMiddle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMiddle.Location = new System.Drawing.Point(0, 0);
            this.lblMiddle.Name = "lblMiddle";
            this.lblMiddle.Size = new System.Drawing.Size(350, 1);
            this.lblMiddle.TabIndex = 63;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.Black;
            this.pnlHeader.Controls.Add(this.label6);
            this.pnlHeader.Controls.Add(this.label1);
            this.pnlHeader.Controls.Add(this.label5);
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(350, 27);
            this.pnlHeader.TabIndex = 64;
            this.pnlHeader.Visible = false;
            this.pnlHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlHeader_MouseDown);
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(63)))), ((int)(((byte)(63)))));
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(0, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(1, 64);
            this.label6.TabIndex = 68;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(63)))), ((int)(((byte)(63)))));
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(349, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(1, 64);
            this.label1.TabIndex = 67;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(63)))), ((int)(((byte)(63)))));
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(0, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(350, 1);
            this.label5.TabIndex = 64;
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
            // tmrTime
            // 
            this.tmrTime.Interval = 1000;
            this.tmrTime.Tick += new System.EventHandler(this.tmrTime_Tick);
            // 
            // tmrStopTimer
            // 
            this.tmrStopTimer.Interval = 1000;
            this.tmrStopTimer.Tick += new System.EventHandler(this.tmrStopTimer_Tick);
            // 
            // tmrCountDown
            // 
            this.tmrCountDown.Interval = 1000;
            this.tmrCountDown.Tick += new System.EventHandler(this.tmrCountDown_Tick);
            // 
            // lblCounter
            // 
            this.lblCounter.BackColor = System.Drawing.Color.Transparent;
            this.lblCounter.Font = new System.Drawing.Font("Arial", 118F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblCounter.Location = new System.Drawing.Point(358, 85);
            this.lblCounter.Margin = new System.Windows.Forms.Padding(0);
            this.lblCounter.Name = "lblCounter";
            this.lblCounter.Size = new System.Drawing.Size(116, 116);
            this.lblCounter.TabIndex = 65;
            this.lblCounter.Text = "3";
            this.lblCounter.Visible = false;
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemPause,
            this.toolStripMenuItemResume,
            this.toolStripMenuItemStop});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(139, 70);
            // 
            // toolStripMenuItemPause
            // 
            this.toolStripMenuItemPause.Image = global::FastScreenRecorder.Properties.Resources.pause_n;
            this.toolStripMenuItemPause.Name = "toolStripMenuItemPause";
            this.toolStripMenuItemPause.Size = new System.Drawing.Size(138, 22);
            this.toolStripMenuItemPause.Text = "Pause";
            this.toolStripMenuItemPause.Click += new System.EventHandler(this.toolStripMenuItemPause_Click);
            // 
            // toolStripMenuItemResume
            // 
            this.toolStripMenuItemResume.Image = global::FastScreenRecorder.Properties.Resources.resume_h;
            this.toolStripMenuItemResume.Name = "toolStripMenuItemResume";
            this.toolStripMenuItemResume.Size = new System.Drawing.Size(138, 22);
            this.toolStripMenuItemResume.Text = "Resume";
            this.toolStripMenuItemResume.Visible = false;
            this.toolStripMenuItemResume.Click += new System.EventHandler(this.toolStripMenuItemResume_Click);
            // 
            // toolStripMenuItemStop
            // 
            this.toolStripMenuItemStop.Image = global::FastScreenRecorder.Properties.Resources.stop_n;
            this.toolStripMenuItemStop.Name = "toolStripMenuItemStop";
            this.toolStripMenuItemStop.Size = new System.Drawing.Size(138, 22);
            this.toolStripMenuItemStop.Text = "Stop && Save";
            this.toolStripMenuItemStop.Click += new System.EventHandler(this.toolStripMenuItemStop_Click);
            // 
            // tmrAnimate
            // 
            this.tmrAnimate.Interval = 500;
            this.tmrAnimate.Tick += new System.EventHandler(this.tmrAnimate_Tick);
            // 
            // picCounter
            // 
            this.picCounter.BackColor = System.Drawing.Color.Transparent;
            this.picCounter.Image = global::FastScreenRecorder.Properties.Resources.start_3;
            this.picCounter.Location = new System.Drawing.Point(156, 128);
            this.picCounter.Name = "picCounter";
            this.picCounter.Size = new System.Drawing.Size(120, 120);
            this.picCounter.TabIndex = 66;
            this.picCounter.TabStop = false;
            // 
            // btnStop
            // 
            this.btnStop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.btnStop.ControlId = 0;
            this.btnStop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStop.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderWidth = 0;
            borderSettings1.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings1.LeftBorderWidth = 0;
            borderSettings1.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings1.RightBorderWidth = 0;
            borderSettings1.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings1.TopBorderWidth = 0;
            this.btnStop.DisabledBorderSettings = borderSettings1;
            this.btnStop.DisabledFont = null;
            this.btnStop.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnStop.DisabledImage = null;
            this.btnStop.DownBackColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderWidth = 0;
            borderSettings2.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings2.LeftBorderWidth = 0;
            borderSettings2.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings2.RightBorderWidth = 0;
            borderSettings2.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings2.TopBorderWidth = 0;
            this.btnStop.DownBorderSettings = borderSettings2;
            this.btnStop.DownFont = null;
            this.btnStop.DownForecolor = System.Drawing.Color.Empty;
            this.btnStop.DownImage = global::FastScreenRecorder.Properties.Resources.stop_save_btn_h;
            this.btnStop.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnStop.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.btnStop.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderWidth = 0;
            borderSettings3.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings3.LeftBorderWidth = 0;
            borderSettings3.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings3.RightBorderWidth = 0;
            borderSettings3.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings3.TopBorderWidth = 0;
            this.btnStop.HoverBorderSettings = borderSettings3;
            this.btnStop.HoverFont = null;
            this.btnStop.HoverForecolor = System.Drawing.Color.Empty;
            this.btnStop.HoverImage = global::FastScreenRecorder.Properties.Resources.stop_save_btn_h;
            this.btnStop.LeftDisabledImage = null;
            this.btnStop.LeftDownImage = null;
            this.btnStop.LeftHoverImage = null;
            this.btnStop.LeftNormalImage = null;
            this.btnStop.Location = new System.Drawing.Point(219, 10);
            this.btnStop.Name = "btnStop";
            borderSettings4.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings4.BottomBorderWidth = 0;
            borderSettings4.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings4.LeftBorderWidth = 0;
            borderSettings4.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings4.RightBorderWidth = 0;
            borderSettings4.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings4.TopBorderWidth = 0;
            this.btnStop.NormalBorderSettings = borderSettings4;
            this.btnStop.NormalImage = global::FastScreenRecorder.Properties.Resources.stop_save_btn_n;
            this.btnStop.ResizableButton = false;
            this.btnStop.RightDisabledImage = null;
            this.btnStop.RightDownImage = null;
            this.btnStop.RightHoverImage = null;
            this.btnStop.RightNormalImage = null;
            this.btnStop.Size = new System.Drawing.Size(122, 32);
            this.btnStop.TabIndex = 70;
            this.btnStop.Text = "Stop & Save";
            this.btnStop.TextHeight = 0F;
            this.btnStop.TextLeft = 34F;
            this.btnStop.TextTop = 0F;
            this.btnStop.TextWidth = 0F;
            this.btnStop.ThreePartImage = false;
            this.btnStop.UseColorTransition = false;
            this.btnStop.UseCompatibleTextRendering = true;
            this.btnStop.UseDefaultAppearance = false;
            this.btnStop.UseTextHeight = false;
            this.btnStop.UseTextLeft = true;
            this.btnStop.UseTextTop = false;
            this.btnStop.UseTextWidth = false;
            this.btnStop.UseVisualStyleBackColor = false;
            this.btnStop.WrapText = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnPause
            // 
            this.btnPause.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.btnPause.ControlId = 0;
            this.btnPause.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPause.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings5.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings5.BottomBorderWidth = 0;
            borderSettings5.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings5.LeftBorderWidth = 0;
            borderSettings5.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings5.RightBorderWidth = 0;
            borderSettings5.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings5.TopBorderWidth = 0;
            this.btnPause.DisabledBorderSettings = borderSettings5;
            this.btnPause.DisabledFont = null;
            this.btnPause.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnPause.DisabledImage = null;
            this.btnPause.DownBackColor = System.Drawing.Color.Empty;
            borderSettings6.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings6.BottomBorderWidth = 0;
            borderSettings6.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings6.LeftBorderWidth = 0;
            borderSettings6.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings6.RightBorderWidth = 0;
            borderSettings6.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings6.TopBorderWidth = 0;
            this.btnPause.DownBorderSettings = borderSettings6;
            this.btnPause.DownFont = null;
            this.btnPause.DownForecolor = System.Drawing.Color.Empty;
            this.btnPause.DownImage = global::FastScreenRecorder.Properties.Resources.pause_btn_h;
            this.btnPause.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnPause.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.btnPause.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings7.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings7.BottomBorderWidth = 0;
            borderSettings7.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings7.LeftBorderWidth = 0;
            borderSettings7.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings7.RightBorderWidth = 0;
            borderSettings7.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings7.TopBorderWidth = 0;
            this.btnPause.HoverBorderSettings = borderSettings7;
            this.btnPause.HoverFont = null;
            this.btnPause.HoverForecolor = System.Drawing.Color.Empty;
            this.btnPause.HoverImage = global::FastScreenRecorder.Properties.Resources.pause_btn_h;
            this.btnPause.LeftDisabledImage = null;
            this.btnPause.LeftDownImage = null;
            this.btnPause.LeftHoverImage = null;
            this.btnPause.LeftNormalImage = null;
            this.btnPause.Location = new System.Drawing.Point(128, 10);
            this.btnPause.Name = "btnPause";
            borderSettings8.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings8.BottomBorderWidth = 0;
            borderSettings8.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings8.LeftBorderWidth = 0;
            borderSettings8.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings8.RightBorderWidth = 0;
            borderSettings8.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings8.TopBorderWidth = 0;
            this.btnPause.NormalBorderSettings = borderSettings8;
            this.btnPause.NormalImage = global::FastScreenRecorder.Properties.Resources.pause_btn_n;
            this.btnPause.ResizableButton = false;
            this.btnPause.RightDisabledImage = null;
            this.btnPause.RightDownImage = null;
            this.btnPause.RightHoverImage = null;
            this.btnPause.RightNormalImage = null;
            this.btnPause.Size = new System.Drawing.Size(84, 32);
            this.btnPause.TabIndex = 67;
            this.btnPause.Text = "Pause";
            this.btnPause.TextHeight = 0F;
            this.btnPause.TextLeft = 29F;
            this.btnPause.TextTop = 0F;
            this.btnPause.TextWidth = 0F;
            this.btnPause.ThreePartImage = false;
            this.btnPause.UseColorTransition = false;
            this.btnPause.UseCompatibleTextRendering = true;
            this.btnPause.UseDefaultAppearance = false;
            this.btnPause.UseTextHeight = false;
            this.btnPause.UseTextLeft = true;
            this.btnPause.UseTextTop = false;
            this.btnPause.UseTextWidth = false;
            this.btnPause.UseVisualStyleBackColor = false;
            this.btnPause.WrapText = false;
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnResume
            // 
            this.btnResume.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.btnResume.ControlId = 0;
            this.btnResume.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnResume.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings9.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings9.BottomBorderWidth = 0;
            borderSettings9.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings9.LeftBorderWidth = 0;
            borderSettings9.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings9.RightBorderWidth = 0;
            borderSettings9.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings9.TopBorderWidth = 0;
            this.btnResume.DisabledBorderSettings = borderSettings9;
            this.btnResume.DisabledFont = null;
            this.btnResume.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnResume.DisabledImage = null;
            this.btnResume.DownBackColor = System.Drawing.Color.Empty;
            borderSettings10.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings10.BottomBorderWidth = 0;
            borderSettings10.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings10.LeftBorderWidth = 0;
            borderSettings10.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings10.RightBorderWidth = 0;
            borderSettings10.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings10.TopBorderWidth = 0;
            this.btnResume.DownBorderSettings = borderSettings10;
            this.btnResume.DownFont = null;
            this.btnResume.DownForecolor = System.Drawing.Color.Empty;
            this.btnResume.DownImage = global::FastScreenRecorder.Properties.Resources.pause_btn_h;
            this.btnResume.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnResume.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.btnResume.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings11.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings11.BottomBorderWidth = 0;
            borderSettings11.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings11.LeftBorderWidth = 0;
            borderSettings11.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings11.RightBorderWidth = 0;
            borderSettings11.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings11.TopBorderWidth = 0;
            this.btnResume.HoverBorderSettings = borderSettings11;
            this.btnResume.HoverFont = null;
            this.btnResume.HoverForecolor = System.Drawing.Color.Empty;
            this.btnResume.HoverImage = global::FastScreenRecorder.Properties.Resources.pause_btn_h;
            this.btnResume.LeftDisabledImage = null;
            this.btnResume.LeftDownImage = null;
            this.btnResume.LeftHoverImage = null;
            this.btnResume.LeftNormalImage = null;
            this.btnResume.Location = new System.Drawing.Point(128, 10);
            this.btnResume.Name = "btnResume";
            borderSettings12.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings12.BottomBorderWidth = 0;
            borderSettings12.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings12.LeftBorderWidth = 0;
            borderSettings12.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings12.RightBorderWidth = 0;
            borderSettings12.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings12.TopBorderWidth = 0;
            this.btnResume.NormalBorderSettings = borderSettings12;
            this.btnResume.NormalImage = global::FastScreenRecorder.Properties.Resources.pause_btn_d;
            this.btnResume.ResizableButton = false;
            this.btnResume.RightDisabledImage = null;
            this.btnResume.RightDownImage = null;
            this.btnResume.RightHoverImage = null;
            this.btnResume.RightNormalImage = null;
            this.btnResume.Size = new System.Drawing.Size(84, 32);
            this.btnResume.TabIndex = 71;
            this.btnResume.Text = "Resume";
            this.btnResume.TextHeight = 0F;
            this.btnResume.TextLeft = 29F;
            this.btnResume.TextTop = 0F;
            this.btnResume.TextWidth = 0F;
            this.btnResume.ThreePartImage = false;
            this.btnResume.UseColorTransition = false;
            this.btnResume.UseCompatibleTextRendering = true;
            this.btnResume.UseDefaultAppearance = false;
            this.btnResume.UseTextHeight = false;
            this.btnResume.UseTextLeft = true;
            this.btnResume.UseTextTop = false;
            this.btnResume.UseTextWidth = false;
            this.btnResume.UseVisualStyleBackColor = false;
            this.btnResume.Visible = false;
            this.btnResume.WrapText = false;
            this.btnResume.Click += new System.EventHandler(this.btnResume_Click);
            // 
            // frmActions
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(638, 311);
            this.Controls.Add(this.lblCounter);
            this.Controls.Add(this.picCounter);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.pnlActions);
            this.Controls.Add(this.lblBottom);
            this.Controls.Add(this.lblTop);
            this.Controls.Add(this.lblLeft);
            this.Controls.Add(this.lblRight);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmActions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmActions";
            this.Load += new System.EventHandler(this.frmActions_Load);
            this.pnlActions.ResumeLayout(false);
            this.pnlActions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picRecording)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picCounter)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lblBottom;
        private System.Windows.Forms.Label lblTop;
        private System.Windows.Forms.Label lblLeft;
        private System.Windows.Forms.Label lblRight;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Panel pnlActions;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblMiddle;
        private System.Windows.Forms.Label label4;
        private Button3State btnPause;
        private System.Windows.Forms.PictureBox picRecording;
        private System.Windows.Forms.Label lblRecording;
        private Button3State btnStop;
        private Button3State btnResume;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Timer tmrTime;
        private System.Windows.Forms.Timer tmrStopTimer;
        private System.Windows.Forms.Timer tmrCountDown;
        private System.Windows.Forms.Label lblCounter;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPause;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemResume;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemStop;
        private System.Windows.Forms.Timer tmrAnimate;
        private System.Windows.Forms.Label lblStopShortcut;
        private System.Windows.Forms.Label lblPauseResumeShorcut;
        private System.Windows.Forms.PictureBox picCounter;
    }
}
