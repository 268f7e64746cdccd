namespace YouTubeDownloader
{
    partial class frmUpdated
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblMainHeading;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.PictureBox pMainHeaderBg;
        private System.Windows.Forms.Label lblSubHeading;
        private System.Windows.Forms.Label lblMessage2;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblUpdateText;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label lblUpdateText2;

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUpdated));
            this.label6 = new System.Windows.Forms.Label();
            this.lblMainHeading = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.pMainHeaderBg = new System.Windows.Forms.PictureBox();
            this.lblSubHeading = new System.Windows.Forms.Label();
            this.lblMessage2 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblUpdateText = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblUpdateText2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pMainHeaderBg)).BeginInit();
            this.pMainHeaderBg.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Black;
            this.label6.Location = new System.Drawing.Point(428, 2);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(3, 333);
            this.label6.TabIndex = 32;
            // 
            // lblMainHeading
            // 
            this.lblMainHeading.BackColor = System.Drawing.Color.Transparent;
            this.lblMainHeading.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblMainHeading.Location = new System.Drawing.Point(11, 6);
            this.lblMainHeading.Name = "lblMainHeading";
            this.lblMainHeading.Size = new System.Drawing.Size(411, 46);
            this.lblMainHeading.TabIndex = 13;
            this.lblMainHeading.Text = "Fast Video Downloader";
            this.lblMainHeading.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(0, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(3, 333);
            this.label7.TabIndex = 31;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Black;
            this.label9.Location = new System.Drawing.Point(2, 206);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(526, 3);
            this.label9.TabIndex = 30;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(0, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(525, 3);
            this.label10.TabIndex = 29;
            // 
            // pMainHeaderBg
            // 
            this.pMainHeaderBg.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pMainHeaderBg.BackgroundImage")));
            this.pMainHeaderBg.Controls.Add(this.lblMainHeading);
            this.pMainHeaderBg.Controls.Add(this.lblSubHeading);
            this.pMainHeaderBg.Controls.Add(this.lblMessage2);
            this.pMainHeaderBg.Location = new System.Drawing.Point(0, 0);
            this.pMainHeaderBg.Name = "pMainHeaderBg";
            this.pMainHeaderBg.Size = new System.Drawing.Size(428, 60);
            this.pMainHeaderBg.TabIndex = 28;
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
            this.lblMessage2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(2)))), ((int)(((byte)(2)))));
            this.lblMessage2.Location = new System.Drawing.Point(165, 33);
            this.lblMessage2.Name = "lblMessage2";
            this.lblMessage2.Size = new System.Drawing.Size(0, 15);
            this.lblMessage2.TabIndex = 25;
            this.lblMessage2.Visible = false;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(178, 166);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 28);
            this.btnClose.TabIndex = 34;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblUpdateText
            // 
            this.lblUpdateText.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblUpdateText.Location = new System.Drawing.Point(3, 0);
            this.lblUpdateText.Name = "lblUpdateText";
            this.lblUpdateText.Size = new System.Drawing.Size(420, 25);
            this.lblUpdateText.TabIndex = 35;
            this.lblUpdateText.Text = "{0} is successfully updated to";
            this.lblUpdateText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.lblUpdateText);
            this.flowLayoutPanel1.Controls.Add(this.lblUpdateText2);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 89);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(425, 58);
            this.flowLayoutPanel1.TabIndex = 36;
            // 
            // lblUpdateText2
            // 
            this.lblUpdateText2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblUpdateText2.Location = new System.Drawing.Point(3, 25);
            this.lblUpdateText2.Name = "lblUpdateText2";
            this.lblUpdateText2.Size = new System.Drawing.Size(420, 25);
            this.lblUpdateText2.TabIndex = 36;
            this.lblUpdateText2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmUpdated
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(431, 209);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.pMainHeaderBg);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUpdated";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmUpdated";
            ((System.ComponentModel.ISupportInitialize)(this.pMainHeaderBg)).EndInit();
            this.pMainHeaderBg.ResumeLayout(false);
            this.pMainHeaderBg.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
