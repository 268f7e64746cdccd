namespace YouTubeDownloader
{
  partial class frmSearchVideo
  {
    private System.ComponentModel.IContainer components = null;

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.btnSearch = new System.Windows.Forms.Button();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.webBrowser1 = new System.Windows.Forms.WebBrowser();
      this.webBrowser2 = new System.Windows.Forms.WebBrowser();
      this.timer1 = new System.Windows.Forms.Timer(this.components);
      this.bgSearchVideo = new System.ComponentModel.BackgroundWorker();
      this.webBrowser3 = new System.Windows.Forms.WebBrowser();
      this.label1 = new System.Windows.Forms.Label();
      this.pnlProgress = new System.Windows.Forms.Panel();
      this.pProgressContainer = new System.Windows.Forms.Panel();
      this.lblProcessingText = new System.Windows.Forms.Label();
      this.pBar = new System.Windows.Forms.ProgressBar();
      this.pnlViewNow = new System.Windows.Forms.Panel();
      this.wbPlayNow = new System.Windows.Forms.WebBrowser();
      this.btnDownload = new System.Windows.Forms.Button();
      this.btnBack = new System.Windows.Forms.Button();
      this.pnlProgress.SuspendLayout();
      this.pProgressContainer.SuspendLayout();
      this.pnlViewNow.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnSearch
      // 
      this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnSearch.Enabled = false;
      this.btnSearch.Location = new System.Drawing.Point(575, 10);
      this.btnSearch.Name = "btnSearch";
      this.btnSearch.Size = new System.Drawing.Size(75, 23);
      this.btnSearch.TabIndex = 0;
      this.btnSearch.Text = "Search";
      this.btnSearch.UseVisualStyleBackColor = true;
      this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
      // 
      // textBox1
      // 
      this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.textBox1.Location = new System.Drawing.Point(8, 11);
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new System.Drawing.Size(562, 21);
      this.textBox1.TabIndex = 1;
      // 
      // webBrowser1
      // 
      this.webBrowser1.AllowWebBrowserDrop = false;
      this.webBrowser1.CausesValidation = false;
      this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
      this.webBrowser1.Location = new System.Drawing.Point(8, 607);
      this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
      this.webBrowser1.Name = "webBrowser1";
      this.webBrowser1.ScriptErrorsSuppressed = true;
      this.webBrowser1.Size = new System.Drawing.Size(507, 395);
      this.webBrowser1.TabIndex = 2;
      this.webBrowser1.Visible = false;
      this.webBrowser1.WebBrowserShortcutsEnabled = false;
      // 
      // webBrowser2
      // 
      this.webBrowser2.AllowWebBrowserDrop = false;
      this.webBrowser2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.webBrowser2.CausesValidation = false;
      this.webBrowser2.IsWebBrowserContextMenuEnabled = false;
      this.webBrowser2.Location = new System.Drawing.Point(9, 43);
      this.webBrowser2.MinimumSize = new System.Drawing.Size(20, 20);
      this.webBrowser2.Name = "webBrowser2";
      this.webBrowser2.ScriptErrorsSuppressed = true;
      this.webBrowser2.Size = new System.Drawing.Size(480, 469);
      this.webBrowser2.TabIndex = 5;
      this.webBrowser2.WebBrowserShortcutsEnabled = false;
      this.webBrowser2.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser2_Navigating);
      // 
      // timer1
      // 
      this.timer1.Interval = 1000;
      this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
      // 
      // bgSearchVideo
      // 
      this.bgSearchVideo.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgSearchVideo_DoWork);
      this.bgSearchVideo.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgSearchVideo_RunWorkerCompleted);
      // 
      // webBrowser3
      // 
      this.webBrowser3.AllowWebBrowserDrop = false;
      this.webBrowser3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.webBrowser3.CausesValidation = false;
      this.webBrowser3.IsWebBrowserContextMenuEnabled = false;
      this.webBrowser3.Location = new System.Drawing.Point(490, 43);
      this.webBrowser3.MinimumSize = new System.Drawing.Size(160, 620);
      this.webBrowser3.Name = "webBrowser3";
      this.webBrowser3.ScriptErrorsSuppressed = true;
      this.webBrowser3.ScrollBarsEnabled = false;
      this.webBrowser3.Size = new System.Drawing.Size(160, 620);
      this.webBrowser3.TabIndex = 6;
      this.webBrowser3.WebBrowserShortcutsEnabled = false;
      // 
      // label1
      // 
      this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.label1.BackColor = System.Drawing.Color.White;
      this.label1.Location = new System.Drawing.Point(8, 42);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(641, 470);
      this.label1.TabIndex = 7;
      this.label1.Text = "label1";
      // 
      // pnlProgress
      // 
      this.pnlProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.pnlProgress.Controls.Add(this.pProgressContainer);
      this.pnlProgress.Location = new System.Drawing.Point(0, 42);
      this.pnlProgress.Name = "pnlProgress";
      this.pnlProgress.Size = new System.Drawing.Size(658, 480);
      this.pnlProgress.TabIndex = 16;
      this.pnlProgress.Resize += new System.EventHandler(this.pnlProgress_Resize);
      // 
      // pProgressContainer
      // 
      this.pProgressContainer.Controls.Add(this.lblProcessingText);
      this.pProgressContainer.Controls.Add(this.pBar);
      this.pProgressContainer.Location = new System.Drawing.Point(9, 190);
      this.pProgressContainer.Name = "pProgressContainer";
      this.pProgressContainer.Size = new System.Drawing.Size(641, 100);
      this.pProgressContainer.TabIndex = 17;
      // 
      // lblProcessingText
      // 
      this.lblProcessingText.BackColor = System.Drawing.Color.Transparent;
      this.lblProcessingText.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.lblProcessingText.Location = new System.Drawing.Point(8, 27);
      this.lblProcessingText.Name = "lblProcessingText";
      this.lblProcessingText.Size = new System.Drawing.Size(625, 19);
      this.lblProcessingText.TabIndex = 14;
      this.lblProcessingText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // pBar
      // 
      this.pBar.Location = new System.Drawing.Point(148, 51);
      this.pBar.MarqueeAnimationSpeed = 20;
      this.pBar.Name = "pBar";
      this.pBar.Size = new System.Drawing.Size(351, 23);
      this.pBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
      this.pBar.TabIndex = 13;
      // 
      // pnlViewNow
      // 
      this.pnlViewNow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.pnlViewNow.Controls.Add(this.btnBack);
      this.pnlViewNow.Controls.Add(this.btnDownload);
      this.pnlViewNow.Controls.Add(this.wbPlayNow);
      this.pnlViewNow.Location = new System.Drawing.Point(0, 0);
      this.pnlViewNow.Name = "pnlViewNow";
      this.pnlViewNow.Size = new System.Drawing.Size(658, 522);
      this.pnlViewNow.TabIndex = 17;
      this.pnlViewNow.Visible = false;
      // 
      // wbPlayNow
      // 
      this.wbPlayNow.AllowWebBrowserDrop = false;
      this.wbPlayNow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.wbPlayNow.CausesValidation = false;
      this.wbPlayNow.IsWebBrowserContextMenuEnabled = false;
      this.wbPlayNow.Location = new System.Drawing.Point(5, 5);
      this.wbPlayNow.MinimumSize = new System.Drawing.Size(20, 20);
      this.wbPlayNow.Name = "wbPlayNow";
      this.wbPlayNow.ScriptErrorsSuppressed = true;
      this.wbPlayNow.Size = new System.Drawing.Size(650, 456);
      this.wbPlayNow.TabIndex = 6;
      this.wbPlayNow.WebBrowserShortcutsEnabled = false;
      // 
      // btnDownload
      // 
      this.btnDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDownload.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
      this.btnDownload.ForeColor = System.Drawing.Color.FromArgb(64, 0, 0);
      this.btnDownload.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.btnDownload.Location = new System.Drawing.Point(482, 472);
      this.btnDownload.Name = "btnDownload";
      this.btnDownload.Size = new System.Drawing.Size(165, 40);
      this.btnDownload.TabIndex = 7;
      this.btnDownload.Text = "Download This Video";
      this.btnDownload.UseVisualStyleBackColor = true;
      this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
      // 
      // btnBack
      // 
      this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnBack.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
      this.btnBack.ForeColor = System.Drawing.Color.FromArgb(64, 0, 0);
      this.btnBack.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.btnBack.Location = new System.Drawing.Point(6, 472);
      this.btnBack.Name = "btnBack";
      this.btnBack.Size = new System.Drawing.Size(96, 40);
      this.btnBack.TabIndex = 8;
      this.btnBack.Text = "Back";
      this.btnBack.UseVisualStyleBackColor = true;
      this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
      // 
      // frmSearchVideo
      // 
      this.AcceptButton = this.btnSearch;
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.ClientSize = new System.Drawing.Size(658, 522);
      this.Controls.Add(this.pnlViewNow);
      this.Controls.Add(this.webBrowser3);
      this.Controls.Add(this.webBrowser1);
      this.Controls.Add(this.webBrowser2);
      this.Controls.Add(this.textBox1);
      this.Controls.Add(this.btnSearch);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.pnlProgress);
      this.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MinimizeBox = false;
      this.Name = "frmSearchVideo";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "Search Video";
      this.Load += new System.EventHandler(this.frmSearchVideo_Load);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSearchVideo_FormClosing);
      this.pnlProgress.ResumeLayout(false);
      this.pProgressContainer.ResumeLayout(false);
      this.pnlViewNow.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Button btnSearch;
    private System.Windows.Forms.TextBox textBox1;
    private System.Windows.Forms.WebBrowser webBrowser1;
    private System.Windows.Forms.WebBrowser webBrowser2;
    private System.Windows.Forms.Timer timer1;
    private System.ComponentModel.BackgroundWorker bgSearchVideo;
    private System.Windows.Forms.WebBrowser webBrowser3;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Panel pnlProgress;
    private System.Windows.Forms.Panel pProgressContainer;
    private System.Windows.Forms.ProgressBar pBar;
    private System.Windows.Forms.Label lblProcessingText;
    private System.Windows.Forms.Panel pnlViewNow;
    private System.Windows.Forms.WebBrowser wbPlayNow;
    private System.Windows.Forms.Button btnDownload;
    private System.Windows.Forms.Button btnBack;
  }
}
