namespace YouTubeDownloader
{
    partial class frmBeforeUninstall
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
            BorderSettings freeKeyDisabledBorder = new BorderSettings();
            BorderSettings freeKeyDownBorder = new BorderSettings();
            BorderSettings freeKeyHoverBorder = new BorderSettings();
            BorderSettings freeKeyNormalBorder = new BorderSettings();
            BorderSettings closeDisabledBorder = new BorderSettings();
            BorderSettings closeDownBorder = new BorderSettings();
            BorderSettings closeHoverBorder = new BorderSettings();
            BorderSettings closeNormalBorder = new BorderSettings();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblHeading = new System.Windows.Forms.Label();
            this.flpSubHeading1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblSubheading1 = new System.Windows.Forms.Label();
            this.lblSubheading2 = new System.Windows.Forms.Label();
            this.lblSubheading3 = new System.Windows.Forms.Label();
            this.lblSubheading4 = new System.Windows.Forms.Label();
            this.flpPurchase = new System.Windows.Forms.FlowLayoutPanel();
            this.lblPurchase = new System.Windows.Forms.Label();
            this.lblPurchaseLink = new System.Windows.Forms.LinkLabel();
            this.pnlNote = new System.Windows.Forms.Panel();
            this.flpNote = new System.Windows.Forms.FlowLayoutPanel();
            this.lblNote1 = new System.Windows.Forms.Label();
            this.lblNote2 = new System.Windows.Forms.Label();
            this.lnkNote = new System.Windows.Forms.LinkLabel();
            this.btnContinue = new System.Windows.Forms.Button();
            this.btnFreeKey = new Button3State();
            this.btnClose = new Button3State();
            this.flpSubHeading1.SuspendLayout();
            this.flpPurchase.SuspendLayout();
            this.pnlNote.SuspendLayout();
            this.flpNote.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(475, 3);
            this.label1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(0, 269);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(475, 3);
            this.label2.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(3, 272);
            this.label3.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(472, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(3, 272);
            this.label4.TabIndex = 3;
            // 
            // lblHeading
            // 
            this.lblHeading.AutoSize = true;
            this.lblHeading.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblHeading.Location = new System.Drawing.Point(92, 16);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.Size = new System.Drawing.Size(219, 22);
            this.lblHeading.TabIndex = 5;
            this.lblHeading.Text = "Fast Video Downloader !";
            // 
            // flpSubHeading1
            // 
            this.flpSubHeading1.AutoSize = true;
            this.flpSubHeading1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpSubHeading1.Controls.Add(this.lblSubheading1);
            this.flpSubHeading1.Controls.Add(this.lblSubheading2);
            this.flpSubHeading1.Controls.Add(this.lblSubheading3);
            this.flpSubHeading1.Location = new System.Drawing.Point(19, 45);
            this.flpSubHeading1.Margin = new System.Windows.Forms.Padding(0);
            this.flpSubHeading1.Name = "flpSubHeading1";
            this.flpSubHeading1.Size = new System.Drawing.Size(405, 15);
            this.flpSubHeading1.TabIndex = 6;
            this.flpSubHeading1.WrapContents = false;
            // 
            // lblSubheading1
            // 
            this.lblSubheading1.AutoSize = true;
            this.lblSubheading1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSubheading1.Location = new System.Drawing.Point(0, 0);
            this.lblSubheading1.Margin = new System.Windows.Forms.Padding(0);
            this.lblSubheading1.Name = "lblSubheading1";
            this.lblSubheading1.Size = new System.Drawing.Size(81, 15);
            this.lblSubheading1.TabIndex = 7;
            this.lblSubheading1.Text = "We are giving";
            // 
            // lblSubheading2
            // 
            this.lblSubheading2.AutoSize = true;
            this.lblSubheading2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblSubheading2.Location = new System.Drawing.Point(81, 0);
            this.lblSubheading2.Margin = new System.Windows.Forms.Padding(0);
            this.lblSubheading2.Name = "lblSubheading2";
            this.lblSubheading2.Size = new System.Drawing.Size(174, 15);
            this.lblSubheading2.TabIndex = 8;
            this.lblSubheading2.Text = "FREE 30 days registration key";
            // 
            // lblSubheading3
            // 
            this.lblSubheading3.AutoSize = true;
            this.lblSubheading3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSubheading3.Location = new System.Drawing.Point(255, 0);
            this.lblSubheading3.Margin = new System.Windows.Forms.Padding(0);
            this.lblSubheading3.Name = "lblSubheading3";
            this.lblSubheading3.Size = new System.Drawing.Size(150, 15);
            this.lblSubheading3.TabIndex = 9;
            this.lblSubheading3.Text = "of Fast Video Downloader.";
            // 
            // lblSubheading4
            // 
            this.lblSubheading4.AutoSize = true;
            this.lblSubheading4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSubheading4.Location = new System.Drawing.Point(12, 65);
            this.lblSubheading4.Name = "lblSubheading4";
            this.lblSubheading4.Size = new System.Drawing.Size(448, 15);
            this.lblSubheading4.TabIndex = 10;
            this.lblSubheading4.Text = "Click on \"I want FREE Registration Key\" button and enjoy full featured application.";
            // 
            // flpPurchase
            // 
            this.flpPurchase.AutoSize = true;
            this.flpPurchase.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpPurchase.Controls.Add(this.lblPurchase);
            this.flpPurchase.Controls.Add(this.lblPurchaseLink);
            this.flpPurchase.Location = new System.Drawing.Point(129, 164);
            this.flpPurchase.Margin = new System.Windows.Forms.Padding(0);
            this.flpPurchase.Name = "flpPurchase";
            this.flpPurchase.Size = new System.Drawing.Size(209, 15);
            this.flpPurchase.TabIndex = 12;
            this.flpPurchase.WrapContents = false;
            // 
            // lblPurchase
            // 
            this.lblPurchase.AutoSize = true;
            this.lblPurchase.Location = new System.Drawing.Point(0, 0);
            this.lblPurchase.Margin = new System.Windows.Forms.Padding(0);
            this.lblPurchase.Name = "lblPurchase";
            this.lblPurchase.Size = new System.Drawing.Size(18, 15);
            this.lblPurchase.TabIndex = 13;
            this.lblPurchase.Text = "or";
            // 
            // lblPurchaseLink
            // 
            this.lblPurchaseLink.AutoSize = true;
            this.lblPurchaseLink.Location = new System.Drawing.Point(18, 0);
            this.lblPurchaseLink.Margin = new System.Windows.Forms.Padding(0);
            this.lblPurchaseLink.Name = "lblPurchaseLink";
            this.lblPurchaseLink.Size = new System.Drawing.Size(191, 15);
            this.lblPurchaseLink.TabIndex = 14;
            this.lblPurchaseLink.TabStop = true;
            this.lblPurchaseLink.Text = "Purchase Fast Video Downloader";
            this.lblPurchaseLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblPurchaseLink_LinkClicked);
            // 
            // pnlNote
            // 
            this.pnlNote.BackColor = System.Drawing.Color.FromArgb(228, 225, 187);
            this.pnlNote.Controls.Add(this.flpNote);
            this.pnlNote.Location = new System.Drawing.Point(8, 191);
            this.pnlNote.Name = "pnlNote";
            this.pnlNote.Size = new System.Drawing.Size(459, 28);
            this.pnlNote.TabIndex = 13;
            // 
            // flpNote
            // 
            this.flpNote.AutoSize = true;
            this.flpNote.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpNote.Controls.Add(this.lblNote1);
            this.flpNote.Controls.Add(this.lblNote2);
            this.flpNote.Controls.Add(this.lnkNote);
            this.flpNote.Location = new System.Drawing.Point(20, 7);
            this.flpNote.Margin = new System.Windows.Forms.Padding(0);
            this.flpNote.Name = "flpNote";
            this.flpNote.Size = new System.Drawing.Size(418, 15);
            this.flpNote.TabIndex = 13;
            this.flpNote.WrapContents = false;
            // 
            // lblNote1
            // 
            this.lblNote1.AutoSize = true;
            this.lblNote1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblNote1.Location = new System.Drawing.Point(0, 0);
            this.lblNote1.Margin = new System.Windows.Forms.Padding(0);
            this.lblNote1.Name = "lblNote1";
            this.lblNote1.Size = new System.Drawing.Size(36, 15);
            this.lblNote1.TabIndex = 13;
            this.lblNote1.Text = "Note:";
            // 
            // lblNote2
            // 
            this.lblNote2.AutoSize = true;
            this.lblNote2.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblNote2.Location = new System.Drawing.Point(36, 0);
            this.lblNote2.Margin = new System.Windows.Forms.Padding(0);
            this.lblNote2.Name = "lblNote2";
            this.lblNote2.Size = new System.Drawing.Size(328, 14);
            this.lblNote2.TabIndex = 14;
            this.lblNote2.Text = "Free Registration Key is valid for 30 days. If any please contact by";
            // 
            // lnkNote
            // 
            this.lnkNote.AutoSize = true;
            this.lnkNote.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lnkNote.Location = new System.Drawing.Point(364, 0);
            this.lnkNote.Margin = new System.Windows.Forms.Padding(0);
            this.lnkNote.Name = "lnkNote";
            this.lnkNote.Size = new System.Drawing.Size(54, 14);
            this.lnkNote.TabIndex = 15;
            this.lnkNote.TabStop = true;
            this.lnkNote.Text = "Click here";
            this.lnkNote.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkNote_LinkClicked);
            // 
            // btnContinue
            // 
            this.btnContinue.Location = new System.Drawing.Point(173, 230);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(128, 28);
            this.btnContinue.TabIndex = 14;
            this.btnContinue.Text = "Continue, Uninstall";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // btnFreeKey
            // 
            this.btnFreeKey.ControlId = 0;
            this.btnFreeKey.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFreeKey.DisabledBackColor = System.Drawing.Color.Empty;
            freeKeyDisabledBorder.BottomBorderColor = System.Drawing.Color.Empty;
            freeKeyDisabledBorder.BottomBorderWidth = 0;
            freeKeyDisabledBorder.LeftBorderColor = System.Drawing.Color.Empty;
            freeKeyDisabledBorder.LeftBorderWidth = 0;
            freeKeyDisabledBorder.RightBorderColor = System.Drawing.Color.Empty;
            freeKeyDisabledBorder.RightBorderWidth = 0;
            freeKeyDisabledBorder.TopBorderColor = System.Drawing.Color.Empty;
            freeKeyDisabledBorder.TopBorderWidth = 0;
            this.btnFreeKey.DisabledBorderSettings = freeKeyDisabledBorder;
            this.btnFreeKey.DisabledFont = null;
            this.btnFreeKey.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnFreeKey.DisabledImage = null;
            this.btnFreeKey.DownBackColor = System.Drawing.Color.Empty;
            freeKeyDownBorder.BottomBorderColor = System.Drawing.Color.Empty;
            freeKeyDownBorder.BottomBorderWidth = 0;
            freeKeyDownBorder.LeftBorderColor = System.Drawing.Color.Empty;
            freeKeyDownBorder.LeftBorderWidth = 0;
            freeKeyDownBorder.RightBorderColor = System.Drawing.Color.Empty;
            freeKeyDownBorder.RightBorderWidth = 0;
            freeKeyDownBorder.TopBorderColor = System.Drawing.Color.Empty;
            freeKeyDownBorder.TopBorderWidth = 0;
            this.btnFreeKey.DownBorderSettings = freeKeyDownBorder;
            this.btnFreeKey.DownFont = null;
            this.btnFreeKey.DownForecolor = System.Drawing.Color.Empty;
            this.btnFreeKey.DownImage = global::YouTubeDownloader.Properties.Resources.free_key_btn_h;
            this.btnFreeKey.HoverBackColor = System.Drawing.Color.Empty;
            freeKeyHoverBorder.BottomBorderColor = System.Drawing.Color.Empty;
            freeKeyHoverBorder.BottomBorderWidth = 0;
            freeKeyHoverBorder.LeftBorderColor = System.Drawing.Color.Empty;
            freeKeyHoverBorder.LeftBorderWidth = 0;
            freeKeyHoverBorder.RightBorderColor = System.Drawing.Color.Empty;
            freeKeyHoverBorder.RightBorderWidth = 0;
            freeKeyHoverBorder.TopBorderColor = System.Drawing.Color.Empty;
            freeKeyHoverBorder.TopBorderWidth = 0;
            this.btnFreeKey.HoverBorderSettings = freeKeyHoverBorder;
            this.btnFreeKey.HoverFont = null;
            this.btnFreeKey.HoverForecolor = System.Drawing.Color.Empty;
            this.btnFreeKey.HoverImage = global::YouTubeDownloader.Properties.Resources.free_key_btn_h;
            this.btnFreeKey.LeftDisabledImage = null;
            this.btnFreeKey.LeftDownImage = null;
            this.btnFreeKey.LeftHoverImage = null;
            this.btnFreeKey.LeftNormalImage = null;
            this.btnFreeKey.Location = new System.Drawing.Point(64, 109);
            this.btnFreeKey.Name = "btnFreeKey";
            freeKeyNormalBorder.BottomBorderColor = System.Drawing.Color.Empty;
            freeKeyNormalBorder.BottomBorderWidth = 0;
            freeKeyNormalBorder.LeftBorderColor = System.Drawing.Color.Empty;
            freeKeyNormalBorder.LeftBorderWidth = 0;
            freeKeyNormalBorder.RightBorderColor = System.Drawing.Color.Empty;
            freeKeyNormalBorder.RightBorderWidth = 0;
            freeKeyNormalBorder.TopBorderColor = System.Drawing.Color.Empty;
            freeKeyNormalBorder.TopBorderWidth = 0;
            this.btnFreeKey.NormalBorderSettings = freeKeyNormalBorder;
            this.btnFreeKey.NormalImage = global::YouTubeDownloader.Properties.Resources.free_key_btn_n;
            this.btnFreeKey.ResizableButton = false;
            this.btnFreeKey.RightDisabledImage = null;
            this.btnFreeKey.RightDownImage = null;
            this.btnFreeKey.RightHoverImage = null;
            this.btnFreeKey.RightNormalImage = null;
            this.btnFreeKey.Size = new System.Drawing.Size(347, 43);
            this.btnFreeKey.TabIndex = 11;
            this.btnFreeKey.TextHeight = 0F;
            this.btnFreeKey.TextLeft = 0F;
            this.btnFreeKey.TextTop = 0F;
            this.btnFreeKey.TextWidth = 0F;
            this.btnFreeKey.ThreePartImage = false;
            this.btnFreeKey.UseColorTransition = false;
            this.btnFreeKey.UseCompatibleTextRendering = true;
            this.btnFreeKey.UseDefaultAppearance = false;
            this.btnFreeKey.UseTextHeight = false;
            this.btnFreeKey.UseTextLeft = false;
            this.btnFreeKey.UseTextTop = false;
            this.btnFreeKey.UseTextWidth = false;
            this.btnFreeKey.UseVisualStyleBackColor = true;
            this.btnFreeKey.WrapText = false;
            this.btnFreeKey.Click += new System.EventHandler(this.btnFreeKey_Click);
            // 
            // btnClose
            // 
            this.btnClose.ControlId = 0;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.DisabledBackColor = System.Drawing.Color.Empty;
            closeDisabledBorder.BottomBorderColor = System.Drawing.Color.Empty;
            closeDisabledBorder.BottomBorderWidth = 0;
            closeDisabledBorder.LeftBorderColor = System.Drawing.Color.Empty;
            closeDisabledBorder.LeftBorderWidth = 0;
            closeDisabledBorder.RightBorderColor = System.Drawing.Color.Empty;
            closeDisabledBorder.RightBorderWidth = 0;
            closeDisabledBorder.TopBorderColor = System.Drawing.Color.Empty;
            closeDisabledBorder.TopBorderWidth = 0;
            this.btnClose.DisabledBorderSettings = closeDisabledBorder;
            this.btnClose.DisabledFont = null;
            this.btnClose.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnClose.DisabledImage = null;
            this.btnClose.DownBackColor = System.Drawing.Color.Empty;
            closeDownBorder.BottomBorderColor = System.Drawing.Color.Empty;
            closeDownBorder.BottomBorderWidth = 0;
            closeDownBorder.LeftBorderColor = System.Drawing.Color.Empty;
            closeDownBorder.LeftBorderWidth = 0;
            closeDownBorder.RightBorderColor = System.Drawing.Color.Empty;
            closeDownBorder.RightBorderWidth = 0;
            closeDownBorder.TopBorderColor = System.Drawing.Color.Empty;
            closeDownBorder.TopBorderWidth = 0;
            this.btnClose.DownBorderSettings = closeDownBorder;
            this.btnClose.DownFont = null;
            this.btnClose.DownForecolor = System.Drawing.Color.Empty;
            this.btnClose.DownImage = global::YouTubeDownloader.Properties.Resources.close_btn_h;
            this.btnClose.HoverBackColor = System.Drawing.Color.Empty;
            closeHoverBorder.BottomBorderColor = System.Drawing.Color.Empty;
            closeHoverBorder.BottomBorderWidth = 0;
            closeHoverBorder.LeftBorderColor = System.Drawing.Color.Empty;
            closeHoverBorder.LeftBorderWidth = 0;
            closeHoverBorder.RightBorderColor = System.Drawing.Color.Empty;
            closeHoverBorder.RightBorderWidth = 0;
            closeHoverBorder.TopBorderColor = System.Drawing.Color.Empty;
            closeHoverBorder.TopBorderWidth = 0;
            this.btnClose.HoverBorderSettings = closeHoverBorder;
            this.btnClose.HoverFont = null;
            this.btnClose.HoverForecolor = System.Drawing.Color.Empty;
            this.btnClose.HoverImage = global::YouTubeDownloader.Properties.Resources.close_btn_h;
            this.btnClose.LeftDisabledImage = null;
            this.btnClose.LeftDownImage = null;
            this.btnClose.LeftHoverImage = null;
            this.btnClose.LeftNormalImage = null;
            this.btnClose.Location = new System.Drawing.Point(448, 6);
            this.btnClose.Name = "btnClose";
            closeNormalBorder.BottomBorderColor = System.Drawing.Color.Empty;
            closeNormalBorder.BottomBorderWidth = 0;
            closeNormalBorder.LeftBorderColor = System.Drawing.Color.Empty;
            closeNormalBorder.LeftBorderWidth = 0;
            closeNormalBorder.RightBorderColor = System.Drawing.Color.Empty;
            closeNormalBorder.RightBorderWidth = 0;
            closeNormalBorder.TopBorderColor = System.Drawing.Color.Empty;
            closeNormalBorder.TopBorderWidth = 0;
            this.btnClose.NormalBorderSettings = closeNormalBorder;
            this.btnClose.NormalImage = global::YouTubeDownloader.Properties.Resources.close_btn_n;
            this.btnClose.ResizableButton = false;
            this.btnClose.RightDisabledImage = null;
            this.btnClose.RightDownImage = null;
            this.btnClose.RightHoverImage = null;
            this.btnClose.RightNormalImage = null;
            this.btnClose.Size = new System.Drawing.Size(21, 13);
            this.btnClose.TabIndex = 4;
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
            // frmBeforeUninstall
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(254, 250, 206);
            this.ClientSize = new System.Drawing.Size(475, 272);
            this.ControlBox = false;
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.pnlNote);
            this.Controls.Add(this.flpPurchase);
            this.Controls.Add(this.btnFreeKey);
            this.Controls.Add(this.lblSubheading4);
            this.Controls.Add(this.flpSubHeading1);
            this.Controls.Add(this.lblHeading);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBeforeUninstall";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmBeforeUninstall";
            this.Load += new System.EventHandler(this.frmBeforeUninstall_Load);
            this.flpSubHeading1.ResumeLayout(false);
            this.flpSubHeading1.PerformLayout();
            this.flpPurchase.ResumeLayout(false);
            this.flpPurchase.PerformLayout();
            this.pnlNote.ResumeLayout(false);
            this.pnlNote.PerformLayout();
            this.flpNote.ResumeLayout(false);
            this.flpNote.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private Button3State btnClose;
        private System.Windows.Forms.Label lblHeading;
        private System.Windows.Forms.FlowLayoutPanel flpSubHeading1;
        private System.Windows.Forms.Label lblSubheading1;
        private System.Windows.Forms.Label lblSubheading2;
        private System.Windows.Forms.Label lblSubheading3;
        private System.Windows.Forms.Label lblSubheading4;
        private Button3State btnFreeKey;
        private System.Windows.Forms.FlowLayoutPanel flpPurchase;
        private System.Windows.Forms.Label lblPurchase;
        private System.Windows.Forms.LinkLabel lblPurchaseLink;
        private System.Windows.Forms.Panel pnlNote;
        private System.Windows.Forms.FlowLayoutPanel flpNote;
        private System.Windows.Forms.Label lblNote1;
        private System.Windows.Forms.Label lblNote2;
        private System.Windows.Forms.LinkLabel lnkNote;
        private System.Windows.Forms.Button btnContinue;
    }
}
