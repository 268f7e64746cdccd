namespace YouTubeDownloader
{
    partial class frmOffer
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
            this.components = new System.ComponentModel.Container();
            BorderSettings borderSettings1 = new BorderSettings();
            BorderSettings borderSettings2 = new BorderSettings();
            BorderSettings borderSettings3 = new BorderSettings();
            BorderSettings borderSettings4 = new BorderSettings();
            BorderSettings borderSettings5 = new BorderSettings();
            BorderSettings borderSettings6 = new BorderSettings();
            BorderSettings borderSettings7 = new BorderSettings();
            BorderSettings borderSettings8 = new BorderSettings();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblOfferHeading = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblProductSubHeading = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.lblFeature1 = new System.Windows.Forms.Label();
            this.lblFeature2 = new System.Windows.Forms.Label();
            this.lblFeature3 = new System.Windows.Forms.Label();
            this.lblFeature4 = new System.Windows.Forms.Label();
            this.lblBottomText = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnPurchase = new Button3State();
            this.btnClose = new Button3State();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::YouTubeDownloader.Properties.Resources.header_bg;
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.lblOfferHeading);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(451, 85);
            this.panel1.TabIndex = 0;
            // 
            // lblOfferHeading
            // 
            this.lblOfferHeading.AutoSize = true;
            this.lblOfferHeading.BackColor = System.Drawing.Color.Transparent;
            this.lblOfferHeading.Font = new System.Drawing.Font("Arial", 31F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblOfferHeading.ForeColor = System.Drawing.Color.FromArgb(150, 3, 44);
            this.lblOfferHeading.Location = new System.Drawing.Point(97, 25);
            this.lblOfferHeading.Name = "lblOfferHeading";
            this.lblOfferHeading.Size = new System.Drawing.Size(359, 36);
            this.lblOfferHeading.TabIndex = 3;
            this.lblOfferHeading.Text = "Festival Offer ( $20 Off )";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::YouTubeDownloader.Properties.Resources.festive;
            this.pictureBox1.Location = new System.Drawing.Point(23, 7);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(64, 64);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Image = global::YouTubeDownloader.Properties.Resources.fvd_box;
            this.pictureBox2.Location = new System.Drawing.Point(31, 108);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(120, 155);
            this.pictureBox2.TabIndex = 2;
            this.pictureBox2.TabStop = false;
            // 
            // lblProduct
            // 
            this.lblProduct.AutoSize = true;
            this.lblProduct.BackColor = System.Drawing.Color.Transparent;
            this.lblProduct.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblProduct.ForeColor = System.Drawing.Color.Black;
            this.lblProduct.Location = new System.Drawing.Point(173, 101);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(213, 21);
            this.lblProduct.TabIndex = 4;
            this.lblProduct.Text = "Fast Video Downloader";
            // 
            // lblProductSubHeading
            // 
            this.lblProductSubHeading.AutoSize = true;
            this.lblProductSubHeading.BackColor = System.Drawing.Color.Transparent;
            this.lblProductSubHeading.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblProductSubHeading.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
            this.lblProductSubHeading.Location = new System.Drawing.Point(175, 120);
            this.lblProductSubHeading.Name = "lblProductSubHeading";
            this.lblProductSubHeading.Size = new System.Drawing.Size(214, 15);
            this.lblProductSubHeading.TabIndex = 5;
            this.lblProductSubHeading.Text = "Search, Download, Convert, Schedule";
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.pictureBox3.Image = global::YouTubeDownloader.Properties.Resources.tickoffer;
            this.pictureBox3.Location = new System.Drawing.Point(178, 144);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(15, 15);
            this.pictureBox3.TabIndex = 6;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox4.Image = global::YouTubeDownloader.Properties.Resources.tickoffer;
            this.pictureBox4.Location = new System.Drawing.Point(178, 168);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(15, 15);
            this.pictureBox4.TabIndex = 7;
            this.pictureBox4.TabStop = false;
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox5.Image = global::YouTubeDownloader.Properties.Resources.tickoffer;
            this.pictureBox5.Location = new System.Drawing.Point(178, 192);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(15, 15);
            this.pictureBox5.TabIndex = 8;
            this.pictureBox5.TabStop = false;
            // 
            // pictureBox6
            // 
            this.pictureBox6.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox6.Image = global::YouTubeDownloader.Properties.Resources.tickoffer;
            this.pictureBox6.Location = new System.Drawing.Point(178, 216);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(15, 15);
            this.pictureBox6.TabIndex = 9;
            this.pictureBox6.TabStop = false;
            // 
            // lblFeature1
            // 
            this.lblFeature1.AutoSize = true;
            this.lblFeature1.BackColor = System.Drawing.Color.Transparent;
            this.lblFeature1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblFeature1.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
            this.lblFeature1.Location = new System.Drawing.Point(194, 143);
            this.lblFeature1.Name = "lblFeature1";
            this.lblFeature1.Size = new System.Drawing.Size(208, 16);
            this.lblFeature1.TabIndex = 10;
            this.lblFeature1.Text = "Set schedule to download video";
            // 
            // lblFeature2
            // 
            this.lblFeature2.AutoSize = true;
            this.lblFeature2.BackColor = System.Drawing.Color.Transparent;
            this.lblFeature2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblFeature2.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
            this.lblFeature2.Location = new System.Drawing.Point(194, 167);
            this.lblFeature2.Name = "lblFeature2";
            this.lblFeature2.Size = new System.Drawing.Size(190, 16);
            this.lblFeature2.TabIndex = 11;
            this.lblFeature2.Text = "No limit for multiple download";
            // 
            // lblFeature3
            // 
            this.lblFeature3.AutoSize = true;
            this.lblFeature3.BackColor = System.Drawing.Color.Transparent;
            this.lblFeature3.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblFeature3.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
            this.lblFeature3.Location = new System.Drawing.Point(194, 191);
            this.lblFeature3.Name = "lblFeature3";
            this.lblFeature3.Size = new System.Drawing.Size(164, 16);
            this.lblFeature3.TabIndex = 12;
            this.lblFeature3.Text = "Convert Video resolution";
            // 
            // lblFeature4
            // 
            this.lblFeature4.AutoSize = true;
            this.lblFeature4.BackColor = System.Drawing.Color.Transparent;
            this.lblFeature4.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblFeature4.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
            this.lblFeature4.Location = new System.Drawing.Point(194, 215);
            this.lblFeature4.Name = "lblFeature4";
            this.lblFeature4.Size = new System.Drawing.Size(142, 16);
            this.lblFeature4.TabIndex = 13;
            this.lblFeature4.Text = "Convert Video format";
            // 
            // lblBottomText
            // 
            this.lblBottomText.AutoSize = true;
            this.lblBottomText.BackColor = System.Drawing.Color.Transparent;
            this.lblBottomText.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblBottomText.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
            this.lblBottomText.Location = new System.Drawing.Point(153, 311);
            this.lblBottomText.Name = "lblBottomText";
            this.lblBottomText.Size = new System.Drawing.Size(110, 14);
            this.lblBottomText.TabIndex = 15;
            this.lblBottomText.Text = "Convert Video format";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(453, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(3, 333);
            this.label4.TabIndex = 19;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(3, 333);
            this.label3.TabIndex = 18;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(0, 333);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(456, 3);
            this.label2.TabIndex = 17;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(455, 3);
            this.label1.TabIndex = 16;
            // 
            // btnPurchase
            // 
            this.btnPurchase.ControlId = 0;
            this.btnPurchase.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPurchase.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings1.BottomBorderWidth = 0;
            borderSettings1.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings1.LeftBorderWidth = 0;
            borderSettings1.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings1.RightBorderWidth = 0;
            borderSettings1.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings1.TopBorderWidth = 0;
            this.btnPurchase.DisabledBorderSettings = borderSettings1;
            this.btnPurchase.DisabledFont = null;
            this.btnPurchase.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnPurchase.DisabledImage = null;
            this.btnPurchase.DownBackColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings2.BottomBorderWidth = 0;
            borderSettings2.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings2.LeftBorderWidth = 0;
            borderSettings2.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings2.RightBorderWidth = 0;
            borderSettings2.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings2.TopBorderWidth = 0;
            this.btnPurchase.DownBorderSettings = borderSettings2;
            this.btnPurchase.DownFont = null;
            this.btnPurchase.DownForecolor = System.Drawing.Color.Empty;
            this.btnPurchase.DownImage = null;
            this.btnPurchase.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings3.BottomBorderWidth = 0;
            borderSettings3.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings3.LeftBorderWidth = 0;
            borderSettings3.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings3.RightBorderWidth = 0;
            borderSettings3.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings3.TopBorderWidth = 0;
            this.btnPurchase.HoverBorderSettings = borderSettings3;
            this.btnPurchase.HoverFont = null;
            this.btnPurchase.HoverForecolor = System.Drawing.Color.Empty;
            this.btnPurchase.HoverImage = global::YouTubeDownloader.Properties.Resources.next_btn_offer_h;
            this.btnPurchase.LeftDisabledImage = null;
            this.btnPurchase.LeftDownImage = null;
            this.btnPurchase.LeftHoverImage = null;
            this.btnPurchase.LeftNormalImage = null;
            this.btnPurchase.Location = new System.Drawing.Point(180, 256);
            this.btnPurchase.Name = "btnPurchase";
            borderSettings4.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings4.BottomBorderWidth = 0;
            borderSettings4.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings4.LeftBorderWidth = 0;
            borderSettings4.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings4.RightBorderWidth = 0;
            borderSettings4.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings4.TopBorderWidth = 0;
            this.btnPurchase.NormalBorderSettings = borderSettings4;
            this.btnPurchase.NormalImage = global::YouTubeDownloader.Properties.Resources.next_btn_offer_n;
            this.btnPurchase.ResizableButton = false;
            this.btnPurchase.RightDisabledImage = null;
            this.btnPurchase.RightDownImage = null;
            this.btnPurchase.RightHoverImage = null;
            this.btnPurchase.RightNormalImage = null;
            this.btnPurchase.Size = new System.Drawing.Size(227, 43);
            this.btnPurchase.TabIndex = 14;
            this.btnPurchase.TextHeight = 0F;
            this.btnPurchase.TextLeft = 0F;
            this.btnPurchase.TextTop = 0F;
            this.btnPurchase.TextWidth = 0F;
            this.btnPurchase.ThreePartImage = false;
            this.btnPurchase.UseColorTransition = false;
            this.btnPurchase.UseCompatibleTextRendering = true;
            this.btnPurchase.UseDefaultAppearance = false;
            this.btnPurchase.UseTextHeight = false;
            this.btnPurchase.UseTextLeft = false;
            this.btnPurchase.UseTextTop = false;
            this.btnPurchase.UseTextWidth = false;
            this.btnPurchase.UseVisualStyleBackColor = true;
            this.btnPurchase.WrapText = false;
            this.btnPurchase.Click += new System.EventHandler(this.btnPurchase_Click);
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
            this.btnClose.DownImage = global::YouTubeDownloader.Properties.Resources.close_btn_h;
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
            this.btnClose.HoverImage = global::YouTubeDownloader.Properties.Resources.close_btn_h;
            this.btnClose.LeftDisabledImage = null;
            this.btnClose.LeftDownImage = null;
            this.btnClose.LeftHoverImage = null;
            this.btnClose.LeftNormalImage = null;
            this.btnClose.Location = new System.Drawing.Point(426, 3);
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
            this.btnClose.NormalImage = global::YouTubeDownloader.Properties.Resources.close_btn_n;
            this.btnClose.ResizableButton = false;
            this.btnClose.RightDisabledImage = null;
            this.btnClose.RightDownImage = null;
            this.btnClose.RightHoverImage = null;
            this.btnClose.RightNormalImage = null;
            this.btnClose.Size = new System.Drawing.Size(21, 13);
            this.btnClose.TabIndex = 5;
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
            // frmOffer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.ClientSize = new System.Drawing.Size(456, 336);
            this.ControlBox = false;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblBottomText);
            this.Controls.Add(this.btnPurchase);
            this.Controls.Add(this.lblFeature4);
            this.Controls.Add(this.lblFeature3);
            this.Controls.Add(this.lblFeature2);
            this.Controls.Add(this.lblFeature1);
            this.Controls.Add(this.pictureBox6);
            this.Controls.Add(this.pictureBox5);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.lblProductSubHeading);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOffer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmPendingDownload";
            this.Load += new System.EventHandler(this.frmOffer_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label lblOfferHeading;
        private System.Windows.Forms.Label lblProduct;
        private System.Windows.Forms.Label lblProductSubHeading;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.Label lblFeature1;
        private System.Windows.Forms.Label lblFeature2;
        private System.Windows.Forms.Label lblFeature3;
        private System.Windows.Forms.Label lblFeature4;
        private Button3State btnPurchase;
        private System.Windows.Forms.Label lblBottomText;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private Button3State btnClose;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
