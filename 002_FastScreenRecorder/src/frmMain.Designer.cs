namespace FastScreenRecorder
{
    partial class frmMain
    {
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
            TabButton3State.InnerButton innerButton1 = new TabButton3State.InnerButton();
            BorderSettings borderSettings17 = new BorderSettings();
            BorderSettings borderSettings18 = new BorderSettings();
            BorderSettings borderSettings19 = new BorderSettings();
            BorderSettings borderSettings20 = new BorderSettings();
            TabButton3State.InnerButton innerButton2 = new TabButton3State.InnerButton();
            BorderSettings borderSettings21 = new BorderSettings();
            BorderSettings borderSettings22 = new BorderSettings();
            BorderSettings borderSettings23 = new BorderSettings();
            BorderSettings borderSettings24 = new BorderSettings();
            BorderSettings borderSettings25 = new BorderSettings();
            BorderSettings borderSettings26 = new BorderSettings();
            BorderSettings borderSettings27 = new BorderSettings();
            BorderSettings borderSettings28 = new BorderSettings();
            BorderSettings borderSettings29 = new BorderSettings();
            BorderSettings borderSettings30 = new BorderSettings();
            BorderSettings borderSettings31 = new BorderSettings();
            BorderSettings borderSettings32 = new BorderSettings();
            BorderSettings borderSettings33 = new BorderSettings();
            BorderSettings borderSettings34 = new BorderSettings();
            BorderSettings borderSettings35 = new BorderSettings();
            BorderSettings borderSettings36 = new BorderSettings();
            BorderSettings borderSettings37 = new BorderSettings();
            BorderSettings borderSettings38 = new BorderSettings();
            BorderSettings borderSettings39 = new BorderSettings();
            BorderSettings borderSettings40 = new BorderSettings();
            BorderSettings borderSettings41 = new BorderSettings();
            BorderSettings borderSettings42 = new BorderSettings();
            BorderSettings borderSettings43 = new BorderSettings();
            BorderSettings borderSettings44 = new BorderSettings();
            BorderSettings borderSettings45 = new BorderSettings();
            BorderSettings borderSettings46 = new BorderSettings();
            BorderSettings borderSettings47 = new BorderSettings();
            BorderSettings borderSettings48 = new BorderSettings();
            BorderSettings borderSettings49 = new BorderSettings();
            BorderSettings borderSettings50 = new BorderSettings();
            BorderSettings borderSettings51 = new BorderSettings();
            BorderSettings borderSettings52 = new BorderSettings();
            BorderSettings borderSettings53 = new BorderSettings();
            BorderSettings borderSettings54 = new BorderSettings();
            BorderSettings borderSettings55 = new BorderSettings();
            BorderSettings borderSettings56 = new BorderSettings();
            BorderSettings borderSettings57 = new BorderSettings();
            BorderSettings borderSettings58 = new BorderSettings();
            BorderSettings borderSettings59 = new BorderSettings();
            BorderSettings borderSettings60 = new BorderSettings();
            BorderSettings borderSettings61 = new BorderSettings();
            BorderSettings borderSettings62 = new BorderSettings();
            BorderSettings borderSettings63 = new BorderSettings();
            BorderSettings borderSettings64 = new BorderSettings();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.comboWasapiLoopbackDevices = new System.Windows.Forms.ComboBox();
            this.groupBoxRecordingApi = new System.Windows.Forms.GroupBox();
            this.comboWasapiDevices = new System.Windows.Forms.ComboBox();
            this.comboWaveInDevice = new System.Windows.Forms.ComboBox();
            this.comboBoxChannels = new System.Windows.Forms.ComboBox();
            this.comboBoxSampleRate = new System.Windows.Forms.ComboBox();
            this.lblBottom = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblLeft = new System.Windows.Forms.Label();
            this.lblRight = new System.Windows.Forms.Label();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblSelectArea = new System.Windows.Forms.Label();
            this.rdFullScreen = new System.Windows.Forms.RadioButton();
            this.rdCustom = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblSpeakers = new System.Windows.Forms.Label();
            this.lblMicrophone = new System.Windows.Forms.Label();
            this.chkStop = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pnlRes = new System.Windows.Forms.Panel();
            this.nTxtHeight = new System.Windows.Forms.NumericUpDown();
            this.nTxtWidth = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.pnlTime = new System.Windows.Forms.Panel();
            this.nTxtMin = new System.Windows.Forms.NumericUpDown();
            this.nTxtSec = new System.Windows.Forms.NumericUpDown();
            this.nTxtHr = new System.Windows.Forms.NumericUpDown();
            this.lblHr = new System.Windows.Forms.Label();
            this.lblMin = new System.Windows.Forms.Label();
            this.lblSec = new System.Windows.Forms.Label();
            this.mnuSpeaker = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuMic = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuSizes = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pnlOtherSettings = new System.Windows.Forms.Panel();
            this.chkShowCountDown = new System.Windows.Forms.CheckBox();
            this.txtPauseResume = new System.Windows.Forms.TextBox();
            this.lblPauseResume = new System.Windows.Forms.Label();
            this.txtStartStop = new System.Windows.Forms.TextBox();
            this.lblStartStop = new System.Windows.Forms.Label();
            this.chkRecordMouse = new System.Windows.Forms.CheckBox();
            this.txtLocation = new System.Windows.Forms.TextBox();
            this.lblShortcut = new System.Windows.Forms.Label();
            this.lblMouse = new System.Windows.Forms.Label();
            this.lblSaveTo = new System.Windows.Forms.Label();
            this.picShortcut = new System.Windows.Forms.PictureBox();
            this.picMouse = new System.Windows.Forms.PictureBox();
            this.picSave = new System.Windows.Forms.PictureBox();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.lnkReset = new System.Windows.Forms.LinkLabel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.mnuFullScreen = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnFullScrOption = new Button3State();
            this.btnSave = new cCustomColorButton();
            this.btnBrowse = new cCustomColorButton();
            this.btnPresetResolution = new Button3State();
            this.btnMicOptions = new Button3State();
            this.btnSpeakerOptions = new Button3State();
            this.tabFullScreen = new TabButton3State();
            this.tabCustom = new TabButton3State();
            this.btnMicrophoneBtn = new Button3State();
            this.btnSpeakerBtn = new Button3State();
            this.btnStopRecIcon = new Button3State();
            this.btnMicrophoneIcon = new Button3State();
            this.btnSpeakerIcon = new Button3State();
            this.btnSettings = new Button3State();
            this.btnRecordBtn = new Button3State();
            this.btnRecordIcon = new Button3State();
            this.btnClose = new Button3State();
            this.btnMinimize = new Button3State();
            this.groupBoxRecordingApi.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnlRes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nTxtHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nTxtWidth)).BeginInit();
            this.pnlTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nTxtMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nTxtSec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nTxtHr)).BeginInit();
            this.pnlOtherSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picShortcut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMouse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSave)).BeginInit();
            this.SuspendLayout();
            // 
            // comboWasapiLoopbackDevices
            // 
            this.comboWasapiLoopbackDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboWasapiLoopbackDevices.FormattingEnabled = true;
            this.comboWasapiLoopbackDevices.Location = new System.Drawing.Point(132, 61);
            this.comboWasapiLoopbackDevices.Name = "comboWasapiLoopbackDevices";
            this.comboWasapiLoopbackDevices.Size = new System.Drawing.Size(286, 22);
            this.comboWasapiLoopbackDevices.TabIndex = 28;
            // 
            // groupBoxRecordingApi
            // 
            this.groupBoxRecordingApi.Controls.Add(this.comboWasapiDevices);
            this.groupBoxRecordingApi.Controls.Add(this.comboWaveInDevice);
            this.groupBoxRecordingApi.Controls.Add(this.comboWasapiLoopbackDevices);
            this.groupBoxRecordingApi.Location = new System.Drawing.Point(167, 376);
            this.groupBoxRecordingApi.Name = "groupBoxRecordingApi";
            this.groupBoxRecordingApi.Size = new System.Drawing.Size(480, 132);
            this.groupBoxRecordingApi.TabIndex = 26;
            this.groupBoxRecordingApi.TabStop = false;
            this.groupBoxRecordingApi.Text = "Recording API";
            this.groupBoxRecordingApi.Visible = false;
            // 
            // comboWasapiDevices
            // 
            this.comboWasapiDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboWasapiDevices.FormattingEnabled = true;
            this.comboWasapiDevices.Location = new System.Drawing.Point(516, 89);
            this.comboWasapiDevices.Name = "comboWasapiDevices";
            this.comboWasapiDevices.Size = new System.Drawing.Size(121, 22);
            this.comboWasapiDevices.TabIndex = 33;
            this.comboWasapiDevices.Visible = false;
            // 
            // comboWaveInDevice
            // 
            this.comboWaveInDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboWaveInDevice.FormattingEnabled = true;
            this.comboWaveInDevice.Location = new System.Drawing.Point(141, 14);
            this.comboWaveInDevice.Name = "comboWaveInDevice";
            this.comboWaveInDevice.Size = new System.Drawing.Size(257, 22);
            this.comboWaveInDevice.TabIndex = 12;
            // 
            // comboBoxChannels
            // 
            this.comboBoxChannels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxChannels.FormattingEnabled = true;
            this.comboBoxChannels.Location = new System.Drawing.Point(1151, 162);
            this.comboBoxChannels.Name = "comboBoxChannels";
            this.comboBoxChannels.Size = new System.Drawing.Size(121, 22);
            this.comboBoxChannels.TabIndex = 12;
            this.comboBoxChannels.Visible = false;
            // 
            // comboBoxSampleRate
            // 
            this.comboBoxSampleRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSampleRate.FormattingEnabled = true;
            this.comboBoxSampleRate.Location = new System.Drawing.Point(1025, 162);
            this.comboBoxSampleRate.Name = "comboBoxSampleRate";
            this.comboBoxSampleRate.Size = new System.Drawing.Size(121, 22);
            this.comboBoxSampleRate.TabIndex = 12;
            this.comboBoxSampleRate.Visible = false;
            // 
            // lblBottom
            // 
            this.lblBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(74)))), ((int)(((byte)(74)))));
            this.lblBottom.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBottom.Location = new System.Drawing.Point(0, 161);
            this.lblBottom.Name = "lblBottom";
            this.lblBottom.Size = new System.Drawing.Size(655, 1);
            this.lblBottom.TabIndex = 51;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(61)))), ((int)(((byte)(61)))));
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(655, 1);
            this.label2.TabIndex = 54;
            // 
            // lblLeft
            // 
            this.lblLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(74)))), ((int)(((byte)(74)))));
            this.lblLeft.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLeft.Location = new System.Drawing.Point(0, 0);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(1, 162);
            this.lblLeft.TabIndex = 53;
            // 
            // lblRight
            // 
            this.lblRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(74)))), ((int)(((byte)(74)))));
            this.lblRight.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRight.Location = new System.Drawing.Point(654, 0);
            this.lblRight.Name = "lblRight";
            this.lblRight.Size = new System.Drawing.Size(1, 162);
            this.lblRight.TabIndex = 52;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.Black;
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Controls.Add(this.panel1);
            this.pnlHeader.Location = new System.Drawing.Point(1, 1);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(653, 27);
            this.pnlHeader.TabIndex = 55;
            this.pnlHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlHeader_MouseDown);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(6, 5);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(128, 16);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "Screen Recorder";
            this.lblTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlHeader_MouseDown);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnMinimize);
            this.panel1.Location = new System.Drawing.Point(609, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(40, 15);
            this.panel1.TabIndex = 0;
            // 
            // lblSelectArea
            // 
            this.lblSelectArea.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSelectArea.Location = new System.Drawing.Point(7, 37);
            this.lblSelectArea.Name = "lblSelectArea";
            this.lblSelectArea.Size = new System.Drawing.Size(201, 15);
            this.lblSelectArea.TabIndex = 56;
            this.lblSelectArea.Text = "Select Area";
            // 
            // rdFullScreen
            // 
            this.rdFullScreen.Checked = true;
            this.rdFullScreen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.rdFullScreen.Location = new System.Drawing.Point(11, 59);
            this.rdFullScreen.Name = "rdFullScreen";
            this.rdFullScreen.Size = new System.Drawing.Size(88, 19);
            this.rdFullScreen.TabIndex = 57;
            this.rdFullScreen.TabStop = true;
            this.rdFullScreen.Text = "Full Screen";
            this.rdFullScreen.UseVisualStyleBackColor = true;
            this.rdFullScreen.CheckedChanged += new System.EventHandler(this.rdFullScreen_CheckedChanged);
            // 
            // rdCustom
            // 
            this.rdCustom.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.rdCustom.Location = new System.Drawing.Point(133, 59);
            this.rdCustom.Name = "rdCustom";
            this.rdCustom.Size = new System.Drawing.Size(69, 19);
            this.rdCustom.TabIndex = 58;
            this.rdCustom.Text = "Custom";
            this.rdCustom.UseVisualStyleBackColor = true;
            this.rdCustom.CheckedChanged += new System.EventHandler(this.rdCustom_CheckedChanged);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(117)))), ((int)(((byte)(117)))), ((int)(((byte)(117)))));
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(226, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(1, 120);
            this.label1.TabIndex = 61;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(117)))), ((int)(((byte)(117)))), ((int)(((byte)(117)))));
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(311, 34);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(1, 120);
            this.label3.TabIndex = 62;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(117)))), ((int)(((byte)(117)))), ((int)(((byte)(117)))));
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(404, 34);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(1, 120);
            this.label4.TabIndex = 63;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(117)))), ((int)(((byte)(117)))), ((int)(((byte)(117)))));
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(517, 34);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(1, 120);
            this.label5.TabIndex = 64;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.btnSettings);
            this.panel2.Controls.Add(this.btnRecordBtn);
            this.panel2.Controls.Add(this.btnRecordIcon);
            this.panel2.Location = new System.Drawing.Point(518, 28);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(136, 133);
            this.panel2.TabIndex = 65;
            // 
            // lblSpeakers
            // 
            this.lblSpeakers.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSpeakers.Location = new System.Drawing.Point(230, 37);
            this.lblSpeakers.Name = "lblSpeakers";
            this.lblSpeakers.Size = new System.Drawing.Size(78, 15);
            this.lblSpeakers.TabIndex = 66;
            this.lblSpeakers.Text = "Speakers";
            this.lblSpeakers.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblMicrophone
            // 
            this.lblMicrophone.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMicrophone.Location = new System.Drawing.Point(315, 37);
            this.lblMicrophone.Name = "lblMicrophone";
            this.lblMicrophone.Size = new System.Drawing.Size(86, 15);
            this.lblMicrophone.TabIndex = 67;
            this.lblMicrophone.Text = "Microphone";
            this.lblMicrophone.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // chkStop
            // 
            this.chkStop.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkStop.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkStop.Location = new System.Drawing.Point(407, 37);
            this.chkStop.Margin = new System.Windows.Forms.Padding(0);
            this.chkStop.Name = "chkStop";
            this.chkStop.Size = new System.Drawing.Size(108, 35);
            this.chkStop.TabIndex = 75;
            this.chkStop.Text = "Stop rec after";
            this.chkStop.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkStop.UseVisualStyleBackColor = true;
            this.chkStop.CheckedChanged += new System.EventHandler(this.chkStop_CheckedChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tabFullScreen);
            this.panel3.Controls.Add(this.tabCustom);
            this.panel3.Location = new System.Drawing.Point(25, 79);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(198, 44);
            this.panel3.TabIndex = 77;
            // 
            // pnlRes
            // 
            this.pnlRes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(210)))), ((int)(((byte)(255)))));
            this.pnlRes.Controls.Add(this.nTxtHeight);
            this.pnlRes.Controls.Add(this.nTxtWidth);
            this.pnlRes.Controls.Add(this.label9);
            this.pnlRes.Controls.Add(this.label8);
            this.pnlRes.Location = new System.Drawing.Point(31, 126);
            this.pnlRes.Name = "pnlRes";
            this.pnlRes.Size = new System.Drawing.Size(177, 28);
            this.pnlRes.TabIndex = 78;
            // 
            // nTxtHeight
            // 
            this.nTxtHeight.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.nTxtHeight.Location = new System.Drawing.Point(116, 4);
            this.nTxtHeight.Maximum = new decimal(new int[] {
            1920,
            0,
            0,
            0});
            this.nTxtHeight.Minimum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.nTxtHeight.Name = "nTxtHeight";
            this.nTxtHeight.Size = new System.Drawing.Size(50, 21);
            this.nTxtHeight.TabIndex = 62;
            this.nTxtHeight.Value = new decimal(new int[] {
            1080,
            0,
            0,
            0});
            this.nTxtHeight.ValueChanged += new System.EventHandler(this.nTxtHeight_ValueChanged);
            this.nTxtHeight.Validated += new System.EventHandler(this.nTxtHeight_Validated);
            // 
            // nTxtWidth
            // 
            this.nTxtWidth.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.nTxtWidth.Location = new System.Drawing.Point(28, 4);
            this.nTxtWidth.Margin = new System.Windows.Forms.Padding(0);
            this.nTxtWidth.Maximum = new decimal(new int[] {
            1920,
            0,
            0,
            0});
            this.nTxtWidth.Minimum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.nTxtWidth.Name = "nTxtWidth";
            this.nTxtWidth.Size = new System.Drawing.Size(50, 21);
            this.nTxtWidth.TabIndex = 61;
            this.nTxtWidth.Value = new decimal(new int[] {
            1920,
            0,
            0,
            0});
            this.nTxtWidth.ValueChanged += new System.EventHandler(this.nTxtWidth_ValueChanged);
            this.nTxtWidth.Validated += new System.EventHandler(this.nTxtWidth_Validated);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(100, 7);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(15, 15);
            this.label9.TabIndex = 59;
            this.label9.Text = "H";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(7, 7);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(19, 15);
            this.label8.TabIndex = 57;
            this.label8.Text = "W";
            // 
            // pnlTime
            // 
            this.pnlTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(210)))), ((int)(((byte)(255)))));
            this.pnlTime.Controls.Add(this.nTxtMin);
            this.pnlTime.Controls.Add(this.nTxtSec);
            this.pnlTime.Controls.Add(this.nTxtHr);
            this.pnlTime.Location = new System.Drawing.Point(407, 126);
            this.pnlTime.Name = "pnlTime";
            this.pnlTime.Size = new System.Drawing.Size(108, 28);
            this.pnlTime.TabIndex = 79;
            // 
            // nTxtMin
            // 
            this.nTxtMin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.nTxtMin.Location = new System.Drawing.Point(37, 4);
            this.nTxtMin.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.nTxtMin.Name = "nTxtMin";
            this.nTxtMin.Size = new System.Drawing.Size(34, 21);
            this.nTxtMin.TabIndex = 63;
            // 
            // nTxtSec
            // 
            this.nTxtSec.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.nTxtSec.Location = new System.Drawing.Point(72, 4);
            this.nTxtSec.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.nTxtSec.Name = "nTxtSec";
            this.nTxtSec.Size = new System.Drawing.Size(34, 21);
            this.nTxtSec.TabIndex = 62;
            // 
            // nTxtHr
            // 
            this.nTxtHr.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.nTxtHr.Location = new System.Drawing.Point(2, 4);
            this.nTxtHr.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.nTxtHr.Name = "nTxtHr";
            this.nTxtHr.Size = new System.Drawing.Size(34, 21);
            this.nTxtHr.TabIndex = 61;
            // 
            // lblHr
            // 
            this.lblHr.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.lblHr.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblHr.Location = new System.Drawing.Point(408, 110);
            this.lblHr.Margin = new System.Windows.Forms.Padding(0);
            this.lblHr.Name = "lblHr";
            this.lblHr.Size = new System.Drawing.Size(34, 13);
            this.lblHr.TabIndex = 80;
            this.lblHr.Text = "hr";
            this.lblHr.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblMin
            // 
            this.lblMin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.lblMin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMin.Location = new System.Drawing.Point(444, 110);
            this.lblMin.Margin = new System.Windows.Forms.Padding(0);
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new System.Drawing.Size(34, 13);
            this.lblMin.TabIndex = 81;
            this.lblMin.Text = "min";
            this.lblMin.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblSec
            // 
            this.lblSec.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.lblSec.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSec.Location = new System.Drawing.Point(479, 110);
            this.lblSec.Margin = new System.Windows.Forms.Padding(0);
            this.lblSec.Name = "lblSec";
            this.lblSec.Size = new System.Drawing.Size(34, 13);
            this.lblSec.TabIndex = 82;
            this.lblSec.Text = "sec";
            this.lblSec.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // mnuSpeaker
            // 
            this.mnuSpeaker.Name = "mnuSpeaker";
            this.mnuSpeaker.ShowImageMargin = false;
            this.mnuSpeaker.Size = new System.Drawing.Size(36, 4);
            // 
            // mnuMic
            // 
            this.mnuMic.Name = "mnuMic";
            this.mnuMic.ShowImageMargin = false;
            this.mnuMic.Size = new System.Drawing.Size(36, 4);
            // 
            // mnuSizes
            // 
            this.mnuSizes.AutoSize = false;
            this.mnuSizes.Name = "mnuSizes";
            this.mnuSizes.ShowImageMargin = false;
            this.mnuSizes.Size = new System.Drawing.Size(86, 115);
            // 
            // pnlOtherSettings
            // 
            this.pnlOtherSettings.BackColor = System.Drawing.Color.White;
            this.pnlOtherSettings.Controls.Add(this.chkShowCountDown);
            this.pnlOtherSettings.Controls.Add(this.txtPauseResume);
            this.pnlOtherSettings.Controls.Add(this.lblPauseResume);
            this.pnlOtherSettings.Controls.Add(this.txtStartStop);
            this.pnlOtherSettings.Controls.Add(this.lblStartStop);
            this.pnlOtherSettings.Controls.Add(this.chkRecordMouse);
            this.pnlOtherSettings.Controls.Add(this.btnBrowse);
            this.pnlOtherSettings.Controls.Add(this.txtLocation);
            this.pnlOtherSettings.Controls.Add(this.lblShortcut);
            this.pnlOtherSettings.Controls.Add(this.lblMouse);
            this.pnlOtherSettings.Controls.Add(this.lblSaveTo);
            this.pnlOtherSettings.Controls.Add(this.picShortcut);
            this.pnlOtherSettings.Controls.Add(this.picMouse);
            this.pnlOtherSettings.Controls.Add(this.picSave);
            this.pnlOtherSettings.Location = new System.Drawing.Point(1, 162);
            this.pnlOtherSettings.Name = "pnlOtherSettings";
            this.pnlOtherSettings.Size = new System.Drawing.Size(653, 109);
            this.pnlOtherSettings.TabIndex = 88;
            this.pnlOtherSettings.Visible = false;
            // 
            // chkShowCountDown
            // 
            this.chkShowCountDown.AutoSize = true;
            this.chkShowCountDown.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkShowCountDown.Location = new System.Drawing.Point(359, 51);
            this.chkShowCountDown.Name = "chkShowCountDown";
            this.chkShowCountDown.Size = new System.Drawing.Size(126, 19);
            this.chkShowCountDown.TabIndex = 67;
            this.chkShowCountDown.Text = "Show CountDown";
            this.chkShowCountDown.UseVisualStyleBackColor = true;
            // 
            // txtPauseResume
            // 
            this.txtPauseResume.BackColor = System.Drawing.Color.White;
            this.txtPauseResume.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPauseResume.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtPauseResume.Location = new System.Drawing.Point(513, 79);
            this.txtPauseResume.Margin = new System.Windows.Forms.Padding(0);
            this.txtPauseResume.Name = "txtPauseResume";
            this.txtPauseResume.ReadOnly = true;
            this.txtPauseResume.Size = new System.Drawing.Size(104, 20);
            this.txtPauseResume.TabIndex = 66;
            this.txtPauseResume.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPauseResume_KeyDown);
            // 
            // lblPauseResume
            // 
            this.lblPauseResume.AutoSize = true;
            this.lblPauseResume.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblPauseResume.Location = new System.Drawing.Point(356, 81);
            this.lblPauseResume.Margin = new System.Windows.Forms.Padding(0);
            this.lblPauseResume.Name = "lblPauseResume";
            this.lblPauseResume.Size = new System.Drawing.Size(151, 15);
            this.lblPauseResume.TabIndex = 65;
            this.lblPauseResume.Text = "Pause/Resume recording";
            // 
            // txtStartStop
            // 
            this.txtStartStop.BackColor = System.Drawing.Color.White;
            this.txtStartStop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtStartStop.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtStartStop.Location = new System.Drawing.Point(233, 79);
            this.txtStartStop.Margin = new System.Windows.Forms.Padding(0);
            this.txtStartStop.Name = "txtStartStop";
            this.txtStartStop.ReadOnly = true;
            this.txtStartStop.Size = new System.Drawing.Size(104, 20);
            this.txtStartStop.TabIndex = 64;
            this.txtStartStop.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtStartStop_KeyDown);
            // 
            // lblStartStop
            // 
            this.lblStartStop.AutoSize = true;
            this.lblStartStop.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblStartStop.Location = new System.Drawing.Point(105, 81);
            this.lblStartStop.Margin = new System.Windows.Forms.Padding(0);
            this.lblStartStop.Name = "lblStartStop";
            this.lblStartStop.Size = new System.Drawing.Size(122, 15);
            this.lblStartStop.TabIndex = 63;
            this.lblStartStop.Text = "Start/Stop recording";
            // 
            // chkRecordMouse
            // 
            this.chkRecordMouse.AutoSize = true;
            this.chkRecordMouse.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkRecordMouse.Location = new System.Drawing.Point(109, 51);
            this.chkRecordMouse.Name = "chkRecordMouse";
            this.chkRecordMouse.Size = new System.Drawing.Size(206, 19);
            this.chkRecordMouse.TabIndex = 62;
            this.chkRecordMouse.Text = "Show Mouse Move in Recording";
            this.chkRecordMouse.UseVisualStyleBackColor = true;
            // 
            // txtLocation
            // 
            this.txtLocation.BackColor = System.Drawing.Color.White;
            this.txtLocation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtLocation.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtLocation.Location = new System.Drawing.Point(109, 19);
            this.txtLocation.Margin = new System.Windows.Forms.Padding(0);
            this.txtLocation.Name = "txtLocation";
            this.txtLocation.ReadOnly = true;
            this.txtLocation.Size = new System.Drawing.Size(434, 20);
            this.txtLocation.TabIndex = 60;
            // 
            // lblShortcut
            // 
            this.lblShortcut.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblShortcut.Location = new System.Drawing.Point(30, 81);
            this.lblShortcut.Name = "lblShortcut";
            this.lblShortcut.Size = new System.Drawing.Size(75, 15);
            this.lblShortcut.TabIndex = 59;
            this.lblShortcut.Text = "Shortcut:";
            // 
            // lblMouse
            // 
            this.lblMouse.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMouse.Location = new System.Drawing.Point(30, 51);
            this.lblMouse.Name = "lblMouse";
            this.lblMouse.Size = new System.Drawing.Size(74, 15);
            this.lblMouse.TabIndex = 58;
            this.lblMouse.Text = "Mouse:";
            // 
            // lblSaveTo
            // 
            this.lblSaveTo.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSaveTo.Location = new System.Drawing.Point(30, 21);
            this.lblSaveTo.Name = "lblSaveTo";
            this.lblSaveTo.Size = new System.Drawing.Size(76, 15);
            this.lblSaveTo.TabIndex = 57;
            this.lblSaveTo.Text = "Save to:";
            // 
            // picShortcut
            // 
            this.picShortcut.Image = global::FastScreenRecorder.Properties.Resources.shortcut_16;
            this.picShortcut.Location = new System.Drawing.Point(10, 80);
            this.picShortcut.Margin = new System.Windows.Forms.Padding(0);
            this.picShortcut.Name = "picShortcut";
            this.picShortcut.Size = new System.Drawing.Size(16, 16);
            this.picShortcut.TabIndex = 2;
            this.picShortcut.TabStop = false;
            // 
            // picMouse
            // 
            this.picMouse.Image = global::FastScreenRecorder.Properties.Resources.mouse_16;
            this.picMouse.Location = new System.Drawing.Point(10, 50);
            this.picMouse.Margin = new System.Windows.Forms.Padding(0);
            this.picMouse.Name = "picMouse";
            this.picMouse.Size = new System.Drawing.Size(16, 16);
            this.picMouse.TabIndex = 1;
            this.picMouse.TabStop = false;
            // 
            // picSave
            // 
            this.picSave.Image = global::FastScreenRecorder.Properties.Resources.save_16;
            this.picSave.Location = new System.Drawing.Point(10, 20);
            this.picSave.Margin = new System.Windows.Forms.Padding(0);
            this.picSave.Name = "picSave";
            this.picSave.Size = new System.Drawing.Size(16, 16);
            this.picSave.TabIndex = 0;
            this.picSave.TabStop = false;
            // 
            // lnkReset
            // 
            this.lnkReset.ActiveLinkColor = System.Drawing.Color.Black;
            this.lnkReset.AutoSize = true;
            this.lnkReset.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lnkReset.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lnkReset.LinkColor = System.Drawing.Color.Black;
            this.lnkReset.Location = new System.Drawing.Point(12, 291);
            this.lnkReset.Name = "lnkReset";
            this.lnkReset.Size = new System.Drawing.Size(93, 15);
            this.lnkReset.TabIndex = 90;
            this.lnkReset.TabStop = true;
            this.lnkReset.Text = "Reset to default";
            this.lnkReset.VisitedLinkColor = System.Drawing.Color.Black;
            this.lnkReset.Click += new System.EventHandler(this.lnkReset_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // mnuFullScreen
            // 
            this.mnuFullScreen.AutoSize = false;
            this.mnuFullScreen.Name = "mnuSizes";
            this.mnuFullScreen.ShowImageMargin = false;
            this.mnuFullScreen.Size = new System.Drawing.Size(106, 50);
            // 
            // btnFullScrOption
            // 
            this.btnFullScrOption.ControlId = 0;
            this.btnFullScrOption.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFullScrOption.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderWidth = 0;
            borderSettings1.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings1.LeftBorderWidth = 0;
            borderSettings1.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings1.RightBorderWidth = 0;
            borderSettings1.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings1.TopBorderWidth = 0;
            this.btnFullScrOption.DisabledBorderSettings = borderSettings1;
            this.btnFullScrOption.DisabledFont = null;
            this.btnFullScrOption.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnFullScrOption.DisabledImage = global::FastScreenRecorder.Properties.Resources.drop_arrow_dis;
            this.btnFullScrOption.DownBackColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderWidth = 0;
            borderSettings2.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings2.LeftBorderWidth = 0;
            borderSettings2.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings2.RightBorderWidth = 0;
            borderSettings2.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings2.TopBorderWidth = 0;
            this.btnFullScrOption.DownBorderSettings = borderSettings2;
            this.btnFullScrOption.DownFont = null;
            this.btnFullScrOption.DownForecolor = System.Drawing.Color.Empty;
            this.btnFullScrOption.DownImage = null;
            this.btnFullScrOption.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderWidth = 0;
            borderSettings3.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings3.LeftBorderWidth = 0;
            borderSettings3.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings3.RightBorderWidth = 0;
            borderSettings3.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings3.TopBorderWidth = 0;
            this.btnFullScrOption.HoverBorderSettings = borderSettings3;
            this.btnFullScrOption.HoverFont = null;
            this.btnFullScrOption.HoverForecolor = System.Drawing.Color.Empty;
            this.btnFullScrOption.HoverImage = null;
            this.btnFullScrOption.LeftDisabledImage = null;
            this.btnFullScrOption.LeftDownImage = null;
            this.btnFullScrOption.LeftHoverImage = null;
            this.btnFullScrOption.LeftNormalImage = null;
            this.btnFullScrOption.Location = new System.Drawing.Point(102, 63);
            this.btnFullScrOption.Name = "btnFullScrOption";
            borderSettings4.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings4.BottomBorderWidth = 0;
            borderSettings4.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings4.LeftBorderWidth = 0;
            borderSettings4.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings4.RightBorderWidth = 0;
            borderSettings4.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings4.TopBorderWidth = 0;
            this.btnFullScrOption.NormalBorderSettings = borderSettings4;
            this.btnFullScrOption.NormalImage = global::FastScreenRecorder.Properties.Resources.drop_arrow;
            this.btnFullScrOption.ResizableButton = false;
            this.btnFullScrOption.RightDisabledImage = null;
            this.btnFullScrOption.RightDownImage = null;
            this.btnFullScrOption.RightHoverImage = null;
            this.btnFullScrOption.RightNormalImage = null;
            this.btnFullScrOption.Size = new System.Drawing.Size(12, 12);
            this.btnFullScrOption.TabIndex = 92;
            this.btnFullScrOption.TextHeight = 0F;
            this.btnFullScrOption.TextLeft = 0F;
            this.btnFullScrOption.TextTop = 0F;
            this.btnFullScrOption.TextWidth = 0F;
            this.btnFullScrOption.ThreePartImage = false;
            this.btnFullScrOption.UseColorTransition = false;
            this.btnFullScrOption.UseCompatibleTextRendering = true;
            this.btnFullScrOption.UseDefaultAppearance = false;
            this.btnFullScrOption.UseTextHeight = false;
            this.btnFullScrOption.UseTextLeft = false;
            this.btnFullScrOption.UseTextTop = false;
            this.btnFullScrOption.UseTextWidth = false;
            this.btnFullScrOption.UseVisualStyleBackColor = true;
            this.btnFullScrOption.WrapText = false;
            this.btnFullScrOption.Click += new System.EventHandler(this.btnFullScrOption_Click);
            // 
            // btnSave
            // 
            this.btnSave.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(154)))), ((int)(((byte)(204)))));
            this.btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSave.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(237)))), ((int)(((byte)(244)))));
            this.btnSave.DownColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(237)))), ((int)(((byte)(244)))));
            this.btnSave.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnSave.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(237)))), ((int)(((byte)(244)))));
            this.btnSave.Location = new System.Drawing.Point(545, 285);
            this.btnSave.Name = "btnSave";
            this.btnSave.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(237)))), ((int)(((byte)(244)))));
            this.btnSave.Size = new System.Drawing.Size(100, 26);
            this.btnSave.TabIndex = 89;
            this.btnSave.Text = "Save";
            this.btnSave.UseCompatibleTextRendering = true;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnBrowse
            // 
            this.btnBrowse.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.btnBrowse.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBrowse.DisabledColor = System.Drawing.Color.White;
            this.btnBrowse.DownColor = System.Drawing.Color.White;
            this.btnBrowse.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnBrowse.HoverColor = System.Drawing.Color.White;
            this.btnBrowse.Location = new System.Drawing.Point(542, 19);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.NormalColor = System.Drawing.Color.White;
            this.btnBrowse.Size = new System.Drawing.Size(75, 20);
            this.btnBrowse.TabIndex = 61;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseCompatibleTextRendering = true;
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnPresetResolution
            // 
            this.btnPresetResolution.ControlId = 0;
            this.btnPresetResolution.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPresetResolution.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings5.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings5.BottomBorderWidth = 0;
            borderSettings5.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings5.LeftBorderWidth = 0;
            borderSettings5.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings5.RightBorderWidth = 0;
            borderSettings5.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings5.TopBorderWidth = 0;
            this.btnPresetResolution.DisabledBorderSettings = borderSettings5;
            this.btnPresetResolution.DisabledFont = null;
            this.btnPresetResolution.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnPresetResolution.DisabledImage = global::FastScreenRecorder.Properties.Resources.drop_arrow_dis;
            this.btnPresetResolution.DownBackColor = System.Drawing.Color.Empty;
            borderSettings6.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings6.BottomBorderWidth = 0;
            borderSettings6.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings6.LeftBorderWidth = 0;
            borderSettings6.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings6.RightBorderWidth = 0;
            borderSettings6.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings6.TopBorderWidth = 0;
            this.btnPresetResolution.DownBorderSettings = borderSettings6;
            this.btnPresetResolution.DownFont = null;
            this.btnPresetResolution.DownForecolor = System.Drawing.Color.Empty;
            this.btnPresetResolution.DownImage = null;
            this.btnPresetResolution.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings7.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings7.BottomBorderWidth = 0;
            borderSettings7.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings7.LeftBorderWidth = 0;
            borderSettings7.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings7.RightBorderWidth = 0;
            borderSettings7.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings7.TopBorderWidth = 0;
            this.btnPresetResolution.HoverBorderSettings = borderSettings7;
            this.btnPresetResolution.HoverFont = null;
            this.btnPresetResolution.HoverForecolor = System.Drawing.Color.Empty;
            this.btnPresetResolution.HoverImage = null;
            this.btnPresetResolution.LeftDisabledImage = null;
            this.btnPresetResolution.LeftDownImage = null;
            this.btnPresetResolution.LeftHoverImage = null;
            this.btnPresetResolution.LeftNormalImage = null;
            this.btnPresetResolution.Location = new System.Drawing.Point(203, 63);
            this.btnPresetResolution.Name = "btnPresetResolution";
            borderSettings8.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings8.BottomBorderWidth = 0;
            borderSettings8.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings8.LeftBorderWidth = 0;
            borderSettings8.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings8.RightBorderWidth = 0;
            borderSettings8.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings8.TopBorderWidth = 0;
            this.btnPresetResolution.NormalBorderSettings = borderSettings8;
            this.btnPresetResolution.NormalImage = global::FastScreenRecorder.Properties.Resources.drop_arrow;
            this.btnPresetResolution.ResizableButton = false;
            this.btnPresetResolution.RightDisabledImage = null;
            this.btnPresetResolution.RightDownImage = null;
            this.btnPresetResolution.RightHoverImage = null;
            this.btnPresetResolution.RightNormalImage = null;
            this.btnPresetResolution.Size = new System.Drawing.Size(12, 12);
            this.btnPresetResolution.TabIndex = 87;
            this.btnPresetResolution.TextHeight = 0F;
            this.btnPresetResolution.TextLeft = 0F;
            this.btnPresetResolution.TextTop = 0F;
            this.btnPresetResolution.TextWidth = 0F;
            this.btnPresetResolution.ThreePartImage = false;
            this.btnPresetResolution.UseColorTransition = false;
            this.btnPresetResolution.UseCompatibleTextRendering = true;
            this.btnPresetResolution.UseDefaultAppearance = false;
            this.btnPresetResolution.UseTextHeight = false;
            this.btnPresetResolution.UseTextLeft = false;
            this.btnPresetResolution.UseTextTop = false;
            this.btnPresetResolution.UseTextWidth = false;
            this.btnPresetResolution.UseVisualStyleBackColor = true;
            this.btnPresetResolution.WrapText = false;
            this.btnPresetResolution.Click += new System.EventHandler(this.btnPresetResolution_Click);
            // 
            // btnMicOptions
            // 
            this.btnMicOptions.ControlId = 0;
            this.btnMicOptions.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMicOptions.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings9.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings9.BottomBorderWidth = 0;
            borderSettings9.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings9.LeftBorderWidth = 0;
            borderSettings9.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings9.RightBorderWidth = 0;
            borderSettings9.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings9.TopBorderWidth = 0;
            this.btnMicOptions.DisabledBorderSettings = borderSettings9;
            this.btnMicOptions.DisabledFont = null;
            this.btnMicOptions.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnMicOptions.DisabledImage = global::FastScreenRecorder.Properties.Resources.drop_arrow_dis;
            this.btnMicOptions.DownBackColor = System.Drawing.Color.Empty;
            borderSettings10.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings10.BottomBorderWidth = 0;
            borderSettings10.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings10.LeftBorderWidth = 0;
            borderSettings10.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings10.RightBorderWidth = 0;
            borderSettings10.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings10.TopBorderWidth = 0;
            this.btnMicOptions.DownBorderSettings = borderSettings10;
            this.btnMicOptions.DownFont = null;
            this.btnMicOptions.DownForecolor = System.Drawing.Color.Empty;
            this.btnMicOptions.DownImage = null;
            this.btnMicOptions.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings11.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings11.BottomBorderWidth = 0;
            borderSettings11.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings11.LeftBorderWidth = 0;
            borderSettings11.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings11.RightBorderWidth = 0;
            borderSettings11.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings11.TopBorderWidth = 0;
            this.btnMicOptions.HoverBorderSettings = borderSettings11;
            this.btnMicOptions.HoverFont = null;
            this.btnMicOptions.HoverForecolor = System.Drawing.Color.Empty;
            this.btnMicOptions.HoverImage = null;
            this.btnMicOptions.LeftDisabledImage = null;
            this.btnMicOptions.LeftDownImage = null;
            this.btnMicOptions.LeftHoverImage = null;
            this.btnMicOptions.LeftNormalImage = null;
            this.btnMicOptions.Location = new System.Drawing.Point(378, 84);
            this.btnMicOptions.Name = "btnMicOptions";
            borderSettings12.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings12.BottomBorderWidth = 0;
            borderSettings12.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings12.LeftBorderWidth = 0;
            borderSettings12.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings12.RightBorderWidth = 0;
            borderSettings12.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings12.TopBorderWidth = 0;
            this.btnMicOptions.NormalBorderSettings = borderSettings12;
            this.btnMicOptions.NormalImage = global::FastScreenRecorder.Properties.Resources.drop_arrow;
            this.btnMicOptions.ResizableButton = false;
            this.btnMicOptions.RightDisabledImage = null;
            this.btnMicOptions.RightDownImage = null;
            this.btnMicOptions.RightHoverImage = null;
            this.btnMicOptions.RightNormalImage = null;
            this.btnMicOptions.Size = new System.Drawing.Size(12, 12);
            this.btnMicOptions.TabIndex = 86;
            this.btnMicOptions.TextHeight = 0F;
            this.btnMicOptions.TextLeft = 0F;
            this.btnMicOptions.TextTop = 0F;
            this.btnMicOptions.TextWidth = 0F;
            this.btnMicOptions.ThreePartImage = false;
            this.btnMicOptions.UseColorTransition = false;
            this.btnMicOptions.UseCompatibleTextRendering = true;
            this.btnMicOptions.UseDefaultAppearance = false;
            this.btnMicOptions.UseTextHeight = false;
            this.btnMicOptions.UseTextLeft = false;
            this.btnMicOptions.UseTextTop = false;
            this.btnMicOptions.UseTextWidth = false;
            this.btnMicOptions.UseVisualStyleBackColor = true;
            this.btnMicOptions.WrapText = false;
            this.btnMicOptions.Click += new System.EventHandler(this.btnMicOptions_Click);
            // 
            // btnSpeakerOptions
            // 
            this.btnSpeakerOptions.ControlId = 0;
            this.btnSpeakerOptions.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSpeakerOptions.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings13.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings13.BottomBorderWidth = 0;
            borderSettings13.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings13.LeftBorderWidth = 0;
            borderSettings13.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings13.RightBorderWidth = 0;
            borderSettings13.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings13.TopBorderWidth = 0;
            this.btnSpeakerOptions.DisabledBorderSettings = borderSettings13;
            this.btnSpeakerOptions.DisabledFont = null;
            this.btnSpeakerOptions.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnSpeakerOptions.DisabledImage = global::FastScreenRecorder.Properties.Resources.drop_arrow_dis;
            this.btnSpeakerOptions.DownBackColor = System.Drawing.Color.Empty;
            borderSettings14.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings14.BottomBorderWidth = 0;
            borderSettings14.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings14.LeftBorderWidth = 0;
            borderSettings14.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings14.RightBorderWidth = 0;
            borderSettings14.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings14.TopBorderWidth = 0;
            this.btnSpeakerOptions.DownBorderSettings = borderSettings14;
            this.btnSpeakerOptions.DownFont = null;
            this.btnSpeakerOptions.DownForecolor = System.Drawing.Color.Empty;
            this.btnSpeakerOptions.DownImage = null;
            this.btnSpeakerOptions.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings15.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings15.BottomBorderWidth = 0;
            borderSettings15.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings15.LeftBorderWidth = 0;
            borderSettings15.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings15.RightBorderWidth = 0;
            borderSettings15.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings15.TopBorderWidth = 0;
            this.btnSpeakerOptions.HoverBorderSettings = borderSettings15;
            this.btnSpeakerOptions.HoverFont = null;
            this.btnSpeakerOptions.HoverForecolor = System.Drawing.Color.Empty;
            this.btnSpeakerOptions.HoverImage = null;
            this.btnSpeakerOptions.LeftDisabledImage = null;
            this.btnSpeakerOptions.LeftDownImage = null;
            this.btnSpeakerOptions.LeftHoverImage = null;
            this.btnSpeakerOptions.LeftNormalImage = null;
            this.btnSpeakerOptions.Location = new System.Drawing.Point(290, 84);
            this.btnSpeakerOptions.Name = "btnSpeakerOptions";
            borderSettings16.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings16.BottomBorderWidth = 0;
            borderSettings16.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings16.LeftBorderWidth = 0;
            borderSettings16.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings16.RightBorderWidth = 0;
            borderSettings16.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings16.TopBorderWidth = 0;
            this.btnSpeakerOptions.NormalBorderSettings = borderSettings16;
            this.btnSpeakerOptions.NormalImage = global::FastScreenRecorder.Properties.Resources.drop_arrow;
            this.btnSpeakerOptions.ResizableButton = false;
            this.btnSpeakerOptions.RightDisabledImage = null;
            this.btnSpeakerOptions.RightDownImage = null;
            this.btnSpeakerOptions.RightHoverImage = null;
            this.btnSpeakerOptions.RightNormalImage = null;
            this.btnSpeakerOptions.Size = new System.Drawing.Size(12, 12);
            this.btnSpeakerOptions.TabIndex = 85;
            this.btnSpeakerOptions.TextHeight = 0F;
            this.btnSpeakerOptions.TextLeft = 0F;
            this.btnSpeakerOptions.TextTop = 0F;
            this.btnSpeakerOptions.TextWidth = 0F;
            this.btnSpeakerOptions.ThreePartImage = false;
            this.btnSpeakerOptions.UseColorTransition = false;
            this.btnSpeakerOptions.UseCompatibleTextRendering = true;
            this.btnSpeakerOptions.UseDefaultAppearance = false;
            this.btnSpeakerOptions.UseTextHeight = false;
            this.btnSpeakerOptions.UseTextLeft = false;
            this.btnSpeakerOptions.UseTextTop = false;
            this.btnSpeakerOptions.UseTextWidth = false;
            this.btnSpeakerOptions.UseVisualStyleBackColor = true;
            this.btnSpeakerOptions.WrapText = false;
            this.btnSpeakerOptions.Click += new System.EventHandler(this.btnSpeakerOptions_Click);
            // 
            // tabFullScreen
            // 
            innerButton1.Bounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            innerButton1.ButtonState = eButtonState.Normal;
            innerButton1.DownImage = null;
            innerButton1.HoverImage = null;
            innerButton1.NormalImage = null;
            innerButton1.ShowButton = false;
            innerButton1.ToolTipText = "";
            this.tabFullScreen.CloseButton = innerButton1;
            this.tabFullScreen.ControlId = 0;
            this.tabFullScreen.DisabledBackColor = System.Drawing.Color.Black;
            borderSettings17.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings17.BottomBorderWidth = 0;
            borderSettings17.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings17.LeftBorderWidth = 0;
            borderSettings17.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings17.RightBorderWidth = 0;
            borderSettings17.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings17.TopBorderWidth = 0;
            this.tabFullScreen.DisabledBorderSettings = borderSettings17;
            this.tabFullScreen.DisabledFont = null;
            this.tabFullScreen.DisabledForecolor = System.Drawing.Color.White;
            this.tabFullScreen.DisabledImage = null;
            this.tabFullScreen.DownBackColor = System.Drawing.Color.Black;
            borderSettings18.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings18.BottomBorderWidth = 0;
            borderSettings18.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings18.LeftBorderWidth = 0;
            borderSettings18.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings18.RightBorderWidth = 0;
            borderSettings18.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings18.TopBorderWidth = 0;
            this.tabFullScreen.DownBorderSettings = borderSettings18;
            this.tabFullScreen.DownFont = null;
            this.tabFullScreen.DownForecolor = System.Drawing.Color.White;
            this.tabFullScreen.DownImage = global::FastScreenRecorder.Properties.Resources.area_fs_selected;
            this.tabFullScreen.HoverBackColor = System.Drawing.Color.Black;
            borderSettings19.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings19.BottomBorderWidth = 0;
            borderSettings19.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings19.LeftBorderWidth = 0;
            borderSettings19.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings19.RightBorderWidth = 0;
            borderSettings19.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings19.TopBorderWidth = 0;
            this.tabFullScreen.HoverBorderSettings = borderSettings19;
            this.tabFullScreen.HoverFont = null;
            this.tabFullScreen.HoverForecolor = System.Drawing.Color.White;
            this.tabFullScreen.HoverImage = global::FastScreenRecorder.Properties.Resources.area_fs_not_hover;
            this.tabFullScreen.LeftDisabledImage = null;
            this.tabFullScreen.LeftDownImage = null;
            this.tabFullScreen.LeftHoverImage = null;
            this.tabFullScreen.LeftNormalImage = null;
            this.tabFullScreen.LoadingComplete = false;
            this.tabFullScreen.Location = new System.Drawing.Point(4, 3);
            this.tabFullScreen.Name = "tabFullScreen";
            borderSettings20.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings20.BottomBorderWidth = 0;
            borderSettings20.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings20.LeftBorderWidth = 0;
            borderSettings20.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings20.RightBorderWidth = 0;
            borderSettings20.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings20.TopBorderWidth = 0;
            this.tabFullScreen.NormalBorderSettings = borderSettings20;
            this.tabFullScreen.NormalImage = global::FastScreenRecorder.Properties.Resources.area_fs_not_selected;
            this.tabFullScreen.ResizableButton = false;
            this.tabFullScreen.RightDisabledImage = null;
            this.tabFullScreen.RightDownImage = null;
            this.tabFullScreen.RightHoverImage = null;
            this.tabFullScreen.RightNormalImage = null;
            this.tabFullScreen.Size = new System.Drawing.Size(56, 38);
            this.tabFullScreen.TabIndex = 68;
            this.tabFullScreen.TextHeight = 0F;
            this.tabFullScreen.TextLeft = 0F;
            this.tabFullScreen.TextTop = 0F;
            this.tabFullScreen.TextWidth = 0F;
            this.tabFullScreen.ThreePartImage = false;
            this.tabFullScreen.UseColorTransition = false;
            this.tabFullScreen.UseCompatibleTextRendering = true;
            this.tabFullScreen.UseTextHeight = false;
            this.tabFullScreen.UseTextLeft = false;
            this.tabFullScreen.UseTextTop = false;
            this.tabFullScreen.UseTextWidth = false;
            this.tabFullScreen.UseVisualStyleBackColor = true;
            this.tabFullScreen.WrapText = false;
            this.tabFullScreen.CheckedChanged += new System.EventHandler(this.tabFullScreen_CheckedChanged);
            // 
            // tabCustom
            // 
            innerButton2.Bounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            innerButton2.ButtonState = eButtonState.Normal;
            innerButton2.DownImage = null;
            innerButton2.HoverImage = null;
            innerButton2.NormalImage = null;
            innerButton2.ShowButton = false;
            innerButton2.ToolTipText = "";
            this.tabCustom.CloseButton = innerButton2;
            this.tabCustom.ControlId = 0;
            this.tabCustom.DisabledBackColor = System.Drawing.Color.Black;
            borderSettings21.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings21.BottomBorderWidth = 0;
            borderSettings21.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings21.LeftBorderWidth = 0;
            borderSettings21.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings21.RightBorderWidth = 0;
            borderSettings21.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings21.TopBorderWidth = 0;
            this.tabCustom.DisabledBorderSettings = borderSettings21;
            this.tabCustom.DisabledFont = null;
            this.tabCustom.DisabledForecolor = System.Drawing.Color.White;
            this.tabCustom.DisabledImage = null;
            this.tabCustom.DownBackColor = System.Drawing.Color.Black;
            borderSettings22.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings22.BottomBorderWidth = 0;
            borderSettings22.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings22.LeftBorderWidth = 0;
            borderSettings22.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings22.RightBorderWidth = 0;
            borderSettings22.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings22.TopBorderWidth = 0;
            this.tabCustom.DownBorderSettings = borderSettings22;
            this.tabCustom.DownFont = null;
            this.tabCustom.DownForecolor = System.Drawing.Color.White;
            this.tabCustom.DownImage = global::FastScreenRecorder.Properties.Resources.area_custom_selected;
            this.tabCustom.HoverBackColor = System.Drawing.Color.Black;
            borderSettings23.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings23.BottomBorderWidth = 0;
            borderSettings23.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings23.LeftBorderWidth = 0;
            borderSettings23.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings23.RightBorderWidth = 0;
            borderSettings23.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings23.TopBorderWidth = 0;
            this.tabCustom.HoverBorderSettings = borderSettings23;
            this.tabCustom.HoverFont = null;
            this.tabCustom.HoverForecolor = System.Drawing.Color.White;
            this.tabCustom.HoverImage = global::FastScreenRecorder.Properties.Resources.area_custom_hover;
            this.tabCustom.LeftDisabledImage = null;
            this.tabCustom.LeftDownImage = null;
            this.tabCustom.LeftHoverImage = null;
            this.tabCustom.LeftNormalImage = null;
            this.tabCustom.LoadingComplete = false;
            this.tabCustom.Location = new System.Drawing.Point(127, 3);
            this.tabCustom.Name = "tabCustom";
            borderSettings24.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings24.BottomBorderWidth = 0;
            borderSettings24.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings24.LeftBorderWidth = 0;
            borderSettings24.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings24.RightBorderWidth = 0;
            borderSettings24.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings24.TopBorderWidth = 0;
            this.tabCustom.NormalBorderSettings = borderSettings24;
            this.tabCustom.NormalImage = global::FastScreenRecorder.Properties.Resources.area_custom_not_hover;
            this.tabCustom.ResizableButton = false;
            this.tabCustom.RightDisabledImage = null;
            this.tabCustom.RightDownImage = null;
            this.tabCustom.RightHoverImage = null;
            this.tabCustom.RightNormalImage = null;
            this.tabCustom.Size = new System.Drawing.Size(56, 38);
            this.tabCustom.TabIndex = 69;
            this.tabCustom.TextHeight = 0F;
            this.tabCustom.TextLeft = 0F;
            this.tabCustom.TextTop = 0F;
            this.tabCustom.TextWidth = 0F;
            this.tabCustom.ThreePartImage = false;
            this.tabCustom.UseColorTransition = false;
            this.tabCustom.UseCompatibleTextRendering = true;
            this.tabCustom.UseTextHeight = false;
            this.tabCustom.UseTextLeft = false;
            this.tabCustom.UseTextTop = false;
            this.tabCustom.UseTextWidth = false;
            this.tabCustom.UseVisualStyleBackColor = true;
            this.tabCustom.WrapText = false;
            this.tabCustom.CheckedChanged += new System.EventHandler(this.tabCustom_CheckedChanged);
            // 
            // btnMicrophoneBtn
            // 
            this.btnMicrophoneBtn.ControlId = 0;
            this.btnMicrophoneBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMicrophoneBtn.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings25.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings25.BottomBorderWidth = 0;
            borderSettings25.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings25.LeftBorderWidth = 0;
            borderSettings25.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings25.RightBorderWidth = 0;
            borderSettings25.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings25.TopBorderWidth = 0;
            this.btnMicrophoneBtn.DisabledBorderSettings = borderSettings25;
            this.btnMicrophoneBtn.DisabledFont = null;
            this.btnMicrophoneBtn.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnMicrophoneBtn.DisabledImage = null;
            this.btnMicrophoneBtn.DownBackColor = System.Drawing.Color.Empty;
            borderSettings26.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings26.BottomBorderWidth = 0;
            borderSettings26.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings26.LeftBorderWidth = 0;
            borderSettings26.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings26.RightBorderWidth = 0;
            borderSettings26.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings26.TopBorderWidth = 0;
            this.btnMicrophoneBtn.DownBorderSettings = borderSettings26;
            this.btnMicrophoneBtn.DownFont = null;
            this.btnMicrophoneBtn.DownForecolor = System.Drawing.Color.Empty;
            this.btnMicrophoneBtn.DownImage = global::FastScreenRecorder.Properties.Resources.off_btn_h;
            this.btnMicrophoneBtn.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings27.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings27.BottomBorderWidth = 0;
            borderSettings27.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings27.LeftBorderWidth = 0;
            borderSettings27.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings27.RightBorderWidth = 0;
            borderSettings27.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings27.TopBorderWidth = 0;
            this.btnMicrophoneBtn.HoverBorderSettings = borderSettings27;
            this.btnMicrophoneBtn.HoverFont = null;
            this.btnMicrophoneBtn.HoverForecolor = System.Drawing.Color.Empty;
            this.btnMicrophoneBtn.HoverImage = global::FastScreenRecorder.Properties.Resources.off_btn_h;
            this.btnMicrophoneBtn.LeftDisabledImage = null;
            this.btnMicrophoneBtn.LeftDownImage = null;
            this.btnMicrophoneBtn.LeftHoverImage = null;
            this.btnMicrophoneBtn.LeftNormalImage = null;
            this.btnMicrophoneBtn.Location = new System.Drawing.Point(332, 126);
            this.btnMicrophoneBtn.Name = "btnMicrophoneBtn";
            borderSettings28.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings28.BottomBorderWidth = 0;
            borderSettings28.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings28.LeftBorderWidth = 0;
            borderSettings28.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings28.RightBorderWidth = 0;
            borderSettings28.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings28.TopBorderWidth = 0;
            this.btnMicrophoneBtn.NormalBorderSettings = borderSettings28;
            this.btnMicrophoneBtn.NormalImage = global::FastScreenRecorder.Properties.Resources.off_btn_n;
            this.btnMicrophoneBtn.ResizableButton = false;
            this.btnMicrophoneBtn.RightDisabledImage = null;
            this.btnMicrophoneBtn.RightDownImage = null;
            this.btnMicrophoneBtn.RightHoverImage = null;
            this.btnMicrophoneBtn.RightNormalImage = null;
            this.btnMicrophoneBtn.Size = new System.Drawing.Size(56, 23);
            this.btnMicrophoneBtn.TabIndex = 74;
            this.btnMicrophoneBtn.TextHeight = 0F;
            this.btnMicrophoneBtn.TextLeft = 0F;
            this.btnMicrophoneBtn.TextTop = 0F;
            this.btnMicrophoneBtn.TextWidth = 0F;
            this.btnMicrophoneBtn.ThreePartImage = false;
            this.btnMicrophoneBtn.UseColorTransition = false;
            this.btnMicrophoneBtn.UseCompatibleTextRendering = true;
            this.btnMicrophoneBtn.UseDefaultAppearance = false;
            this.btnMicrophoneBtn.UseTextHeight = false;
            this.btnMicrophoneBtn.UseTextLeft = false;
            this.btnMicrophoneBtn.UseTextTop = false;
            this.btnMicrophoneBtn.UseTextWidth = false;
            this.btnMicrophoneBtn.UseVisualStyleBackColor = true;
            this.btnMicrophoneBtn.WrapText = false;
            this.btnMicrophoneBtn.Click += new System.EventHandler(this.btnMicrophoneBtn_Click);
            // 
            // btnSpeakerBtn
            // 
            this.btnSpeakerBtn.ControlId = 0;
            this.btnSpeakerBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSpeakerBtn.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings29.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings29.BottomBorderWidth = 0;
            borderSettings29.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings29.LeftBorderWidth = 0;
            borderSettings29.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings29.RightBorderWidth = 0;
            borderSettings29.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings29.TopBorderWidth = 0;
            this.btnSpeakerBtn.DisabledBorderSettings = borderSettings29;
            this.btnSpeakerBtn.DisabledFont = null;
            this.btnSpeakerBtn.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnSpeakerBtn.DisabledImage = null;
            this.btnSpeakerBtn.DownBackColor = System.Drawing.Color.Empty;
            borderSettings30.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings30.BottomBorderWidth = 0;
            borderSettings30.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings30.LeftBorderWidth = 0;
            borderSettings30.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings30.RightBorderWidth = 0;
            borderSettings30.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings30.TopBorderWidth = 0;
            this.btnSpeakerBtn.DownBorderSettings = borderSettings30;
            this.btnSpeakerBtn.DownFont = null;
            this.btnSpeakerBtn.DownForecolor = System.Drawing.Color.Empty;
            this.btnSpeakerBtn.DownImage = global::FastScreenRecorder.Properties.Resources.on_btn_h;
            this.btnSpeakerBtn.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings31.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings31.BottomBorderWidth = 0;
            borderSettings31.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings31.LeftBorderWidth = 0;
            borderSettings31.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings31.RightBorderWidth = 0;
            borderSettings31.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings31.TopBorderWidth = 0;
            this.btnSpeakerBtn.HoverBorderSettings = borderSettings31;
            this.btnSpeakerBtn.HoverFont = null;
            this.btnSpeakerBtn.HoverForecolor = System.Drawing.Color.Empty;
            this.btnSpeakerBtn.HoverImage = global::FastScreenRecorder.Properties.Resources.on_btn_h;
            this.btnSpeakerBtn.LeftDisabledImage = null;
            this.btnSpeakerBtn.LeftDownImage = null;
            this.btnSpeakerBtn.LeftHoverImage = null;
            this.btnSpeakerBtn.LeftNormalImage = null;
            this.btnSpeakerBtn.Location = new System.Drawing.Point(242, 126);
            this.btnSpeakerBtn.Name = "btnSpeakerBtn";
            borderSettings32.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings32.BottomBorderWidth = 0;
            borderSettings32.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings32.LeftBorderWidth = 0;
            borderSettings32.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings32.RightBorderWidth = 0;
            borderSettings32.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings32.TopBorderWidth = 0;
            this.btnSpeakerBtn.NormalBorderSettings = borderSettings32;
            this.btnSpeakerBtn.NormalImage = global::FastScreenRecorder.Properties.Resources.on_btn_n;
            this.btnSpeakerBtn.ResizableButton = false;
            this.btnSpeakerBtn.RightDisabledImage = null;
            this.btnSpeakerBtn.RightDownImage = null;
            this.btnSpeakerBtn.RightHoverImage = null;
            this.btnSpeakerBtn.RightNormalImage = null;
            this.btnSpeakerBtn.Size = new System.Drawing.Size(56, 23);
            this.btnSpeakerBtn.TabIndex = 73;
            this.btnSpeakerBtn.TextHeight = 0F;
            this.btnSpeakerBtn.TextLeft = 0F;
            this.btnSpeakerBtn.TextTop = 0F;
            this.btnSpeakerBtn.TextWidth = 0F;
            this.btnSpeakerBtn.ThreePartImage = false;
            this.btnSpeakerBtn.UseColorTransition = false;
            this.btnSpeakerBtn.UseCompatibleTextRendering = true;
            this.btnSpeakerBtn.UseDefaultAppearance = false;
            this.btnSpeakerBtn.UseTextHeight = false;
            this.btnSpeakerBtn.UseTextLeft = false;
            this.btnSpeakerBtn.UseTextTop = false;
            this.btnSpeakerBtn.UseTextWidth = false;
            this.btnSpeakerBtn.UseVisualStyleBackColor = true;
            this.btnSpeakerBtn.WrapText = false;
            this.btnSpeakerBtn.Click += new System.EventHandler(this.btnSpeakerBtn_Click);
            // 
            // btnStopRecIcon
            // 
            this.btnStopRecIcon.ControlId = 0;
            this.btnStopRecIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStopRecIcon.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings33.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings33.BottomBorderWidth = 0;
            borderSettings33.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings33.LeftBorderWidth = 0;
            borderSettings33.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings33.RightBorderWidth = 0;
            borderSettings33.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings33.TopBorderWidth = 0;
            this.btnStopRecIcon.DisabledBorderSettings = borderSettings33;
            this.btnStopRecIcon.DisabledFont = null;
            this.btnStopRecIcon.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnStopRecIcon.DisabledImage = null;
            this.btnStopRecIcon.DownBackColor = System.Drawing.Color.Empty;
            borderSettings34.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings34.BottomBorderWidth = 0;
            borderSettings34.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings34.LeftBorderWidth = 0;
            borderSettings34.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings34.RightBorderWidth = 0;
            borderSettings34.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings34.TopBorderWidth = 0;
            this.btnStopRecIcon.DownBorderSettings = borderSettings34;
            this.btnStopRecIcon.DownFont = null;
            this.btnStopRecIcon.DownForecolor = System.Drawing.Color.Empty;
            this.btnStopRecIcon.DownImage = null;
            this.btnStopRecIcon.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings35.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings35.BottomBorderWidth = 0;
            borderSettings35.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings35.LeftBorderWidth = 0;
            borderSettings35.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings35.RightBorderWidth = 0;
            borderSettings35.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings35.TopBorderWidth = 0;
            this.btnStopRecIcon.HoverBorderSettings = borderSettings35;
            this.btnStopRecIcon.HoverFont = null;
            this.btnStopRecIcon.HoverForecolor = System.Drawing.Color.Empty;
            this.btnStopRecIcon.HoverImage = null;
            this.btnStopRecIcon.LeftDisabledImage = null;
            this.btnStopRecIcon.LeftDownImage = null;
            this.btnStopRecIcon.LeftHoverImage = null;
            this.btnStopRecIcon.LeftNormalImage = null;
            this.btnStopRecIcon.Location = new System.Drawing.Point(445, 72);
            this.btnStopRecIcon.Name = "btnStopRecIcon";
            borderSettings36.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings36.BottomBorderWidth = 0;
            borderSettings36.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings36.LeftBorderWidth = 0;
            borderSettings36.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings36.RightBorderWidth = 0;
            borderSettings36.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings36.TopBorderWidth = 0;
            this.btnStopRecIcon.NormalBorderSettings = borderSettings36;
            this.btnStopRecIcon.NormalImage = global::FastScreenRecorder.Properties.Resources.stop_timer_off;
            this.btnStopRecIcon.ResizableButton = false;
            this.btnStopRecIcon.RightDisabledImage = null;
            this.btnStopRecIcon.RightDownImage = null;
            this.btnStopRecIcon.RightHoverImage = null;
            this.btnStopRecIcon.RightNormalImage = null;
            this.btnStopRecIcon.Size = new System.Drawing.Size(32, 32);
            this.btnStopRecIcon.TabIndex = 72;
            this.btnStopRecIcon.TextHeight = 0F;
            this.btnStopRecIcon.TextLeft = 0F;
            this.btnStopRecIcon.TextTop = 0F;
            this.btnStopRecIcon.TextWidth = 0F;
            this.btnStopRecIcon.ThreePartImage = false;
            this.btnStopRecIcon.UseColorTransition = false;
            this.btnStopRecIcon.UseCompatibleTextRendering = true;
            this.btnStopRecIcon.UseDefaultAppearance = false;
            this.btnStopRecIcon.UseTextHeight = false;
            this.btnStopRecIcon.UseTextLeft = false;
            this.btnStopRecIcon.UseTextTop = false;
            this.btnStopRecIcon.UseTextWidth = false;
            this.btnStopRecIcon.UseVisualStyleBackColor = true;
            this.btnStopRecIcon.WrapText = false;
            this.btnStopRecIcon.Click += new System.EventHandler(this.btnStopRecIcon_Click);
            // 
            // btnMicrophoneIcon
            // 
            this.btnMicrophoneIcon.ControlId = 0;
            this.btnMicrophoneIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMicrophoneIcon.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings37.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings37.BottomBorderWidth = 0;
            borderSettings37.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings37.LeftBorderWidth = 0;
            borderSettings37.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings37.RightBorderWidth = 0;
            borderSettings37.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings37.TopBorderWidth = 0;
            this.btnMicrophoneIcon.DisabledBorderSettings = borderSettings37;
            this.btnMicrophoneIcon.DisabledFont = null;
            this.btnMicrophoneIcon.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnMicrophoneIcon.DisabledImage = null;
            this.btnMicrophoneIcon.DownBackColor = System.Drawing.Color.Empty;
            borderSettings38.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings38.BottomBorderWidth = 0;
            borderSettings38.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings38.LeftBorderWidth = 0;
            borderSettings38.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings38.RightBorderWidth = 0;
            borderSettings38.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings38.TopBorderWidth = 0;
            this.btnMicrophoneIcon.DownBorderSettings = borderSettings38;
            this.btnMicrophoneIcon.DownFont = null;
            this.btnMicrophoneIcon.DownForecolor = System.Drawing.Color.Empty;
            this.btnMicrophoneIcon.DownImage = null;
            this.btnMicrophoneIcon.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings39.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings39.BottomBorderWidth = 0;
            borderSettings39.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings39.LeftBorderWidth = 0;
            borderSettings39.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings39.RightBorderWidth = 0;
            borderSettings39.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings39.TopBorderWidth = 0;
            this.btnMicrophoneIcon.HoverBorderSettings = borderSettings39;
            this.btnMicrophoneIcon.HoverFont = null;
            this.btnMicrophoneIcon.HoverForecolor = System.Drawing.Color.Empty;
            this.btnMicrophoneIcon.HoverImage = null;
            this.btnMicrophoneIcon.LeftDisabledImage = null;
            this.btnMicrophoneIcon.LeftDownImage = null;
            this.btnMicrophoneIcon.LeftHoverImage = null;
            this.btnMicrophoneIcon.LeftNormalImage = null;
            this.btnMicrophoneIcon.Location = new System.Drawing.Point(343, 72);
            this.btnMicrophoneIcon.Name = "btnMicrophoneIcon";
            borderSettings40.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings40.BottomBorderWidth = 0;
            borderSettings40.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings40.LeftBorderWidth = 0;
            borderSettings40.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings40.RightBorderWidth = 0;
            borderSettings40.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings40.TopBorderWidth = 0;
            this.btnMicrophoneIcon.NormalBorderSettings = borderSettings40;
            this.btnMicrophoneIcon.NormalImage = global::FastScreenRecorder.Properties.Resources.mic_off;
            this.btnMicrophoneIcon.ResizableButton = false;
            this.btnMicrophoneIcon.RightDisabledImage = null;
            this.btnMicrophoneIcon.RightDownImage = null;
            this.btnMicrophoneIcon.RightHoverImage = null;
            this.btnMicrophoneIcon.RightNormalImage = null;
            this.btnMicrophoneIcon.Size = new System.Drawing.Size(32, 32);
            this.btnMicrophoneIcon.TabIndex = 71;
            this.btnMicrophoneIcon.TextHeight = 0F;
            this.btnMicrophoneIcon.TextLeft = 0F;
            this.btnMicrophoneIcon.TextTop = 0F;
            this.btnMicrophoneIcon.TextWidth = 0F;
            this.btnMicrophoneIcon.ThreePartImage = false;
            this.btnMicrophoneIcon.UseColorTransition = false;
            this.btnMicrophoneIcon.UseCompatibleTextRendering = true;
            this.btnMicrophoneIcon.UseDefaultAppearance = false;
            this.btnMicrophoneIcon.UseTextHeight = false;
            this.btnMicrophoneIcon.UseTextLeft = false;
            this.btnMicrophoneIcon.UseTextTop = false;
            this.btnMicrophoneIcon.UseTextWidth = false;
            this.btnMicrophoneIcon.UseVisualStyleBackColor = true;
            this.btnMicrophoneIcon.WrapText = false;
            this.btnMicrophoneIcon.Click += new System.EventHandler(this.btnMicrophoneIcon_Click);
            // 
            // btnSpeakerIcon
            // 
            this.btnSpeakerIcon.ControlId = 0;
            this.btnSpeakerIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSpeakerIcon.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings41.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings41.BottomBorderWidth = 0;
            borderSettings41.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings41.LeftBorderWidth = 0;
            borderSettings41.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings41.RightBorderWidth = 0;
            borderSettings41.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings41.TopBorderWidth = 0;
            this.btnSpeakerIcon.DisabledBorderSettings = borderSettings41;
            this.btnSpeakerIcon.DisabledFont = null;
            this.btnSpeakerIcon.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnSpeakerIcon.DisabledImage = null;
            this.btnSpeakerIcon.DownBackColor = System.Drawing.Color.Empty;
            borderSettings42.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings42.BottomBorderWidth = 0;
            borderSettings42.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings42.LeftBorderWidth = 0;
            borderSettings42.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings42.RightBorderWidth = 0;
            borderSettings42.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings42.TopBorderWidth = 0;
            this.btnSpeakerIcon.DownBorderSettings = borderSettings42;
            this.btnSpeakerIcon.DownFont = null;
            this.btnSpeakerIcon.DownForecolor = System.Drawing.Color.Empty;
            this.btnSpeakerIcon.DownImage = null;
            this.btnSpeakerIcon.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings43.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings43.BottomBorderWidth = 0;
            borderSettings43.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings43.LeftBorderWidth = 0;
            borderSettings43.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings43.RightBorderWidth = 0;
            borderSettings43.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings43.TopBorderWidth = 0;
            this.btnSpeakerIcon.HoverBorderSettings = borderSettings43;
            this.btnSpeakerIcon.HoverFont = null;
            this.btnSpeakerIcon.HoverForecolor = System.Drawing.Color.Empty;
            this.btnSpeakerIcon.HoverImage = null;
            this.btnSpeakerIcon.LeftDisabledImage = null;
            this.btnSpeakerIcon.LeftDownImage = null;
            this.btnSpeakerIcon.LeftHoverImage = null;
            this.btnSpeakerIcon.LeftNormalImage = null;
            this.btnSpeakerIcon.Location = new System.Drawing.Point(251, 72);
            this.btnSpeakerIcon.Name = "btnSpeakerIcon";
            borderSettings44.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings44.BottomBorderWidth = 0;
            borderSettings44.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings44.LeftBorderWidth = 0;
            borderSettings44.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings44.RightBorderWidth = 0;
            borderSettings44.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings44.TopBorderWidth = 0;
            this.btnSpeakerIcon.NormalBorderSettings = borderSettings44;
            this.btnSpeakerIcon.NormalImage = global::FastScreenRecorder.Properties.Resources.speaker_on;
            this.btnSpeakerIcon.ResizableButton = false;
            this.btnSpeakerIcon.RightDisabledImage = null;
            this.btnSpeakerIcon.RightDownImage = null;
            this.btnSpeakerIcon.RightHoverImage = null;
            this.btnSpeakerIcon.RightNormalImage = null;
            this.btnSpeakerIcon.Size = new System.Drawing.Size(32, 32);
            this.btnSpeakerIcon.TabIndex = 70;
            this.btnSpeakerIcon.TextHeight = 0F;
            this.btnSpeakerIcon.TextLeft = 0F;
            this.btnSpeakerIcon.TextTop = 0F;
            this.btnSpeakerIcon.TextWidth = 0F;
            this.btnSpeakerIcon.ThreePartImage = false;
            this.btnSpeakerIcon.UseColorTransition = false;
            this.btnSpeakerIcon.UseCompatibleTextRendering = true;
            this.btnSpeakerIcon.UseDefaultAppearance = false;
            this.btnSpeakerIcon.UseTextHeight = false;
            this.btnSpeakerIcon.UseTextLeft = false;
            this.btnSpeakerIcon.UseTextTop = false;
            this.btnSpeakerIcon.UseTextWidth = false;
            this.btnSpeakerIcon.UseVisualStyleBackColor = true;
            this.btnSpeakerIcon.WrapText = false;
            this.btnSpeakerIcon.Click += new System.EventHandler(this.btnSpeakerIcon_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.BackColor = System.Drawing.Color.White;
            this.btnSettings.ControlId = 0;
            this.btnSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSettings.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings45.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings45.BottomBorderWidth = 0;
            borderSettings45.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings45.LeftBorderWidth = 0;
            borderSettings45.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings45.RightBorderWidth = 0;
            borderSettings45.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings45.TopBorderWidth = 0;
            this.btnSettings.DisabledBorderSettings = borderSettings45;
            this.btnSettings.DisabledFont = null;
            this.btnSettings.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnSettings.DisabledImage = null;
            this.btnSettings.DownBackColor = System.Drawing.Color.Empty;
            borderSettings46.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings46.BottomBorderWidth = 0;
            borderSettings46.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings46.LeftBorderWidth = 0;
            borderSettings46.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings46.RightBorderWidth = 0;
            borderSettings46.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings46.TopBorderWidth = 0;
            this.btnSettings.DownBorderSettings = borderSettings46;
            this.btnSettings.DownFont = null;
            this.btnSettings.DownForecolor = System.Drawing.Color.Empty;
            this.btnSettings.DownImage = null;
            this.btnSettings.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnSettings.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings47.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings47.BottomBorderWidth = 0;
            borderSettings47.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings47.LeftBorderWidth = 0;
            borderSettings47.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings47.RightBorderWidth = 0;
            borderSettings47.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings47.TopBorderWidth = 0;
            this.btnSettings.HoverBorderSettings = borderSettings47;
            this.btnSettings.HoverFont = null;
            this.btnSettings.HoverForecolor = System.Drawing.Color.Empty;
            this.btnSettings.HoverImage = null;
            this.btnSettings.LeftDisabledImage = null;
            this.btnSettings.LeftDownImage = null;
            this.btnSettings.LeftHoverImage = null;
            this.btnSettings.LeftNormalImage = null;
            this.btnSettings.Location = new System.Drawing.Point(29, 105);
            this.btnSettings.Name = "btnSettings";
            borderSettings48.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings48.BottomBorderWidth = 0;
            borderSettings48.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings48.LeftBorderWidth = 0;
            borderSettings48.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings48.RightBorderWidth = 0;
            borderSettings48.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings48.TopBorderWidth = 0;
            this.btnSettings.NormalBorderSettings = borderSettings48;
            this.btnSettings.NormalImage = null;
            this.btnSettings.ResizableButton = false;
            this.btnSettings.RightDisabledImage = null;
            this.btnSettings.RightDownImage = null;
            this.btnSettings.RightHoverImage = null;
            this.btnSettings.RightNormalImage = null;
            this.btnSettings.Size = new System.Drawing.Size(84, 20);
            this.btnSettings.TabIndex = 76;
            this.btnSettings.Text = "Settings";
            this.btnSettings.TextHeight = 0F;
            this.btnSettings.TextLeft = 10F;
            this.btnSettings.TextTop = 0F;
            this.btnSettings.TextWidth = 0F;
            this.btnSettings.ThreePartImage = false;
            this.btnSettings.UseColorTransition = false;
            this.btnSettings.UseCompatibleTextRendering = true;
            this.btnSettings.UseDefaultAppearance = false;
            this.btnSettings.UseTextHeight = false;
            this.btnSettings.UseTextLeft = true;
            this.btnSettings.UseTextTop = false;
            this.btnSettings.UseTextWidth = false;
            this.btnSettings.UseVisualStyleBackColor = false;
            this.btnSettings.WrapText = false;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // btnRecordBtn
            // 
            this.btnRecordBtn.ControlId = 0;
            this.btnRecordBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRecordBtn.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings49.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings49.BottomBorderWidth = 0;
            borderSettings49.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings49.LeftBorderWidth = 0;
            borderSettings49.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings49.RightBorderWidth = 0;
            borderSettings49.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings49.TopBorderWidth = 0;
            this.btnRecordBtn.DisabledBorderSettings = borderSettings49;
            this.btnRecordBtn.DisabledFont = null;
            this.btnRecordBtn.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnRecordBtn.DisabledImage = null;
            this.btnRecordBtn.DownBackColor = System.Drawing.Color.Empty;
            borderSettings50.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings50.BottomBorderWidth = 0;
            borderSettings50.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings50.LeftBorderWidth = 0;
            borderSettings50.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings50.RightBorderWidth = 0;
            borderSettings50.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings50.TopBorderWidth = 0;
            this.btnRecordBtn.DownBorderSettings = borderSettings50;
            this.btnRecordBtn.DownFont = null;
            this.btnRecordBtn.DownForecolor = System.Drawing.Color.Empty;
            this.btnRecordBtn.DownImage = global::FastScreenRecorder.Properties.Resources.start_btn_h;
            this.btnRecordBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnRecordBtn.ForeColor = System.Drawing.Color.White;
            this.btnRecordBtn.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings51.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings51.BottomBorderWidth = 0;
            borderSettings51.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings51.LeftBorderWidth = 0;
            borderSettings51.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings51.RightBorderWidth = 0;
            borderSettings51.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings51.TopBorderWidth = 0;
            this.btnRecordBtn.HoverBorderSettings = borderSettings51;
            this.btnRecordBtn.HoverFont = null;
            this.btnRecordBtn.HoverForecolor = System.Drawing.Color.Empty;
            this.btnRecordBtn.HoverImage = global::FastScreenRecorder.Properties.Resources.start_btn_h;
            this.btnRecordBtn.LeftDisabledImage = null;
            this.btnRecordBtn.LeftDownImage = null;
            this.btnRecordBtn.LeftHoverImage = null;
            this.btnRecordBtn.LeftNormalImage = null;
            this.btnRecordBtn.Location = new System.Drawing.Point(11, 184);
            this.btnRecordBtn.Name = "btnRecordBtn";
            borderSettings52.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings52.BottomBorderWidth = 0;
            borderSettings52.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings52.LeftBorderWidth = 0;
            borderSettings52.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings52.RightBorderWidth = 0;
            borderSettings52.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings52.TopBorderWidth = 0;
            this.btnRecordBtn.NormalBorderSettings = borderSettings52;
            this.btnRecordBtn.NormalImage = global::FastScreenRecorder.Properties.Resources.start_btn_n;
            this.btnRecordBtn.ResizableButton = false;
            this.btnRecordBtn.RightDisabledImage = null;
            this.btnRecordBtn.RightDownImage = null;
            this.btnRecordBtn.RightHoverImage = null;
            this.btnRecordBtn.RightNormalImage = null;
            this.btnRecordBtn.Size = new System.Drawing.Size(110, 23);
            this.btnRecordBtn.TabIndex = 75;
            this.btnRecordBtn.Text = "START NOW";
            this.btnRecordBtn.TextHeight = 0F;
            this.btnRecordBtn.TextLeft = 0F;
            this.btnRecordBtn.TextTop = 0F;
            this.btnRecordBtn.TextWidth = 0F;
            this.btnRecordBtn.ThreePartImage = false;
            this.btnRecordBtn.UseColorTransition = false;
            this.btnRecordBtn.UseCompatibleTextRendering = true;
            this.btnRecordBtn.UseDefaultAppearance = false;
            this.btnRecordBtn.UseTextHeight = false;
            this.btnRecordBtn.UseTextLeft = false;
            this.btnRecordBtn.UseTextTop = false;
            this.btnRecordBtn.UseTextWidth = false;
            this.btnRecordBtn.UseVisualStyleBackColor = true;
            this.btnRecordBtn.Visible = false;
            this.btnRecordBtn.WrapText = false;
            this.btnRecordBtn.Click += new System.EventHandler(this.btnRecordBtn_Click);
            // 
            // btnRecordIcon
            // 
            this.btnRecordIcon.ControlId = 0;
            this.btnRecordIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRecordIcon.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings53.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings53.BottomBorderWidth = 0;
            borderSettings53.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings53.LeftBorderWidth = 0;
            borderSettings53.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings53.RightBorderWidth = 0;
            borderSettings53.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings53.TopBorderWidth = 0;
            this.btnRecordIcon.DisabledBorderSettings = borderSettings53;
            this.btnRecordIcon.DisabledFont = null;
            this.btnRecordIcon.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnRecordIcon.DisabledImage = null;
            this.btnRecordIcon.DownBackColor = System.Drawing.Color.Empty;
            borderSettings54.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings54.BottomBorderWidth = 0;
            borderSettings54.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings54.LeftBorderWidth = 0;
            borderSettings54.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings54.RightBorderWidth = 0;
            borderSettings54.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings54.TopBorderWidth = 0;
            this.btnRecordIcon.DownBorderSettings = borderSettings54;
            this.btnRecordIcon.DownFont = null;
            this.btnRecordIcon.DownForecolor = System.Drawing.Color.Empty;
            this.btnRecordIcon.DownImage = global::FastScreenRecorder.Properties.Resources.rec_btn_hover;
            this.btnRecordIcon.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings55.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings55.BottomBorderWidth = 0;
            borderSettings55.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings55.LeftBorderWidth = 0;
            borderSettings55.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings55.RightBorderWidth = 0;
            borderSettings55.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings55.TopBorderWidth = 0;
            this.btnRecordIcon.HoverBorderSettings = borderSettings55;
            this.btnRecordIcon.HoverFont = null;
            this.btnRecordIcon.HoverForecolor = System.Drawing.Color.Empty;
            this.btnRecordIcon.HoverImage = global::FastScreenRecorder.Properties.Resources.rec_btn_hover;
            this.btnRecordIcon.LeftDisabledImage = null;
            this.btnRecordIcon.LeftDownImage = null;
            this.btnRecordIcon.LeftHoverImage = null;
            this.btnRecordIcon.LeftNormalImage = null;
            this.btnRecordIcon.Location = new System.Drawing.Point(26, 13);
            this.btnRecordIcon.Name = "btnRecordIcon";
            borderSettings56.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings56.BottomBorderWidth = 0;
            borderSettings56.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings56.LeftBorderWidth = 0;
            borderSettings56.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings56.RightBorderWidth = 0;
            borderSettings56.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings56.TopBorderWidth = 0;
            this.btnRecordIcon.NormalBorderSettings = borderSettings56;
            this.btnRecordIcon.NormalImage = global::FastScreenRecorder.Properties.Resources.rec_btn_normal;
            this.btnRecordIcon.ResizableButton = false;
            this.btnRecordIcon.RightDisabledImage = null;
            this.btnRecordIcon.RightDownImage = null;
            this.btnRecordIcon.RightHoverImage = null;
            this.btnRecordIcon.RightNormalImage = null;
            this.btnRecordIcon.Size = new System.Drawing.Size(84, 84);
            this.btnRecordIcon.TabIndex = 71;
            this.btnRecordIcon.TextHeight = 0F;
            this.btnRecordIcon.TextLeft = 0F;
            this.btnRecordIcon.TextTop = 0F;
            this.btnRecordIcon.TextWidth = 0F;
            this.btnRecordIcon.ThreePartImage = false;
            this.btnRecordIcon.UseColorTransition = false;
            this.btnRecordIcon.UseCompatibleTextRendering = true;
            this.btnRecordIcon.UseDefaultAppearance = false;
            this.btnRecordIcon.UseTextHeight = false;
            this.btnRecordIcon.UseTextLeft = false;
            this.btnRecordIcon.UseTextTop = false;
            this.btnRecordIcon.UseTextWidth = false;
            this.btnRecordIcon.UseVisualStyleBackColor = true;
            this.btnRecordIcon.WrapText = false;
            this.btnRecordIcon.Click += new System.EventHandler(this.btnRecordIcon_Click);
            // 
            // btnClose
            // 
            this.btnClose.ControlId = 0;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings57.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings57.BottomBorderWidth = 0;
            borderSettings57.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings57.LeftBorderWidth = 0;
            borderSettings57.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings57.RightBorderWidth = 0;
            borderSettings57.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings57.TopBorderWidth = 0;
            this.btnClose.DisabledBorderSettings = borderSettings57;
            this.btnClose.DisabledFont = null;
            this.btnClose.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnClose.DisabledImage = null;
            this.btnClose.DownBackColor = System.Drawing.Color.Empty;
            borderSettings58.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings58.BottomBorderWidth = 0;
            borderSettings58.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings58.LeftBorderWidth = 0;
            borderSettings58.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings58.RightBorderWidth = 0;
            borderSettings58.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings58.TopBorderWidth = 0;
            this.btnClose.DownBorderSettings = borderSettings58;
            this.btnClose.DownFont = null;
            this.btnClose.DownForecolor = System.Drawing.Color.Empty;
            this.btnClose.DownImage = global::FastScreenRecorder.Properties.Resources.close_d;
            this.btnClose.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings59.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings59.BottomBorderWidth = 0;
            borderSettings59.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings59.LeftBorderWidth = 0;
            borderSettings59.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings59.RightBorderWidth = 0;
            borderSettings59.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings59.TopBorderWidth = 0;
            this.btnClose.HoverBorderSettings = borderSettings59;
            this.btnClose.HoverFont = null;
            this.btnClose.HoverForecolor = System.Drawing.Color.Empty;
            this.btnClose.HoverImage = global::FastScreenRecorder.Properties.Resources.close_h;
            this.btnClose.LeftDisabledImage = null;
            this.btnClose.LeftDownImage = null;
            this.btnClose.LeftHoverImage = null;
            this.btnClose.LeftNormalImage = null;
            this.btnClose.Location = new System.Drawing.Point(23, 0);
            this.btnClose.Name = "btnClose";
            borderSettings60.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings60.BottomBorderWidth = 0;
            borderSettings60.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings60.LeftBorderWidth = 0;
            borderSettings60.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings60.RightBorderWidth = 0;
            borderSettings60.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings60.TopBorderWidth = 0;
            this.btnClose.NormalBorderSettings = borderSettings60;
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
            borderSettings61.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings61.BottomBorderWidth = 0;
            borderSettings61.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings61.LeftBorderWidth = 0;
            borderSettings61.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings61.RightBorderWidth = 0;
            borderSettings61.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings61.TopBorderWidth = 0;
            this.btnMinimize.DisabledBorderSettings = borderSettings61;
            this.btnMinimize.DisabledFont = null;
            this.btnMinimize.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnMinimize.DisabledImage = null;
            this.btnMinimize.DownBackColor = System.Drawing.Color.Empty;
            borderSettings62.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings62.BottomBorderWidth = 0;
            borderSettings62.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings62.LeftBorderWidth = 0;
            borderSettings62.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings62.RightBorderWidth = 0;
            borderSettings62.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings62.TopBorderWidth = 0;
            this.btnMinimize.DownBorderSettings = borderSettings62;
            this.btnMinimize.DownFont = null;
            this.btnMinimize.DownForecolor = System.Drawing.Color.Empty;
            this.btnMinimize.DownImage = global::FastScreenRecorder.Properties.Resources.minimize_d;
            this.btnMinimize.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings63.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings63.BottomBorderWidth = 0;
            borderSettings63.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings63.LeftBorderWidth = 0;
            borderSettings63.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings63.RightBorderWidth = 0;
            borderSettings63.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings63.TopBorderWidth = 0;
            this.btnMinimize.HoverBorderSettings = borderSettings63;
            this.btnMinimize.HoverFont = null;
            this.btnMinimize.HoverForecolor = System.Drawing.Color.Empty;
            this.btnMinimize.HoverImage = global::FastScreenRecorder.Properties.Resources.minimize_h;
            this.btnMinimize.LeftDisabledImage = null;
            this.btnMinimize.LeftDownImage = null;
            this.btnMinimize.LeftHoverImage = null;
            this.btnMinimize.LeftNormalImage = null;
            this.btnMinimize.Location = new System.Drawing.Point(0, 0);
            this.btnMinimize.Name = "btnMinimize";
            borderSettings64.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings64.BottomBorderWidth = 0;
            borderSettings64.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings64.LeftBorderWidth = 0;
            borderSettings64.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings64.RightBorderWidth = 0;
            borderSettings64.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings64.TopBorderWidth = 0;
            this.btnMinimize.NormalBorderSettings = borderSettings64;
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
            this.btnMinimize.Visible = false;
            this.btnMinimize.WrapText = false;
            this.btnMinimize.Click += new System.EventHandler(this.btnMinimize_Click);
            // 
            // frmMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(655, 322);
            this.Controls.Add(this.btnFullScrOption);
            this.Controls.Add(this.lnkReset);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.pnlOtherSettings);
            this.Controls.Add(this.btnPresetResolution);
            this.Controls.Add(this.btnMicOptions);
            this.Controls.Add(this.btnSpeakerOptions);
            this.Controls.Add(this.lblSec);
            this.Controls.Add(this.lblMin);
            this.Controls.Add(this.lblHr);
            this.Controls.Add(this.pnlTime);
            this.Controls.Add(this.pnlRes);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.chkStop);
            this.Controls.Add(this.btnMicrophoneBtn);
            this.Controls.Add(this.btnSpeakerBtn);
            this.Controls.Add(this.btnStopRecIcon);
            this.Controls.Add(this.btnMicrophoneIcon);
            this.Controls.Add(this.btnSpeakerIcon);
            this.Controls.Add(this.lblMicrophone);
            this.Controls.Add(this.lblSpeakers);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rdCustom);
            this.Controls.Add(this.rdFullScreen);
            this.Controls.Add(this.lblSelectArea);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.lblBottom);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblLeft);
            this.Controls.Add(this.lblRight);
            this.Controls.Add(this.comboBoxChannels);
            this.Controls.Add(this.comboBoxSampleRate);
            this.Controls.Add(this.groupBoxRecordingApi);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Fast Screen Recorder";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.groupBoxRecordingApi.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.pnlRes.ResumeLayout(false);
            this.pnlRes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nTxtHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nTxtWidth)).EndInit();
            this.pnlTime.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nTxtMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nTxtSec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nTxtHr)).EndInit();
            this.pnlOtherSettings.ResumeLayout(false);
            this.pnlOtherSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picShortcut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMouse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSave)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
