/*
 * Shows a borderless dialog telling the user they run the giveaway edition and offering a purchase
 * link. The constructor builds the controls, fills the heading and offer lines from the product
 * name and resources, and writes a flag to the current user's registry marking the offer as shown.
 * The purchase button opens a tracking-tagged URL, and the close button closes the form. Errors in
 * either handler go to the program's error log instead of propagating.
 */
namespace YouTubeDownloader
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    public class frmGiveawayPurchase : Form
    {
        private System.ComponentModel.IContainer components;
        private Label label6;
        private Label lblMainHeading;
        private Label label7;
        private Label label9;
        private Label label10;
        private PictureBox pMainHeaderBg;
        private Label lblSubHeading;
        private Label lblMessage2;
        private Label lblUpdateText;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label lblUpdateText2;
        private Button3State btnClose;
        private cCustomColorButton btnPurchaseNow;

        public frmGiveawayPurchase()
        {
            this.InitializeComponent();
            // Overwrites the designer text, so it must follow InitializeComponent, which creates
            // the labels.
            this.lblMainHeading.Text = Program.sProductFullName;
            this.lblUpdateText.Text = string.Format(Properties.Resources.GPOffer_FirstLine, Program.sProductFullName);
            this.lblUpdateText2.Text = Properties.Resources.GPOffer_SecondLine;
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);
            Microsoft.Win32.RegistryKey key2 = null;
            // CreateSubKey opens the key if it exists or creates it, so the flag is written every
            // time the form is built.
            key2 = key.CreateSubKey(Program.sRegistrySubLocation);
            if (key2 != null)
            {
                // An int argument stores a DWORD of 2, replacing any earlier value.
                key2.SetValue("gpoffershown", 2);
                key2.Close();
                key2 = null;
            }
            key.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception exception)
            {
                Program.oErrorLog.Write("btnClose_Click", exception.Message, "frmGiveawayPurchase");
            }
        }

        private void btnPurchaseNow_Click(object sender, EventArgs e)
        {
            try
            {
                // With an affiliate id and no sub id, the URL ends "&step=app_gp&p_affid=<id>";
                // null or empty ids add nothing.
                string fileName = Program.sPurchasePageUrl + "?utm_source=" + Program.sSetupSource + "&utm_campaign=" + Program.sSetupCampaign + "&step=app_gp";
                if (!string.IsNullOrEmpty(Program.sAffiliateId))
                {
                    fileName = fileName + "&p_affid=" + Program.sAffiliateId;
                }
                if (!string.IsNullOrEmpty(Program.sSubId))
                {
                    fileName = fileName + "&subid=" + Program.sSubId;
                }
                Process.Start(fileName);
            }
            catch (Exception exception)
            {
                Program.oErrorLog.Write("btnPurchaseNow_Click", exception.Message, "frmGiveawayPurchase");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout stays suspended while controls are created, styled and parented; ResumeLayout at
        /// the end applies all positions at once.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGiveawayPurchase));
            this.label6 = new Label();
            this.lblMainHeading = new Label();
            this.label7 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.pMainHeaderBg = new PictureBox();
            this.lblSubHeading = new Label();
            this.lblMessage2 = new Label();
            this.lblUpdateText = new Label();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.lblUpdateText2 = new Label();
            this.btnPurchaseNow = new cCustomColorButton();
            this.btnClose = new Button3State();
            ((System.ComponentModel.ISupportInitialize)this.pMainHeaderBg).BeginInit();
            this.pMainHeaderBg.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            base.SuspendLayout();
            this.label6.BackColor = System.Drawing.Color.Black;
            this.label6.Location = new System.Drawing.Point(0x1eb, 2);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(3, 0x14d);
            this.label6.TabIndex = 0x20;
            this.lblMainHeading.BackColor = System.Drawing.Color.Transparent;
            this.lblMainHeading.Font = new System.Drawing.Font("Arial", 22f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblMainHeading.Location = new System.Drawing.Point(11, 6);
            this.lblMainHeading.Name = "lblMainHeading";
            this.lblMainHeading.Size = new System.Drawing.Size(0x19b, 0x2e);
            this.lblMainHeading.TabIndex = 13;
            this.lblMainHeading.Text = "Fast Video Downloader";
            this.lblMainHeading.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label7.BackColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(0, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(3, 0x14d);
            this.label7.TabIndex = 0x1f;
            this.label9.BackColor = System.Drawing.Color.Black;
            this.label9.Location = new System.Drawing.Point(2, 0xce);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(0x20e, 3);
            this.label9.TabIndex = 30;
            this.label10.BackColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(0, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(0x20d, 3);
            this.label10.TabIndex = 0x1d;
            this.pMainHeaderBg.BackgroundImage = (System.Drawing.Image)resources.GetObject("pMainHeaderBg.BackgroundImage");
            this.pMainHeaderBg.Controls.Add(this.lblMainHeading);
            this.pMainHeaderBg.Controls.Add(this.lblSubHeading);
            this.pMainHeaderBg.Controls.Add(this.lblMessage2);
            this.pMainHeaderBg.Location = new System.Drawing.Point(0, 0);
            this.pMainHeaderBg.Name = "pMainHeaderBg";
            this.pMainHeaderBg.Size = new System.Drawing.Size(0x1eb, 60);
            this.pMainHeaderBg.TabIndex = 0x1c;
            this.pMainHeaderBg.TabStop = false;
            this.lblSubHeading.AutoSize = true;
            this.lblSubHeading.BackColor = System.Drawing.Color.Transparent;
            this.lblSubHeading.Location = new System.Drawing.Point(240, 0x59);
            this.lblSubHeading.Name = "lblSubHeading";
            this.lblSubHeading.Size = new System.Drawing.Size(0xa3, 15);
            this.lblSubHeading.TabIndex = 9;
            this.lblSubHeading.Text = "Thank you for registering {0}!";
            this.lblSubHeading.Visible = false;
            this.lblMessage2.AutoSize = true;
            this.lblMessage2.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage2.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblMessage2.ForeColor = System.Drawing.Color.FromArgb(0x98, 2, 2);
            this.lblMessage2.Location = new System.Drawing.Point(0xa5, 0x21);
            this.lblMessage2.Name = "lblMessage2";
            this.lblMessage2.Size = new System.Drawing.Size(0, 15);
            this.lblMessage2.TabIndex = 0x19;
            this.lblMessage2.Visible = false;
            this.lblUpdateText.Font = new System.Drawing.Font("Tahoma", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblUpdateText.Location = new System.Drawing.Point(3, 0);
            this.lblUpdateText.Name = "lblUpdateText";
            this.lblUpdateText.Size = new System.Drawing.Size(0x1e1, 0x19);
            this.lblUpdateText.TabIndex = 0x23;
            this.lblUpdateText.Text = "You are using \"Giveaway\" version of {0}.";
            this.lblUpdateText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.flowLayoutPanel1.Controls.Add(this.lblUpdateText);
            this.flowLayoutPanel1.Controls.Add(this.lblUpdateText2);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 0x59);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(0x1e8, 0x3a);
            this.flowLayoutPanel1.TabIndex = 0x24;
            this.lblUpdateText2.Font = new System.Drawing.Font("Tahoma", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblUpdateText2.Location = new System.Drawing.Point(3, 0x19);
            this.lblUpdateText2.Name = "lblUpdateText2";
            this.lblUpdateText2.Size = new System.Drawing.Size(0x1e2, 0x19);
            this.lblUpdateText2.TabIndex = 0x24;
            this.lblUpdateText2.Text = "If you want to pay for it then please click on purchase button";
            this.lblUpdateText2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnPurchaseNow.BorderColor = System.Drawing.Color.FromArgb(0x6c, 0x6c, 0x6c);
            this.btnPurchaseNow.DisabledColor = System.Drawing.Color.White;
            this.btnPurchaseNow.DownColor = System.Drawing.Color.FromArgb(3, 0x74, 0xbc);
            this.btnPurchaseNow.ForeColor = System.Drawing.Color.White;
            this.btnPurchaseNow.HoverColor = System.Drawing.Color.FromArgb(0, 0x93, 0xf2);
            this.btnPurchaseNow.Location = new System.Drawing.Point(0xb7, 0xa2);
            this.btnPurchaseNow.Margin = new System.Windows.Forms.Padding(0);
            this.btnPurchaseNow.Name = "btnPurchaseNow";
            this.btnPurchaseNow.NormalColor = System.Drawing.Color.FromArgb(0, 0x81, 0xd6);
            this.btnPurchaseNow.Size = new System.Drawing.Size(0x80, 0x20);
            this.btnPurchaseNow.TabIndex = 0x26;
            this.btnPurchaseNow.Text = "Purchase Now";
            this.btnPurchaseNow.UseCompatibleTextRendering = true;
            this.btnPurchaseNow.UseVisualStyleBackColor = true;
            this.btnPurchaseNow.Click += new EventHandler(this.btnPurchaseNow_Click);
            this.btnClose.ControlId = 0;
            this.btnClose.Cursor = Cursors.Hand;
            this.btnClose.DisabledBackColor = System.Drawing.Color.Empty;
            BorderSettings disabledBorderSettings = new BorderSettings();
            disabledBorderSettings.BottomBorderColor = System.Drawing.Color.Empty;
            disabledBorderSettings.BottomBorderWidth = 0;
            disabledBorderSettings.LeftBorderColor = System.Drawing.Color.Empty;
            disabledBorderSettings.LeftBorderWidth = 0;
            disabledBorderSettings.RightBorderColor = System.Drawing.Color.Empty;
            disabledBorderSettings.RightBorderWidth = 0;
            disabledBorderSettings.TopBorderColor = System.Drawing.Color.Empty;
            disabledBorderSettings.TopBorderWidth = 0;
            this.btnClose.DisabledBorderSettings = disabledBorderSettings;
            this.btnClose.DisabledFont = null;
            this.btnClose.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnClose.DisabledImage = null;
            this.btnClose.DownBackColor = System.Drawing.Color.Empty;
            BorderSettings downBorderSettings = new BorderSettings();
            downBorderSettings.BottomBorderColor = System.Drawing.Color.Empty;
            downBorderSettings.BottomBorderWidth = 0;
            downBorderSettings.LeftBorderColor = System.Drawing.Color.Empty;
            downBorderSettings.LeftBorderWidth = 0;
            downBorderSettings.RightBorderColor = System.Drawing.Color.Empty;
            downBorderSettings.RightBorderWidth = 0;
            downBorderSettings.TopBorderColor = System.Drawing.Color.Empty;
            downBorderSettings.TopBorderWidth = 0;
            this.btnClose.DownBorderSettings = downBorderSettings;
            this.btnClose.DownFont = null;
            this.btnClose.DownForecolor = System.Drawing.Color.Empty;
            this.btnClose.DownImage = Properties.Resources.close_btn_h;
            this.btnClose.HoverBackColor = System.Drawing.Color.Empty;
            BorderSettings hoverBorderSettings = new BorderSettings();
            hoverBorderSettings.BottomBorderColor = System.Drawing.Color.Empty;
            hoverBorderSettings.BottomBorderWidth = 0;
            hoverBorderSettings.LeftBorderColor = System.Drawing.Color.Empty;
            hoverBorderSettings.LeftBorderWidth = 0;
            hoverBorderSettings.RightBorderColor = System.Drawing.Color.Empty;
            hoverBorderSettings.RightBorderWidth = 0;
            hoverBorderSettings.TopBorderColor = System.Drawing.Color.Empty;
            hoverBorderSettings.TopBorderWidth = 0;
            this.btnClose.HoverBorderSettings = hoverBorderSettings;
            this.btnClose.HoverFont = null;
            this.btnClose.HoverForecolor = System.Drawing.Color.Empty;
            this.btnClose.HoverImage = Properties.Resources.close_btn_h;
            this.btnClose.LeftDisabledImage = null;
            this.btnClose.LeftDownImage = null;
            this.btnClose.LeftHoverImage = null;
            this.btnClose.LeftNormalImage = null;
            this.btnClose.Location = new System.Drawing.Point(0x1c9, 11);
            this.btnClose.Name = "btnClose";
            BorderSettings normalBorderSettings = new BorderSettings();
            normalBorderSettings.BottomBorderColor = System.Drawing.Color.Empty;
            normalBorderSettings.BottomBorderWidth = 0;
            normalBorderSettings.LeftBorderColor = System.Drawing.Color.Empty;
            normalBorderSettings.LeftBorderWidth = 0;
            normalBorderSettings.RightBorderColor = System.Drawing.Color.Empty;
            normalBorderSettings.RightBorderWidth = 0;
            normalBorderSettings.TopBorderColor = System.Drawing.Color.Empty;
            normalBorderSettings.TopBorderWidth = 0;
            this.btnClose.NormalBorderSettings = normalBorderSettings;
            this.btnClose.NormalImage = Properties.Resources.close_btn_n;
            this.btnClose.ResizableButton = false;
            this.btnClose.RightDisabledImage = null;
            this.btnClose.RightDownImage = null;
            this.btnClose.RightHoverImage = null;
            this.btnClose.RightNormalImage = null;
            this.btnClose.Size = new System.Drawing.Size(0x15, 13);
            this.btnClose.TabIndex = 0x25;
            this.btnClose.TextHeight = 0f;
            this.btnClose.TextLeft = 0f;
            this.btnClose.TextTop = 0f;
            this.btnClose.TextWidth = 0f;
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
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            base.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            base.ClientSize = new System.Drawing.Size(0x1ee, 0xd1);
            base.Controls.Add(this.btnPurchaseNow);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.flowLayoutPanel1);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.label7);
            base.Controls.Add(this.label9);
            base.Controls.Add(this.label10);
            base.Controls.Add(this.pMainHeaderBg);
            base.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            base.FormBorderStyle = FormBorderStyle.None;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmGiveawayPurchase";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "frmUpdated";
            ((System.ComponentModel.ISupportInitialize)this.pMainHeaderBg).EndInit();
            this.pMainHeaderBg.ResumeLayout(false);
            this.pMainHeaderBg.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
