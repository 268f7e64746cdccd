namespace YouTubeDownloader
{
    partial class frmComboOffer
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
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.picBack = new System.Windows.Forms.PictureBox();
            this.tmrLoad = new System.Windows.Forms.Timer(this.components);
            this.btnClose = new Button3State();
            this.btnPurchase = new Button3State();
            ((System.ComponentModel.ISupportInitialize)(this.picBack)).BeginInit();
            this.SuspendLayout();
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.FromArgb(52, 62, 73);
            this.label6.Location = new System.Drawing.Point(399, 26);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(1, 533);
            this.label6.TabIndex = 35;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.FromArgb(52, 62, 73);
            this.label7.Location = new System.Drawing.Point(0, 26);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(1, 533);
            this.label7.TabIndex = 34;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.FromArgb(52, 62, 73);
            this.label9.Location = new System.Drawing.Point(0, 554);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(400, 1);
            this.label9.TabIndex = 33;
            // 
            // picBack
            // 
            this.picBack.BackColor = System.Drawing.Color.DarkGray;
            this.picBack.Image = global::YouTubeDownloader.Properties.Resources.Special_FestivalOffer1_bg;
            this.picBack.Location = new System.Drawing.Point(0, 0);
            this.picBack.Margin = new System.Windows.Forms.Padding(0);
            this.picBack.Name = "picBack";
            this.picBack.Size = new System.Drawing.Size(400, 555);
            this.picBack.TabIndex = 38;
            this.picBack.TabStop = false;
            // 
            // tmrLoad
            // 
            this.tmrLoad.Tick += new System.EventHandler(this.tmrLoad_Tick);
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
            this.btnClose.DownImage = null;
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
            this.btnClose.HoverImage = global::YouTubeDownloader.Properties.Resources.close_newnag_h;
            this.btnClose.LeftDisabledImage = null;
            this.btnClose.LeftDownImage = null;
            this.btnClose.LeftHoverImage = null;
            this.btnClose.LeftNormalImage = null;
            this.btnClose.Location = new System.Drawing.Point(374, 5);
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
            this.btnClose.NormalImage = global::YouTubeDownloader.Properties.Resources.close_newnag_n;
            this.btnClose.ResizableButton = false;
            this.btnClose.RightDisabledImage = null;
            this.btnClose.RightDownImage = null;
            this.btnClose.RightHoverImage = null;
            this.btnClose.RightNormalImage = null;
            this.btnClose.Size = new System.Drawing.Size(18, 18);
            this.btnClose.TabIndex = 39;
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
            this.btnPurchase.BackColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.btnPurchase.ControlId = 0;
            this.btnPurchase.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPurchase.DisabledBackColor = System.Drawing.Color.Empty;
            borderSettings5.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings5.BottomBorderWidth = 0;
            borderSettings5.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings5.LeftBorderWidth = 0;
            borderSettings5.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings5.RightBorderWidth = 0;
            borderSettings5.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings5.TopBorderWidth = 0;
            this.btnPurchase.DisabledBorderSettings = borderSettings5;
            this.btnPurchase.DisabledFont = null;
            this.btnPurchase.DisabledForecolor = System.Drawing.Color.Empty;
            this.btnPurchase.DisabledImage = null;
            this.btnPurchase.DownBackColor = System.Drawing.Color.Empty;
            borderSettings6.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings6.BottomBorderWidth = 0;
            borderSettings6.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings6.LeftBorderWidth = 0;
            borderSettings6.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings6.RightBorderWidth = 0;
            borderSettings6.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings6.TopBorderWidth = 0;
            this.btnPurchase.DownBorderSettings = borderSettings6;
            this.btnPurchase.DownFont = null;
            this.btnPurchase.DownForecolor = System.Drawing.Color.Empty;
            this.btnPurchase.DownImage = null;
            this.btnPurchase.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnPurchase.ForeColor = System.Drawing.Color.White;
            this.btnPurchase.HoverBackColor = System.Drawing.Color.Empty;
            borderSettings7.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings7.BottomBorderWidth = 0;
            borderSettings7.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings7.LeftBorderWidth = 0;
            borderSettings7.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings7.RightBorderWidth = 0;
            borderSettings7.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings7.TopBorderWidth = 0;
            this.btnPurchase.HoverBorderSettings = borderSettings7;
            this.btnPurchase.HoverFont = null;
            this.btnPurchase.HoverForecolor = System.Drawing.Color.Empty;
            this.btnPurchase.HoverImage = global::YouTubeDownloader.Properties.Resources.buy_with_discount_h;
            this.btnPurchase.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnPurchase.LeftDisabledImage = null;
            this.btnPurchase.LeftDownImage = null;
            this.btnPurchase.LeftHoverImage = null;
            this.btnPurchase.LeftNormalImage = null;
            this.btnPurchase.Location = new System.Drawing.Point(90, 412);
            this.btnPurchase.Name = "btnPurchase";
            borderSettings8.BottomBorderColor = System.Drawing.Color.Empty;
            borderSettings8.BottomBorderWidth = 0;
            borderSettings8.LeftBorderColor = System.Drawing.Color.Empty;
            borderSettings8.LeftBorderWidth = 0;
            borderSettings8.RightBorderColor = System.Drawing.Color.Empty;
            borderSettings8.RightBorderWidth = 0;
            borderSettings8.TopBorderColor = System.Drawing.Color.Empty;
            borderSettings8.TopBorderWidth = 0;
            this.btnPurchase.NormalBorderSettings = borderSettings8;
            this.btnPurchase.NormalImage = global::YouTubeDownloader.Properties.Resources.buy_with_discount_n;
            this.btnPurchase.ResizableButton = false;
            this.btnPurchase.RightDisabledImage = null;
            this.btnPurchase.RightDownImage = null;
            this.btnPurchase.RightHoverImage = null;
            this.btnPurchase.RightNormalImage = null;
            this.btnPurchase.Size = new System.Drawing.Size(221, 44);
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
            // frmComboOffer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(400, 555);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnPurchase);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.picBack);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmComboOffer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Free Key";
            this.Load += new System.EventHandler(this.frmComboOffer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picBack)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private Button3State btnPurchase;
        private System.Windows.Forms.PictureBox picBack;
        private Button3State btnClose;
        private System.Windows.Forms.Timer tmrLoad;
    }
}
