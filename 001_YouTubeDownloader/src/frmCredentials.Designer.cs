using System.ComponentModel;
namespace YouTubeDownloader
{
    partial class frmCredentials
    {
        private IContainer components = null;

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
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCredentials));
            BorderSettings disabledBorderSettings = new BorderSettings();
            BorderSettings downBorderSettings = new BorderSettings();
            BorderSettings hoverBorderSettings = new BorderSettings();
            BorderSettings normalBorderSettings = new BorderSettings();
            lblSubheading = new System.Windows.Forms.Label();
            txtUser = new System.Windows.Forms.TextBox();
            pMainHeaderBg = new System.Windows.Forms.PictureBox();
            lblMainHeading = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            label6 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            lblUsername = new System.Windows.Forms.Label();
            lblPassword = new System.Windows.Forms.Label();
            txtpassword = new System.Windows.Forms.TextBox();
            btnSave = new System.Windows.Forms.Button();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            panel1 = new System.Windows.Forms.Panel();
            btnClose = new Button3State();
            ((System.ComponentModel.ISupportInitialize)(pMainHeaderBg)).BeginInit();
            pMainHeaderBg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // lblSubheading
            // 
            lblSubheading.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            lblSubheading.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            lblSubheading.Location = new System.Drawing.Point(73, 52);
            lblSubheading.Margin = new System.Windows.Forms.Padding(0);
            lblSubheading.Name = "lblSubheading";
            lblSubheading.Size = new System.Drawing.Size(249, 36);
            lblSubheading.TabIndex = 1;
            lblSubheading.Text = "This video require login to Youtube";
            // 
            // txtUser
            // 
            txtUser.Location = new System.Drawing.Point(96, 14);
            txtUser.Name = "txtUser";
            txtUser.Size = new System.Drawing.Size(204, 21);
            txtUser.TabIndex = 0;
            // 
            // pMainHeaderBg
            // 
            pMainHeaderBg.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pMainHeaderBg.BackgroundImage")));
            pMainHeaderBg.Controls.Add(lblMainHeading);
            pMainHeaderBg.Location = new System.Drawing.Point(3, -24);
            pMainHeaderBg.Name = "pMainHeaderBg";
            pMainHeaderBg.Size = new System.Drawing.Size(333, 62);
            pMainHeaderBg.TabIndex = 3;
            pMainHeaderBg.TabStop = false;
            // 
            // lblMainHeading
            // 
            lblMainHeading.BackColor = System.Drawing.Color.Transparent;
            lblMainHeading.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            lblMainHeading.Location = new System.Drawing.Point(6, 29);
            lblMainHeading.Name = "lblMainHeading";
            lblMainHeading.Size = new System.Drawing.Size(211, 28);
            lblMainHeading.TabIndex = 13;
            lblMainHeading.Text = "Enter Youtube Credentials";
            lblMainHeading.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            label3.Location = new System.Drawing.Point(56, 150);
            label3.Margin = new System.Windows.Forms.Padding(0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(0, 15);
            label3.TabIndex = 5;
            // 
            // label6
            // 
            label6.BackColor = System.Drawing.Color.Black;
            label6.Location = new System.Drawing.Point(336, 0);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(3, 333);
            label6.TabIndex = 26;
            // 
            // label7
            // 
            label7.BackColor = System.Drawing.Color.Black;
            label7.Location = new System.Drawing.Point(0, 0);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(3, 333);
            label7.TabIndex = 25;
            // 
            // label9
            // 
            label9.BackColor = System.Drawing.Color.Black;
            label9.Location = new System.Drawing.Point(0, 233);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(456, 3);
            label9.TabIndex = 24;
            // 
            // label10
            // 
            label10.BackColor = System.Drawing.Color.Black;
            label10.Location = new System.Drawing.Point(0, 0);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(455, 3);
            label10.TabIndex = 23;
            // 
            // lblUsername
            // 
            lblUsername.AutoSize = true;
            lblUsername.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            lblUsername.Location = new System.Drawing.Point(8, 16);
            lblUsername.Margin = new System.Windows.Forms.Padding(0);
            lblUsername.Name = "lblUsername";
            lblUsername.Size = new System.Drawing.Size(77, 16);
            lblUsername.TabIndex = 28;
            lblUsername.Text = "User Name";
            // 
            // lblPassword
            // 
            lblPassword.AutoSize = true;
            lblPassword.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            lblPassword.Location = new System.Drawing.Point(8, 48);
            lblPassword.Margin = new System.Windows.Forms.Padding(0);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new System.Drawing.Size(69, 16);
            lblPassword.TabIndex = 30;
            lblPassword.Text = "Password";
            // 
            // txtpassword
            // 
            txtpassword.Location = new System.Drawing.Point(96, 46);
            txtpassword.Name = "txtpassword";
            txtpassword.PasswordChar = '*';
            txtpassword.Size = new System.Drawing.Size(204, 21);
            txtpassword.TabIndex = 1;
            // 
            // btnSave
            // 
            btnSave.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            btnSave.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            btnSave.Location = new System.Drawing.Point(223, 188);
            btnSave.Name = "btnSave";
            btnSave.Size = new System.Drawing.Size(103, 33);
            btnSave.TabIndex = 2;
            btnSave.Text = "Login";
            btnSave.UseVisualStyleBackColor = true;
            btnSave.Click += new System.EventHandler(btnSave_Click);
            // 
            // pictureBox1
            // 
            pictureBox1.Image = YouTubeDownloader.Properties.Resources.youtube;
            pictureBox1.Location = new System.Drawing.Point(14, 46);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(57, 30);
            pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            pictureBox1.TabIndex = 33;
            pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            panel1.Controls.Add(lblUsername);
            panel1.Controls.Add(txtUser);
            panel1.Controls.Add(txtpassword);
            panel1.Controls.Add(lblPassword);
            panel1.Location = new System.Drawing.Point(13, 90);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(313, 85);
            panel1.TabIndex = 34;
            // 
            // btnClose
            // 
            btnClose.ControlId = 0;
            btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            btnClose.DisabledBackColor = System.Drawing.Color.Empty;
            disabledBorderSettings.BottomBorderColor = System.Drawing.Color.Empty;
            disabledBorderSettings.BottomBorderWidth = 0;
            disabledBorderSettings.LeftBorderColor = System.Drawing.Color.Empty;
            disabledBorderSettings.LeftBorderWidth = 0;
            disabledBorderSettings.RightBorderColor = System.Drawing.Color.Empty;
            disabledBorderSettings.RightBorderWidth = 0;
            disabledBorderSettings.TopBorderColor = System.Drawing.Color.Empty;
            disabledBorderSettings.TopBorderWidth = 0;
            btnClose.DisabledBorderSettings = disabledBorderSettings;
            btnClose.DisabledFont = null;
            btnClose.DisabledForecolor = System.Drawing.Color.Empty;
            btnClose.DisabledImage = null;
            btnClose.DownBackColor = System.Drawing.Color.Empty;
            downBorderSettings.BottomBorderColor = System.Drawing.Color.Empty;
            downBorderSettings.BottomBorderWidth = 0;
            downBorderSettings.LeftBorderColor = System.Drawing.Color.Empty;
            downBorderSettings.LeftBorderWidth = 0;
            downBorderSettings.RightBorderColor = System.Drawing.Color.Empty;
            downBorderSettings.RightBorderWidth = 0;
            downBorderSettings.TopBorderColor = System.Drawing.Color.Empty;
            downBorderSettings.TopBorderWidth = 0;
            btnClose.DownBorderSettings = downBorderSettings;
            btnClose.DownFont = null;
            btnClose.DownForecolor = System.Drawing.Color.Empty;
            btnClose.DownImage = YouTubeDownloader.Properties.Resources.close_btn_h;
            btnClose.HoverBackColor = System.Drawing.Color.Empty;
            hoverBorderSettings.BottomBorderColor = System.Drawing.Color.Empty;
            hoverBorderSettings.BottomBorderWidth = 0;
            hoverBorderSettings.LeftBorderColor = System.Drawing.Color.Empty;
            hoverBorderSettings.LeftBorderWidth = 0;
            hoverBorderSettings.RightBorderColor = System.Drawing.Color.Empty;
            hoverBorderSettings.RightBorderWidth = 0;
            hoverBorderSettings.TopBorderColor = System.Drawing.Color.Empty;
            hoverBorderSettings.TopBorderWidth = 0;
            btnClose.HoverBorderSettings = hoverBorderSettings;
            btnClose.HoverFont = null;
            btnClose.HoverForecolor = System.Drawing.Color.Empty;
            btnClose.HoverImage = YouTubeDownloader.Properties.Resources.close_btn_h;
            btnClose.LeftDisabledImage = null;
            btnClose.LeftDownImage = null;
            btnClose.LeftHoverImage = null;
            btnClose.LeftNormalImage = null;
            btnClose.Location = new System.Drawing.Point(306, 8);
            btnClose.Name = "btnClose";
            normalBorderSettings.BottomBorderColor = System.Drawing.Color.Empty;
            normalBorderSettings.BottomBorderWidth = 0;
            normalBorderSettings.LeftBorderColor = System.Drawing.Color.Empty;
            normalBorderSettings.LeftBorderWidth = 0;
            normalBorderSettings.RightBorderColor = System.Drawing.Color.Empty;
            normalBorderSettings.RightBorderWidth = 0;
            normalBorderSettings.TopBorderColor = System.Drawing.Color.Empty;
            normalBorderSettings.TopBorderWidth = 0;
            btnClose.NormalBorderSettings = normalBorderSettings;
            btnClose.NormalImage = YouTubeDownloader.Properties.Resources.close_btn_n;
            btnClose.ResizableButton = false;
            btnClose.RightDisabledImage = null;
            btnClose.RightDownImage = null;
            btnClose.RightHoverImage = null;
            btnClose.RightNormalImage = null;
            btnClose.Size = new System.Drawing.Size(21, 13);
            btnClose.TabIndex = 3;
            btnClose.TextHeight = 0F;
            btnClose.TextLeft = 0F;
            btnClose.TextTop = 0F;
            btnClose.TextWidth = 0F;
            btnClose.ThreePartImage = false;
            btnClose.UseColorTransition = false;
            btnClose.UseCompatibleTextRendering = true;
            btnClose.UseDefaultAppearance = false;
            btnClose.UseTextHeight = false;
            btnClose.UseTextLeft = false;
            btnClose.UseTextTop = false;
            btnClose.UseTextWidth = false;
            btnClose.UseVisualStyleBackColor = true;
            btnClose.WrapText = false;
            btnClose.Click += new System.EventHandler(btnCancel_Click);
            // 
            // frmCredentials
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(339, 236);
            Controls.Add(btnClose);
            Controls.Add(panel1);
            Controls.Add(pictureBox1);
            Controls.Add(btnSave);
            Controls.Add(lblSubheading);
            Controls.Add(label6);
            Controls.Add(label7);
            Controls.Add(label9);
            Controls.Add(label10);
            Controls.Add(label3);
            Controls.Add(pMainHeaderBg);
            DoubleBuffered = true;
            Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmCredentials";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Register Now";
            Load += new System.EventHandler(frmCredentials_Load);
            ((System.ComponentModel.ISupportInitialize)(pMainHeaderBg)).EndInit();
            pMainHeaderBg.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label lblSubheading;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.PictureBox pMainHeaderBg;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblMainHeading;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtpassword;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private Button3State btnClose;
    }
}
