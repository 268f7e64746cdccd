namespace YouTubeDownloader {
    partial class frmTrial {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            YouTubeDownloader.BorderSettings borderSettings1 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings2 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings3 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings4 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings5 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings6 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings7 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings8 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings9 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings10 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings11 = new YouTubeDownloader.BorderSettings();
            YouTubeDownloader.BorderSettings borderSettings12 = new YouTubeDownloader.BorderSettings();
            this.btnFreeKey = new YouTubeDownloader.Button3State();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.btnClose = new YouTubeDownloader.Button3State();
            this.btnPurchase = new YouTubeDownloader.Button3State();
            this.picBack = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picBack)).BeginInit();
            this.SuspendLayout();
            // 
            // btnFreeKey
            // 
            this.btnFreeKey.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.btnFreeKey.ControlId = 0;
            this.btnFreeKey.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFreeKey.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderWidth = 0;
            borderSettings1.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings1.LeftBorderWidth = 0;
            borderSettings1.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings1.RightBorderWidth = 0;
            borderSettings1.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings1.TopBorderWidth = 0;
            this.btnFreeKey.DisabledBorderSettings = borderSettings1;
            this.btnFreeKey.DisabledFont = null;
            this.btnFreeKey.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnFreeKey.DisabledImage = null;
            this.btnFreeKey.DownBackColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderWidth = 0;
            borderSettings2.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings2.LeftBorderWidth = 0;
            borderSettings2.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings2.RightBorderWidth = 0;
            borderSettings2.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings2.TopBorderWidth = 0;
            this.btnFreeKey.DownBorderSettings = borderSettings2;
            this.btnFreeKey.DownFont = null;
            this.btnFreeKey.DownForecolor = System.Drawing.Color.Empty;
            this.btnFreeKey.DownImage = null;
            this.btnFreeKey.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnFreeKey.ForeColor = System.Drawing.Color.White;
            this.btnFreeKey.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderWidth = 0;
            borderSettings3.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings3.LeftBorderWidth = 0;
            borderSettings3.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings3.RightBorderWidth = 0;
            borderSettings3.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings3.TopBorderWidth = 0;
            this.btnFreeKey.HoverBorderSettings = borderSettings3;
            this.btnFreeKey.HoverFont = null;
            this.btnFreeKey.HoverForecolor = System.Drawing.Color.Empty;
            this.btnFreeKey.HoverImage = global::YouTubeDownloader.Properties.Resources.get_free_key_n;
            this.btnFreeKey.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnFreeKey.LeftDisabledImage = null;
            this.btnFreeKey.LeftDownImage = null;
            this.btnFreeKey.LeftHoverImage = null;
            this.btnFreeKey.LeftNormalImage = null;
            this.btnFreeKey.Location = new System.Drawing.Point(30, 242);
            this.btnFreeKey.Name = "btnFreeKey";
            borderSettings4.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings4.BottomBorderWidth = 0;
            borderSettings4.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings4.LeftBorderWidth = 0;
            borderSettings4.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings4.RightBorderWidth = 0;
            borderSettings4.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings4.TopBorderWidth = 0;
            this.btnFreeKey.NormalBorderSettings = borderSettings4;
            this.btnFreeKey.NormalImage = global::YouTubeDownloader.Properties.Resources.get_free_key_n;
            this.btnFreeKey.ResizableButton = false;
            this.btnFreeKey.RightDisabledImage = null;
            this.btnFreeKey.RightDownImage = null;
            this.btnFreeKey.RightHoverImage = null;
            this.btnFreeKey.RightNormalImage = null;
            this.btnFreeKey.Size = new System.Drawing.Size(240, 44);
            this.btnFreeKey.TabIndex = 26;
            this.btnFreeKey.TextHeight = 0F;
            this.btnFreeKey.TextLeft = 73F;
            this.btnFreeKey.TextTop = 0F;
            this.btnFreeKey.TextWidth = 0F;
            this.btnFreeKey.ThreePartImage = false;
            this.btnFreeKey.UseColorTransition = false;
            this.btnFreeKey.UseCompatibleTextRendering = true;
            this.btnFreeKey.UseDefaultAppearance = false;
            this.btnFreeKey.UseTextHeight = false;
            this.btnFreeKey.UseTextLeft = true;
            this.btnFreeKey.UseTextTop = false;
            this.btnFreeKey.UseTextWidth = false;
            this.btnFreeKey.UseVisualStyleBackColor = false;
            this.btnFreeKey.WrapText = false;
            this.btnFreeKey.Click += new System.EventHandler(this.btnFreeKey_Click);
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(62)))), ((int)(((byte)(73)))));
            this.label6.Location = new System.Drawing.Point(299, 26);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(1, 450);
            this.label6.TabIndex = 35;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(62)))), ((int)(((byte)(73)))));
            this.label7.Location = new System.Drawing.Point(0, 26);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(1, 428);
            this.label7.TabIndex = 34;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(62)))), ((int)(((byte)(73)))));
            this.label9.Location = new System.Drawing.Point(0, 449);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(300, 1);
            this.label9.TabIndex = 33;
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
            this.btnClose.HoverImage = global::YouTubeDownloader.Properties.Resources.close_newnag_h;
            this.btnClose.LeftDisabledImage = null;
            this.btnClose.LeftDownImage = null;
            this.btnClose.LeftHoverImage = null;
            this.btnClose.LeftNormalImage = null;
            this.btnClose.Location = new System.Drawing.Point(274, 5);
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
            this.btnClose.NormalImage = global::YouTubeDownloader.Properties.Resources.close_newnag_n;
            this.btnClose.ResizableButton = false;
            this.btnClose.RightDisabledImage = null;
            this.btnClose.RightDownImage = null;
            this.btnClose.RightHoverImage = null;
            this.btnClose.RightNormalImage = null;
            this.btnClose.Size = new System.Drawing.Size(18, 18);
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
            // btnPurchase
            // 
            this.btnPurchase.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.btnPurchase.ControlId = 0;
            this.btnPurchase.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPurchase.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings9.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings9.BottomBorderWidth = 0;
            borderSettings9.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings9.LeftBorderWidth = 0;
            borderSettings9.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings9.RightBorderWidth = 0;
            borderSettings9.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings9.TopBorderWidth = 0;
            this.btnPurchase.DisabledBorderSettings = borderSettings9;
            this.btnPurchase.DisabledFont = null;
            this.btnPurchase.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnPurchase.DisabledImage = null;
            this.btnPurchase.DownBackColor = System.Drawing.Color.Empty;
            borderSettings10.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings10.BottomBorderWidth = 0;
            borderSettings10.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings10.LeftBorderWidth = 0;
            borderSettings10.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings10.RightBorderWidth = 0;
            borderSettings10.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings10.TopBorderWidth = 0;
            this.btnPurchase.DownBorderSettings = borderSettings10;
            this.btnPurchase.DownFont = null;
            this.btnPurchase.DownForecolor = System.Drawing.Color.Empty;
            this.btnPurchase.DownImage = null;
            this.btnPurchase.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnPurchase.ForeColor = System.Drawing.Color.White;
            this.btnPurchase.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings11.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings11.BottomBorderWidth = 0;
            borderSettings11.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings11.LeftBorderWidth = 0;
            borderSettings11.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings11.RightBorderWidth = 0;
            borderSettings11.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings11.TopBorderWidth = 0;
            this.btnPurchase.HoverBorderSettings = borderSettings11;
            this.btnPurchase.HoverFont = null;
            this.btnPurchase.HoverForecolor = System.Drawing.Color.Empty;
            this.btnPurchase.HoverImage = global::YouTubeDownloader.Properties.Resources.purchase_h;
            this.btnPurchase.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnPurchase.LeftDisabledImage = null;
            this.btnPurchase.LeftDownImage = null;
            this.btnPurchase.LeftHoverImage = null;
            this.btnPurchase.LeftNormalImage = null;
            this.btnPurchase.Location = new System.Drawing.Point(30, 362);
            this.btnPurchase.Name = "btnPurchase";
            borderSettings12.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings12.BottomBorderWidth = 0;
            borderSettings12.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings12.LeftBorderWidth = 0;
            borderSettings12.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings12.RightBorderWidth = 0;
            borderSettings12.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings12.TopBorderWidth = 0;
            this.btnPurchase.NormalBorderSettings = borderSettings12;
            this.btnPurchase.NormalImage = global::YouTubeDownloader.Properties.Resources.purchase_n;
            this.btnPurchase.ResizableButton = false;
            this.btnPurchase.RightDisabledImage = null;
            this.btnPurchase.RightDownImage = null;
            this.btnPurchase.RightHoverImage = null;
            this.btnPurchase.RightNormalImage = null;
            this.btnPurchase.Size = new System.Drawing.Size(240, 49);
            this.btnPurchase.TabIndex = 37;
            this.btnPurchase.TextHeight = 0F;
            this.btnPurchase.TextLeft = 73F;
            this.btnPurchase.TextTop = 0F;
            this.btnPurchase.TextWidth = 0F;
            this.btnPurchase.ThreePartImage = false;
            this.btnPurchase.UseColorTransition = false;
            this.btnPurchase.UseCompatibleTextRendering = true;
            this.btnPurchase.UseDefaultAppearance = false;
            this.btnPurchase.UseTextHeight = false;
            this.btnPurchase.UseTextLeft = true;
            this.btnPurchase.UseTextTop = false;
            this.btnPurchase.UseTextWidth = false;
            this.btnPurchase.UseVisualStyleBackColor = false;
            this.btnPurchase.WrapText = false;
            this.btnPurchase.Click += new System.EventHandler(this.btnPurchase_Click);
            // 
            // picBack
            // 
            this.picBack.BackColor = System.Drawing.Color.DarkGray;
            this.picBack.Image = global::YouTubeDownloader.Properties.Resources.FreeKey_nag_bg;
            this.picBack.Location = new System.Drawing.Point(0, 0);
            this.picBack.Margin = new System.Windows.Forms.Padding(0);
            this.picBack.Name = "picBack";
            this.picBack.Size = new System.Drawing.Size(300, 450);
            this.picBack.TabIndex = 38;
            this.picBack.TabStop = false;
            // 
            // frmTrial
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(300, 450);
            this.Controls.Add(this.btnPurchase);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.btnFreeKey);
            this.Controls.Add(this.picBack);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTrial";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Free Key";
            this.Load += new System.EventHandler(this.frmTrial_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picBack)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Button3State btnFreeKey;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private Button3State btnPurchase;
        private System.Windows.Forms.PictureBox picBack;
        private Button3State btnClose;
    }
}
