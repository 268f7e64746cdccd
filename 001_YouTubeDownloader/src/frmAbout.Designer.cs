namespace YouTubeDownloader
{
    partial class frmAbout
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAbout));
            BorderSettings borderSettings1 = new BorderSettings();
            BorderSettings borderSettings2 = new BorderSettings();
            BorderSettings borderSettings3 = new BorderSettings();
            BorderSettings borderSettings4 = new BorderSettings();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lblMainHeading = new System.Windows.Forms.Label();
            this.pMainHeaderBg = new System.Windows.Forms.PictureBox();
            this.lblSubHeading = new System.Windows.Forms.Label();
            this.lblMessage2 = new System.Windows.Forms.Label();
            this.lblVersionLabel = new System.Windows.Forms.Label();
            this.lnkTou = new System.Windows.Forms.LinkLabel();
            this.lnkEula = new System.Windows.Forms.LinkLabel();
            this.lnkPrivacyPolicy = new System.Windows.Forms.LinkLabel();
            this.lnkUninstall = new System.Windows.Forms.LinkLabel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblDeveloped = new System.Windows.Forms.Label();
            this.lblWebsite = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblContact = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.lblsep1 = new System.Windows.Forms.Label();
            this.lblsep2 = new System.Windows.Forms.Label();
            this.lblsep3 = new System.Windows.Forms.Label();
            this.lblsep4 = new System.Windows.Forms.Label();
            this.btnClose = new Button3State();
            ((System.ComponentModel.ISupportInitialize)(this.pMainHeaderBg)).BeginInit();
            this.pMainHeaderBg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Black;
            this.label6.Location = new System.Drawing.Point(428, -44);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(3, 333);
            this.label6.TabIndex = 36;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(0, -46);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(3, 333);
            this.label7.TabIndex = 35;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Black;
            this.label9.Location = new System.Drawing.Point(2, 258);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(526, 3);
            this.label9.TabIndex = 34;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(0, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(525, 3);
            this.label10.TabIndex = 33;
            // 
            // lblMainHeading
            // 
            this.lblMainHeading.BackColor = System.Drawing.Color.Transparent;
            this.lblMainHeading.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblMainHeading.Location = new System.Drawing.Point(14, 4);
            this.lblMainHeading.Name = "lblMainHeading";
            this.lblMainHeading.Size = new System.Drawing.Size(363, 46);
            this.lblMainHeading.TabIndex = 13;
            this.lblMainHeading.Text = "Fast Video Downloader";
            this.lblMainHeading.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pMainHeaderBg
            // 
            this.pMainHeaderBg.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pMainHeaderBg.BackgroundImage")));
            this.pMainHeaderBg.Controls.Add(this.lblMainHeading);
            this.pMainHeaderBg.Controls.Add(this.lblSubHeading);
            this.pMainHeaderBg.Controls.Add(this.lblMessage2);
            this.pMainHeaderBg.Location = new System.Drawing.Point(2, 3);
            this.pMainHeaderBg.Name = "pMainHeaderBg";
            this.pMainHeaderBg.Size = new System.Drawing.Size(433, 62);
            this.pMainHeaderBg.TabIndex = 38;
            this.pMainHeaderBg.TabStop = false;
            // 
            // lblSubHeading
            // 
            this.lblSubHeading.AutoSize = true;
            this.lblSubHeading.BackColor = System.Drawing.Color.Transparent;
            this.lblSubHeading.Location = new System.Drawing.Point(240, 89);
            this.lblSubHeading.Name = "lblSubHeading";
            this.lblSubHeading.Size = new System.Drawing.Size(163, 15);
            this.lblSubHeading.TabIndex = 9;
            this.lblSubHeading.Text = "Thank you for registering {0}!";
            this.lblSubHeading.Visible = false;
            // 
            // lblMessage2
            // 
            this.lblMessage2.AutoSize = true;
            this.lblMessage2.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblMessage2.ForeColor = System.Drawing.Color.FromArgb(152, 2, 2);
            this.lblMessage2.Location = new System.Drawing.Point(165, 33);
            this.lblMessage2.Name = "lblMessage2";
            this.lblMessage2.Size = new System.Drawing.Size(0, 15);
            this.lblMessage2.TabIndex = 25;
            this.lblMessage2.Visible = false;
            // 
            // lblVersionLabel
            // 
            this.lblVersionLabel.AutoSize = true;
            this.lblVersionLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblVersionLabel.ForeColor = System.Drawing.Color.FromArgb(99, 99, 99);
            this.lblVersionLabel.Location = new System.Drawing.Point(102, 101);
            this.lblVersionLabel.Margin = new System.Windows.Forms.Padding(0);
            this.lblVersionLabel.Name = "lblVersionLabel";
            this.lblVersionLabel.Size = new System.Drawing.Size(115, 16);
            this.lblVersionLabel.TabIndex = 41;
            this.lblVersionLabel.Text = "Version number: ";
            // 
            // lnkTou
            // 
            this.lnkTou.AutoSize = true;
            this.lnkTou.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lnkTou.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkTou.LinkColor = System.Drawing.Color.FromArgb(0, 65, 115);
            this.lnkTou.Location = new System.Drawing.Point(88, 232);
            this.lnkTou.Margin = new System.Windows.Forms.Padding(0);
            this.lnkTou.Name = "lnkTou";
            this.lnkTou.Size = new System.Drawing.Size(81, 15);
            this.lnkTou.TabIndex = 50;
            this.lnkTou.TabStop = true;
            this.lnkTou.Text = "Terms of Use";
            this.lnkTou.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkTou_LinkClicked);
            // 
            // lnkEula
            // 
            this.lnkEula.AutoSize = true;
            this.lnkEula.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lnkEula.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkEula.LinkColor = System.Drawing.Color.FromArgb(0, 65, 115);
            this.lnkEula.Location = new System.Drawing.Point(22, 232);
            this.lnkEula.Margin = new System.Windows.Forms.Padding(0);
            this.lnkEula.Name = "lnkEula";
            this.lnkEula.Size = new System.Drawing.Size(38, 15);
            this.lnkEula.TabIndex = 51;
            this.lnkEula.TabStop = true;
            this.lnkEula.Text = "EULA";
            this.lnkEula.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkEula_LinkClicked);
            // 
            // lnkPrivacyPolicy
            // 
            this.lnkPrivacyPolicy.AutoSize = true;
            this.lnkPrivacyPolicy.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lnkPrivacyPolicy.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkPrivacyPolicy.LinkColor = System.Drawing.Color.FromArgb(0, 65, 115);
            this.lnkPrivacyPolicy.Location = new System.Drawing.Point(184, 232);
            this.lnkPrivacyPolicy.Margin = new System.Windows.Forms.Padding(0);
            this.lnkPrivacyPolicy.Name = "lnkPrivacyPolicy";
            this.lnkPrivacyPolicy.Size = new System.Drawing.Size(80, 15);
            this.lnkPrivacyPolicy.TabIndex = 52;
            this.lnkPrivacyPolicy.TabStop = true;
            this.lnkPrivacyPolicy.Text = "Privacy Policy";
            this.lnkPrivacyPolicy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPrivacyPolicy_LinkClicked);
            // 
            // lnkUninstall
            // 
            this.lnkUninstall.AutoSize = true;
            this.lnkUninstall.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lnkUninstall.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkUninstall.LinkColor = System.Drawing.Color.FromArgb(0, 65, 115);
            this.lnkUninstall.Location = new System.Drawing.Point(285, 232);
            this.lnkUninstall.Margin = new System.Windows.Forms.Padding(0);
            this.lnkUninstall.Name = "lnkUninstall";
            this.lnkUninstall.Size = new System.Drawing.Size(123, 15);
            this.lnkUninstall.TabIndex = 53;
            this.lnkUninstall.TabStop = true;
            this.lnkUninstall.Text = "Uninstall Instructions";
            this.lnkUninstall.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkUninstall_LinkClicked);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitle.Location = new System.Drawing.Point(99, 74);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(238, 25);
            this.lblTitle.TabIndex = 55;
            this.lblTitle.Text = "Fast Video Downloader";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = YouTubeDownloader.Properties.Resources.fvd_about_icon;
            this.pictureBox1.Location = new System.Drawing.Point(24, 76);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(51, 50);
            this.pictureBox1.TabIndex = 56;
            this.pictureBox1.TabStop = false;
            // 
            // lblDeveloped
            // 
            this.lblDeveloped.AutoSize = true;
            this.lblDeveloped.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDeveloped.ForeColor = System.Drawing.Color.FromArgb(99, 99, 99);
            this.lblDeveloped.Location = new System.Drawing.Point(102, 122);
            this.lblDeveloped.Margin = new System.Windows.Forms.Padding(0);
            this.lblDeveloped.Name = "lblDeveloped";
            this.lblDeveloped.Size = new System.Drawing.Size(179, 16);
            this.lblDeveloped.TabIndex = 57;
            this.lblDeveloped.Text = "Developed by GardaTec";
            // 
            // lblWebsite
            // 
            this.lblWebsite.AutoSize = true;
            this.lblWebsite.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblWebsite.ForeColor = System.Drawing.Color.FromArgb(99, 99, 99);
            this.lblWebsite.Location = new System.Drawing.Point(0, 0);
            this.lblWebsite.Margin = new System.Windows.Forms.Padding(0);
            this.lblWebsite.Name = "lblWebsite";
            this.lblWebsite.Size = new System.Drawing.Size(63, 16);
            this.lblWebsite.TabIndex = 58;
            this.lblWebsite.Text = "Website:";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.lblWebsite);
            this.flowLayoutPanel1.Controls.Add(this.label4);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(102, 142);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(322, 20);
            this.flowLayoutPanel1.TabIndex = 60;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label4.ForeColor = System.Drawing.Color.FromArgb(0, 65, 115);
            this.label4.Location = new System.Drawing.Point(63, 0);
            this.label4.Margin = new System.Windows.Forms.Padding(0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(171, 16);
            this.label4.TabIndex = 59;
            this.label4.Text = "https://vendor.example";
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.lblContact);
            this.flowLayoutPanel2.Controls.Add(this.label5);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(102, 162);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(323, 20);
            this.flowLayoutPanel2.TabIndex = 61;
            // 
            // lblContact
            // 
            this.lblContact.AutoSize = true;
            this.lblContact.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblContact.ForeColor = System.Drawing.Color.FromArgb(99, 99, 99);
            this.lblContact.Location = new System.Drawing.Point(0, 0);
            this.lblContact.Margin = new System.Windows.Forms.Padding(0);
            this.lblContact.Name = "lblContact";
            this.lblContact.Size = new System.Drawing.Size(61, 16);
            this.lblContact.TabIndex = 58;
            this.lblContact.Text = "Contact:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label5.ForeColor = System.Drawing.Color.FromArgb(0, 65, 115);
            this.label5.Location = new System.Drawing.Point(61, 0);
            this.label5.Margin = new System.Windows.Forms.Padding(0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(156, 16);
            this.label5.TabIndex = 59;
            this.label5.Text = "support@vendor.example";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.label2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label2.Location = new System.Drawing.Point(5, 205);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(422, 2);
            this.label2.TabIndex = 62;
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCopyright
            // 
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.ForeColor = System.Drawing.Color.FromArgb(99, 99, 99);
            this.lblCopyright.Location = new System.Drawing.Point(21, 215);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(282, 15);
            this.lblCopyright.TabIndex = 63;
            this.lblCopyright.Text = "Copyright © 2019 GardaTec. All rights reserved.";
            // 
            // lblsep1
            // 
            this.lblsep1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblsep1.ForeColor = System.Drawing.Color.FromArgb(99, 99, 99);
            this.lblsep1.Location = new System.Drawing.Point(79, 232);
            this.lblsep1.Margin = new System.Windows.Forms.Padding(0);
            this.lblsep1.Name = "lblsep1";
            this.lblsep1.Size = new System.Drawing.Size(8, 15);
            this.lblsep1.TabIndex = 65;
            this.lblsep1.Text = "|";
            // 
            // lblsep2
            // 
            this.lblsep2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblsep2.ForeColor = System.Drawing.Color.FromArgb(99, 99, 99);
            this.lblsep2.Location = new System.Drawing.Point(170, 232);
            this.lblsep2.Margin = new System.Windows.Forms.Padding(0);
            this.lblsep2.Name = "lblsep2";
            this.lblsep2.Size = new System.Drawing.Size(8, 15);
            this.lblsep2.TabIndex = 66;
            this.lblsep2.Text = "|";
            // 
            // lblsep3
            // 
            this.lblsep3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblsep3.ForeColor = System.Drawing.Color.FromArgb(99, 99, 99);
            this.lblsep3.Location = new System.Drawing.Point(265, 232);
            this.lblsep3.Margin = new System.Windows.Forms.Padding(0);
            this.lblsep3.Name = "lblsep3";
            this.lblsep3.Size = new System.Drawing.Size(8, 15);
            this.lblsep3.TabIndex = 67;
            this.lblsep3.Text = "|";
            // 
            // lblsep4
            // 
            this.lblsep4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblsep4.ForeColor = System.Drawing.Color.FromArgb(99, 99, 99);
            this.lblsep4.Location = new System.Drawing.Point(409, 232);
            this.lblsep4.Margin = new System.Windows.Forms.Padding(0);
            this.lblsep4.Name = "lblsep4";
            this.lblsep4.Size = new System.Drawing.Size(8, 15);
            this.lblsep4.TabIndex = 67;
            this.lblsep4.Visible = false;
            // 
            // btnClose
            // 
            this.btnClose.ControlId = 0;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderWidth = 0;
            borderSettings1.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings1.LeftBorderWidth = 0;
            borderSettings1.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings1.RightBorderWidth = 0;
            borderSettings1.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings1.TopBorderWidth = 0;
            this.btnClose.DisabledBorderSettings = borderSettings1;
            this.btnClose.DisabledFont = null;
            this.btnClose.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnClose.DisabledImage = null;
            this.btnClose.DownBackColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderWidth = 0;
            borderSettings2.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings2.LeftBorderWidth = 0;
            borderSettings2.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings2.RightBorderWidth = 0;
            borderSettings2.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings2.TopBorderWidth = 0;
            this.btnClose.DownBorderSettings = borderSettings2;
            this.btnClose.DownFont = null;
            this.btnClose.DownForecolor = System.Drawing.Color.Empty;
            this.btnClose.DownImage = YouTubeDownloader.Properties.Resources.close_btn_h;
            this.btnClose.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderWidth = 0;
            borderSettings3.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings3.LeftBorderWidth = 0;
            borderSettings3.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings3.RightBorderWidth = 0;
            borderSettings3.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings3.TopBorderWidth = 0;
            this.btnClose.HoverBorderSettings = borderSettings3;
            this.btnClose.HoverFont = null;
            this.btnClose.HoverForecolor = System.Drawing.Color.Empty;
            this.btnClose.HoverImage = YouTubeDownloader.Properties.Resources.close_btn_h;
            this.btnClose.LeftDisabledImage = null;
            this.btnClose.LeftDownImage = null;
            this.btnClose.LeftHoverImage = null;
            this.btnClose.LeftNormalImage = null;
            this.btnClose.Location = new System.Drawing.Point(401, 9);
            this.btnClose.Name = "btnClose";
            borderSettings4.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings4.BottomBorderWidth = 0;
            borderSettings4.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings4.LeftBorderWidth = 0;
            borderSettings4.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings4.RightBorderWidth = 0;
            borderSettings4.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings4.TopBorderWidth = 0;
            this.btnClose.NormalBorderSettings = borderSettings4;
            this.btnClose.NormalImage = YouTubeDownloader.Properties.Resources.close_btn_n;
            this.btnClose.ResizableButton = false;
            this.btnClose.RightDisabledImage = null;
            this.btnClose.RightDownImage = null;
            this.btnClose.RightHoverImage = null;
            this.btnClose.RightNormalImage = null;
            this.btnClose.Size = new System.Drawing.Size(21, 13);
            this.btnClose.TabIndex = 54;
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
            // frmAbout
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(431, 261);
            this.Controls.Add(this.lblsep4);
            this.Controls.Add(this.lnkUninstall);
            this.Controls.Add(this.lblsep3);
            this.Controls.Add(this.lnkPrivacyPolicy);
            this.Controls.Add(this.lblsep2);
            this.Controls.Add(this.lnkTou);
            this.Controls.Add(this.lblsep1);
            this.Controls.Add(this.lnkEula);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.lblDeveloped);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lblVersionLabel);
            this.Controls.Add(this.pMainHeaderBg);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label10);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.Load += new System.EventHandler(this.frmAbout_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pMainHeaderBg)).EndInit();
            this.pMainHeaderBg.ResumeLayout(false);
            this.pMainHeaderBg.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblMainHeading;
        private System.Windows.Forms.PictureBox pMainHeaderBg;
        private System.Windows.Forms.Label lblSubHeading;
        private System.Windows.Forms.Label lblMessage2;
        private System.Windows.Forms.Label lblVersionLabel;
        private System.Windows.Forms.LinkLabel lnkTou;
        private System.Windows.Forms.LinkLabel lnkEula;
        private System.Windows.Forms.LinkLabel lnkPrivacyPolicy;
        private System.Windows.Forms.LinkLabel lnkUninstall;
        private Button3State btnClose;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblDeveloped;
        private System.Windows.Forms.Label lblWebsite;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Label lblContact;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblCopyright;
        private System.Windows.Forms.Label lblsep1;
        private System.Windows.Forms.Label lblsep2;
        private System.Windows.Forms.Label lblsep3;
        private System.Windows.Forms.Label lblsep4;
    }
}
