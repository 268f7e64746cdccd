/*
 * Upgrade prompt shown as a fixed 747x413 borderless dialog that compares the current version with
 * the full version over a background image. The constructor first builds the designer layout, then
 * replaces every caption with a localized resource string, copies each caption into a tooltip and
 * shrinks chosen fonts for some language codes. On load the dialog is placed relative to
 * Program.oFrmMain. Upgrade Now opens a purchase URL with tracking parameters, while Close and
 * Continue both just close the dialog; handler failures are written to Program.oErrorLog.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using YouTubeDownloader.Properties;

namespace YouTubeDownloader
{
	public class frmRegisterNag1 : Form
	{
		/// <summary>
		/// Drawn behind every other control, because InitializeComponent adds it to Controls last,
		/// so it sits at the bottom of the z-order.
		/// </summary>
		private PictureBox picBack;
		private Button3State btnClose;
		private Button3State btnUpgradeNow;
		private Button3State btnContinue;
		private Label lblHeading;
		private Label lblSubHeading;
		private Label lblFeatureHeading;
		private Label lblFullversion;
		private Label lblPoint1;
		private Label lblPoint2;
		private Label lblPoint3;
		private Label lblPoint4;
		private Label lblPoint5;
		private Label lblPoint6;
		private Label lblPoint7;
		private Label lblPoint10;
		private Label lblPoint8;
		private Label lblPoint9;
		private Label lblMoneyback;
		private Label lblRefund;
		private Label lblRecommended;
		private Label lblCurrentVersion;
		/// <summary>
		/// Created with the components container, so Dispose releases it along with that container.
		/// </summary>
		private ToolTip toolTip1;
		
		private System.ComponentModel.IContainer components;
		
		public frmRegisterNag1()
		{
			// Must run first: every label, button and the tooltip used below are created here.
			InitializeComponent();
			
			// Any exception in this block is swallowed, so one failing step leaves all later
			// captions, tooltips and font changes at their designer values.
			try
			{
				lblHeading.Text = Resources.Registernag1_LimitedFeature;
				// The resource text is a format string, so stray braces in a translation throw
				// FormatException and stop the remaining assignments.
				lblSubHeading.Text = string.Format(Resources.Registernag2_Featureheading, Program.sProductFullName);
				lblFeatureHeading.Text = Resources.Registernag1_Featureheading;
				lblPoint1.Text = Resources.Registernag1_Point1;
				lblPoint2.Text = Resources.Registernag1_Point2;
				lblPoint3.Text = Resources.Registernag1_Point3;
				lblPoint4.Text = Resources.Registernag1_Point4;
				lblPoint5.Text = Resources.Registernag1_Point5;
				lblPoint6.Text = Resources.Registernag1_Point6;
				lblPoint7.Text = Resources.Registernag1_Point7;
				lblPoint8.Text = Resources.RegisterNag_DownloadSubtitle;
				lblPoint9.Text = Resources.Registernag1_Point9;
				lblPoint10.Text = Resources.RegisterNag_ScreenRecording;
				lblFullversion.Text = Resources.Registernag1_fullversion;
				lblCurrentVersion.Text = Resources.Registernag1_currentversion;
				btnUpgradeNow.Text = Resources.Registernag1_Upgradenow;
				btnContinue.Text = Resources.Registernag1_continue;
				lblRecommended.Text = Resources.Registernag1_recommended;
				lblMoneyback.Text = Resources.Registernag1_Moneyback;
				lblRefund.Text = Resources.Registernag1_refund;
				
				// Each tooltip repeats the caption so that text cut off by the fixed label sizes
				// can still be read in full.
				toolTip1.SetToolTip(lblHeading, lblHeading.Text);
				toolTip1.SetToolTip(lblSubHeading, lblSubHeading.Text);
				// Labels render a doubled "&&" as a single "&", but tooltips show raw text, so the
				// pair is collapsed here to match what the label displays.
				toolTip1.SetToolTip(lblFeatureHeading, lblFeatureHeading.Text.Replace("&&", "&"));
				toolTip1.SetToolTip(lblPoint1, lblPoint1.Text);
				toolTip1.SetToolTip(lblPoint2, lblPoint2.Text);
				toolTip1.SetToolTip(lblPoint3, lblPoint3.Text);
				toolTip1.SetToolTip(lblPoint4, lblPoint4.Text.Replace("&&", "&"));
				toolTip1.SetToolTip(lblPoint5, lblPoint5.Text);
				toolTip1.SetToolTip(lblPoint6, lblPoint6.Text);
				toolTip1.SetToolTip(lblPoint7, lblPoint7.Text);
				toolTip1.SetToolTip(lblPoint8, lblPoint8.Text.Replace("&&", "&"));
				toolTip1.SetToolTip(lblPoint9, lblPoint9.Text);
				toolTip1.SetToolTip(lblPoint10, lblPoint10.Text);
				toolTip1.SetToolTip(lblFullversion, lblFullversion.Text);
				toolTip1.SetToolTip(lblCurrentVersion, lblCurrentVersion.Text);
				toolTip1.SetToolTip(btnUpgradeNow, btnUpgradeNow.Text);
				toolTip1.SetToolTip(btnContinue, btnContinue.Text);
				toolTip1.SetToolTip(lblRecommended, lblRecommended.Text);
				toolTip1.SetToolTip(lblMoneyback, lblMoneyback.Text);
				toolTip1.SetToolTip(lblRefund, lblRefund.Text);
				
				// Exact, case-sensitive code comparison; a code not listed here keeps the designer
				// sizes. Each new Font keeps family and style and changes only the pixel size, so
				// longer translations fit the fixed label widths.
				if(Program.sLanguageCode == "da")
				{
					// The designer font is 9 points (about 12 px at 96 DPI), so 10 px makes this
					// label slightly smaller, not larger.
					lblCurrentVersion.Font = new Font(lblCurrentVersion.Font.FontFamily, 10, lblCurrentVersion.Font.Style, GraphicsUnit.Pixel);
				}
				else if(Program.sLanguageCode == "nl")
				{
					// Drops from the designer's 11 px to 9 px; the same shrink is used for
					// lblPoint1 in several languages below.
					lblPoint1.Font = new Font(lblPoint1.Font.FontFamily, 9, lblPoint1.Font.Style, GraphicsUnit.Pixel);
					btnContinue.Font = new Font(btnContinue.Font.FontFamily, 12, btnContinue.Font.Style, GraphicsUnit.Pixel);
					lblFullversion.Font = new Font(lblFullversion.Font.FontFamily, 10, lblFullversion.Font.Style, GraphicsUnit.Pixel);
					lblCurrentVersion.Font = new Font(lblCurrentVersion.Font.FontFamily, 10, lblCurrentVersion.Font.Style, GraphicsUnit.Pixel);
				}
				else if(Program.sLanguageCode == "fr")
				{
					lblPoint1.Font = new Font(lblPoint1.Font.FontFamily, 9, lblPoint1.Font.Style, GraphicsUnit.Pixel);
					lblPoint4.Font = new Font(lblPoint4.Font.FontFamily, 9, lblPoint4.Font.Style, GraphicsUnit.Pixel);
					lblPoint6.Font = new Font(lblPoint6.Font.FontFamily, 9, lblPoint6.Font.Style, GraphicsUnit.Pixel);
					btnUpgradeNow.Font = new Font(btnUpgradeNow.Font.FontFamily, 11, btnUpgradeNow.Font.Style, GraphicsUnit.Pixel);
					btnContinue.Font = new Font(btnContinue.Font.FontFamily, 11, btnContinue.Font.Style, GraphicsUnit.Pixel);
					lblFullversion.Font = new Font(lblFullversion.Font.FontFamily, 10, lblFullversion.Font.Style, GraphicsUnit.Pixel);
					lblCurrentVersion.Font = new Font(lblCurrentVersion.Font.FontFamily, 10, lblCurrentVersion.Font.Style, GraphicsUnit.Pixel);
				}
				else if(Program.sLanguageCode == "de")
				{
					lblPoint1.Font = new Font(lblPoint1.Font.FontFamily, 9, lblPoint1.Font.Style, GraphicsUnit.Pixel);
					lblPoint4.Font = new Font(lblPoint4.Font.FontFamily, 9, lblPoint4.Font.Style, GraphicsUnit.Pixel);
					lblPoint6.Font = new Font(lblPoint6.Font.FontFamily, 9, lblPoint6.Font.Style, GraphicsUnit.Pixel);
					// Heading drops from the designer's 22 px bold to 17 px, keeping bold.
					lblHeading.Font = new Font(lblHeading.Font.FontFamily, 17, lblHeading.Font.Style, GraphicsUnit.Pixel);
				}
				else if(Program.sLanguageCode == "it")
				{
					lblPoint4.Font = new Font(lblPoint4.Font.FontFamily, 9, lblPoint4.Font.Style, GraphicsUnit.Pixel);
					lblFullversion.Font = new Font(lblFullversion.Font.FontFamily, 10, lblFullversion.Font.Style, GraphicsUnit.Pixel);
					lblCurrentVersion.Font = new Font(lblCurrentVersion.Font.FontFamily, 10, lblCurrentVersion.Font.Style, GraphicsUnit.Pixel);
				}
				else if(Program.sLanguageCode == "no")
				{
					lblPoint4.Font = new Font(lblPoint4.Font.FontFamily, 10, lblPoint4.Font.Style, GraphicsUnit.Pixel);
					lblCurrentVersion.Font = new Font(lblCurrentVersion.Font.FontFamily, 10, lblCurrentVersion.Font.Style, GraphicsUnit.Pixel);
				}
				else if(Program.sLanguageCode == "pt")
				{
					lblPoint1.Font = new Font(lblPoint1.Font.FontFamily, 9, lblPoint1.Font.Style, GraphicsUnit.Pixel);
					lblPoint4.Font = new Font(lblPoint4.Font.FontFamily, 10, lblPoint4.Font.Style, GraphicsUnit.Pixel);
					lblFullversion.Font = new Font(lblFullversion.Font.FontFamily, 10, lblFullversion.Font.Style, GraphicsUnit.Pixel);
					lblCurrentVersion.Font = new Font(lblCurrentVersion.Font.FontFamily, 10, lblCurrentVersion.Font.Style, GraphicsUnit.Pixel);
				}
				else if(Program.sLanguageCode == "es")
				{
					lblPoint1.Font = new Font(lblPoint1.Font.FontFamily, 9, lblPoint1.Font.Style, GraphicsUnit.Pixel);
					lblPoint4.Font = new Font(lblPoint4.Font.FontFamily, 9, lblPoint4.Font.Style, GraphicsUnit.Pixel);
					lblFullversion.Font = new Font(lblFullversion.Font.FontFamily, 10, lblFullversion.Font.Style, GraphicsUnit.Pixel);
					lblCurrentVersion.Font = new Font(lblCurrentVersion.Font.FontFamily, 10, lblCurrentVersion.Font.Style, GraphicsUnit.Pixel);
				}
				else if(Program.sLanguageCode == "ru")
				{
					lblPoint1.Font = new Font(lblPoint1.Font.FontFamily, 9, lblPoint1.Font.Style, GraphicsUnit.Pixel);
					lblPoint4.Font = new Font(lblPoint4.Font.FontFamily, 9, lblPoint4.Font.Style, GraphicsUnit.Pixel);
					lblPoint6.Font = new Font(lblPoint6.Font.FontFamily, 9, lblPoint6.Font.Style, GraphicsUnit.Pixel);
					lblFullversion.Font = new Font(lblFullversion.Font.FontFamily, 10, lblFullversion.Font.Style, GraphicsUnit.Pixel);
					lblCurrentVersion.Font = new Font(lblCurrentVersion.Font.FontFamily, 10, lblCurrentVersion.Font.Style, GraphicsUnit.Pixel);
				}
				else if(Program.sLanguageCode == "ja")
				{
					lblPoint1.Font = new Font(lblPoint1.Font.FontFamily, 9, lblPoint1.Font.Style, GraphicsUnit.Pixel);
				}
				else if(Program.sLanguageCode == "pl")
				{
					lblPoint1.Font = new Font(lblPoint1.Font.FontFamily, 9, lblPoint1.Font.Style, GraphicsUnit.Pixel);
					lblPoint6.Font = new Font(lblPoint6.Font.FontFamily, 9, lblPoint6.Font.Style, GraphicsUnit.Pixel);
				}
			}
			catch(Exception) { }
		}

		/// <summary>
		/// Has the same effect as btnContinue_Click: both close the dialog with no other action.
		/// </summary>
		private void btnClose_Click(object sender, EventArgs e)
		{
			try
			{
				Close();
			}
			catch (Exception ex)
			{
				Program.oErrorLog.Write("btnClose_Click", ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		private void btnUpgradeNow_Click(object sender, EventArgs e)
		{
			try
			{
				// A "?" is always added, so sPurchasePageUrl is used as a base address without its
				// own query. Example: base U, source S, campaign C gives
				// U?utm_source=S&utm_campaign=C&step=app_reg1.
				string upgradelink = Program.sPurchasePageUrl + "?utm_source=" + Program.sSetupSource + "&utm_campaign=" 
					+ Program.sSetupCampaign + "&step=app_reg1";

				// Optional parameters are appended only when set, e.g. affiliate A and sub id B
				// add "&p_affid=A&subid=B"; when both are empty the URL ends at the step
				// parameter.
				if (!string.IsNullOrEmpty(Program.sAffiliateId))
				{
					upgradelink += "&p_affid=" + Program.sAffiliateId;
				}
				if (!string.IsNullOrEmpty(Program.sSubId))
				{
					upgradelink += "&subid=" + Program.sSubId;
				}
				
				// The URL is handed to the shell to open; the dialog stays open afterwards.
				Process.Start(upgradelink);
			}
			catch (Exception ex)
			{
				// The last argument resolves to this form's class name, so the log entry names the
				// form and the handler.
				Program.oErrorLog.Write("btnUpgradeNow_Click", ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		private void btnContinue_Click(object sender, EventArgs e)
		{
			try
			{
				Close();
			}
			catch (Exception ex)
			{
				Program.oErrorLog.Write("btnContinue_Click", ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		private void frmRegisterNag1_Load(object sender, EventArgs e)
		{
			try
			{
				// Centres horizontally over the main form using integer division. Example: main
				// Left 100 and Width 1000 with this 747-wide form gives 100 + 253 / 2 = 226.
				Left = Program.oFrmMain.Left + (Program.oFrmMain.Width - Width) / 2;
				// Placed 100 px below the main form's top edge; StartPosition is Manual, so these
				// values are not overridden.
				Top = Program.oFrmMain.Top + 100;
			}
			catch (Exception ex)
			{
				Program.oErrorLog.Write("frmRegisterNag1_Load", ex.Message, MethodBase.GetCurrentMethod().DeclaringType.Name);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// components holds toolTip1; the child controls are released by base.Dispose through
			// the Controls collection.
			if (disposing && components != null)
				components.Dispose();
			
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout using absolute pixel positions with AutoScaleMode None, so nothing
		/// rescales with system DPI. The form has no border or control box, so only btnClose and
		/// btnContinue close it. Twelve BorderSettings objects, all zero width, are assigned to the
		/// three buttons' disabled, down, hover and normal states. Labels with backgrounds matching
		/// the image regions overlay picBack.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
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
			this.picBack = new System.Windows.Forms.PictureBox();
			this.lblHeading = new System.Windows.Forms.Label();
			this.lblSubHeading = new System.Windows.Forms.Label();
			this.lblFeatureHeading = new System.Windows.Forms.Label();
			this.lblFullversion = new System.Windows.Forms.Label();
			this.lblCurrentVersion = new System.Windows.Forms.Label();
			this.lblPoint1 = new System.Windows.Forms.Label();
			this.lblPoint2 = new System.Windows.Forms.Label();
			this.lblPoint3 = new System.Windows.Forms.Label();
			this.lblPoint4 = new System.Windows.Forms.Label();
			this.lblPoint5 = new System.Windows.Forms.Label();
			this.lblPoint6 = new System.Windows.Forms.Label();
			this.lblPoint7 = new System.Windows.Forms.Label();
			this.lblPoint10 = new System.Windows.Forms.Label();
			this.lblPoint8 = new System.Windows.Forms.Label();
			this.lblPoint9 = new System.Windows.Forms.Label();
			this.lblMoneyback = new System.Windows.Forms.Label();
			this.lblRefund = new System.Windows.Forms.Label();
			this.lblRecommended = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnUpgradeNow = new YouTubeDownloader.Button3State();
			this.btnContinue = new YouTubeDownloader.Button3State();
			this.btnClose = new YouTubeDownloader.Button3State();
			((System.ComponentModel.ISupportInitialize)(this.picBack)).BeginInit();
			this.SuspendLayout();
			// 
			// picBack
			// 
			this.picBack.Image = global::YouTubeDownloader.Properties.Resources.compare_nag_bg_4;
			this.picBack.Location = new System.Drawing.Point(0, 0);
			this.picBack.Margin = new System.Windows.Forms.Padding(0);
			this.picBack.Name = "picBack";
			this.picBack.Size = new System.Drawing.Size(747, 413);
			this.picBack.TabIndex = 0;
			this.picBack.TabStop = false;
			// 
			// lblHeading
			// 
			this.lblHeading.AutoSize = true;
			this.lblHeading.BackColor = System.Drawing.Color.White;
			this.lblHeading.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.lblHeading.Location = new System.Drawing.Point(99, 10);
			this.lblHeading.Name = "lblHeading";
			this.lblHeading.Size = new System.Drawing.Size(497, 26);
			this.lblHeading.TabIndex = 36;
			this.lblHeading.Text = "You have reached simultaneous download limit.";
			// 
			// lblSubHeading
			// 
			this.lblSubHeading.BackColor = System.Drawing.Color.White;
			this.lblSubHeading.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.lblSubHeading.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
			this.lblSubHeading.Location = new System.Drawing.Point(104, 39);
			this.lblSubHeading.Name = "lblSubHeading";
			this.lblSubHeading.Size = new System.Drawing.Size(610, 31);
			this.lblSubHeading.TabIndex = 37;
			this.lblSubHeading.Text = "In current free version you have only 5 video limit simultaneous. Wait for a downl" +
    "oad to complete or Upgrade now for hassle-free download.";
			// 
			// lblFeatureHeading
			// 
			this.lblFeatureHeading.AutoSize = true;
			this.lblFeatureHeading.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
			this.lblFeatureHeading.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblFeatureHeading.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(88)))), ((int)(((byte)(0)))));
			this.lblFeatureHeading.Location = new System.Drawing.Point(106, 81);
			this.lblFeatureHeading.Name = "lblFeatureHeading";
			this.lblFeatureHeading.Size = new System.Drawing.Size(150, 18);
			this.lblFeatureHeading.TabIndex = 38;
			this.lblFeatureHeading.Text = "Features && Benefits";
			// 
			// lblFullversion
			// 
			this.lblFullversion.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
			this.lblFullversion.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.lblFullversion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(88)))), ((int)(((byte)(0)))));
			this.lblFullversion.Location = new System.Drawing.Point(617, 81);
			this.lblFullversion.Margin = new System.Windows.Forms.Padding(0);
			this.lblFullversion.Name = "lblFullversion";
			this.lblFullversion.Size = new System.Drawing.Size(96, 16);
			this.lblFullversion.TabIndex = 39;
			this.lblFullversion.Text = "FULL Version";
			this.lblFullversion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblCurrentVersion
			// 
			this.lblCurrentVersion.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
			this.lblCurrentVersion.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCurrentVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
			this.lblCurrentVersion.Location = new System.Drawing.Point(512, 81);
			this.lblCurrentVersion.Margin = new System.Windows.Forms.Padding(0);
			this.lblCurrentVersion.Name = "lblCurrentVersion";
			this.lblCurrentVersion.Size = new System.Drawing.Size(95, 16);
			this.lblCurrentVersion.TabIndex = 40;
			this.lblCurrentVersion.Text = "Current Version";
			this.lblCurrentVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblPoint1
			// 
			this.lblPoint1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
			this.lblPoint1.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblPoint1.Location = new System.Drawing.Point(117, 109);
			this.lblPoint1.Name = "lblPoint1";
			this.lblPoint1.Size = new System.Drawing.Size(387, 15);
			this.lblPoint1.TabIndex = 41;
			this.lblPoint1.Text = "Download from popular video sites (YouTube,Dailymotion, Vimeo, Metacafe..)";
			// 
			// lblPoint2
			// 
			this.lblPoint2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
			this.lblPoint2.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblPoint2.Location = new System.Drawing.Point(117, 133);
			this.lblPoint2.Name = "lblPoint2";
			this.lblPoint2.Size = new System.Drawing.Size(387, 14);
			this.lblPoint2.TabIndex = 42;
			this.lblPoint2.Text = "Search video and direct add for download list.";
			// 
			// lblPoint3
			// 
			this.lblPoint3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
			this.lblPoint3.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblPoint3.Location = new System.Drawing.Point(117, 157);
			this.lblPoint3.Name = "lblPoint3";
			this.lblPoint3.Size = new System.Drawing.Size(387, 14);
			this.lblPoint3.TabIndex = 43;
			this.lblPoint3.Text = "Manage your download history of videos.";
			// 
			// lblPoint4
			// 
			this.lblPoint4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
			this.lblPoint4.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblPoint4.Location = new System.Drawing.Point(117, 181);
			this.lblPoint4.Name = "lblPoint4";
			this.lblPoint4.Size = new System.Drawing.Size(387, 14);
			this.lblPoint4.TabIndex = 44;
			this.lblPoint4.Text = "Free Application updates & submit feedback for failed videos.";
			// 
			// lblPoint5
			// 
			this.lblPoint5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
			this.lblPoint5.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblPoint5.Location = new System.Drawing.Point(117, 205);
			this.lblPoint5.Name = "lblPoint5";
			this.lblPoint5.Size = new System.Drawing.Size(387, 14);
			this.lblPoint5.TabIndex = 45;
			this.lblPoint5.Text = "Unlimited simultaneous download.";
			// 
			// lblPoint6
			// 
			this.lblPoint6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
			this.lblPoint6.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblPoint6.Location = new System.Drawing.Point(117, 229);
			this.lblPoint6.Name = "lblPoint6";
			this.lblPoint6.Size = new System.Drawing.Size(387, 14);
			this.lblPoint6.TabIndex = 46;
			this.lblPoint6.Text = "Download Unlimited Videos and playlists from 1000+ video sites.";
			// 
			// lblPoint7
			// 
			this.lblPoint7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
			this.lblPoint7.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblPoint7.Location = new System.Drawing.Point(117, 253);
			this.lblPoint7.Name = "lblPoint7";
			this.lblPoint7.Size = new System.Drawing.Size(387, 14);
			this.lblPoint7.TabIndex = 47;
			this.lblPoint7.Text = "Convert Videos to MP4, AVI, WMV,  MP3, iPhone, iPad and more";
			// 
			// lblPoint10
			// 
			this.lblPoint10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
			this.lblPoint10.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblPoint10.Location = new System.Drawing.Point(117, 325);
			this.lblPoint10.Name = "lblPoint10";
			this.lblPoint10.Size = new System.Drawing.Size(387, 14);
			this.lblPoint10.TabIndex = 48;
			this.lblPoint10.Text = "Free Email Support";
			// 
			// lblPoint8
			// 
			this.lblPoint8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
			this.lblPoint8.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblPoint8.Location = new System.Drawing.Point(117, 277);
			this.lblPoint8.Name = "lblPoint8";
			this.lblPoint8.Size = new System.Drawing.Size(387, 14);
			this.lblPoint8.TabIndex = 49;
			this.lblPoint8.Text = "Download Subtitle";
			// 
			// lblPoint9
			// 
			this.lblPoint9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
			this.lblPoint9.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblPoint9.Location = new System.Drawing.Point(117, 301);
			this.lblPoint9.Name = "lblPoint9";
			this.lblPoint9.Size = new System.Drawing.Size(387, 14);
			this.lblPoint9.TabIndex = 50;
			this.lblPoint9.Text = "Set Video Download Schedule";
			// 
			// lblMoneyback
			// 
			this.lblMoneyback.AutoSize = true;
			this.lblMoneyback.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(19)))), ((int)(((byte)(28)))));
			this.lblMoneyback.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblMoneyback.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(168)))), ((int)(((byte)(168)))));
			this.lblMoneyback.Location = new System.Drawing.Point(214, 367);
			this.lblMoneyback.Name = "lblMoneyback";
			this.lblMoneyback.Size = new System.Drawing.Size(184, 15);
			this.lblMoneyback.TabIndex = 51;
			this.lblMoneyback.Text = "30 Days Money Back Guarantee!";
			// 
			// lblRefund
			// 
			this.lblRefund.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(19)))), ((int)(((byte)(28)))));
			this.lblRefund.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblRefund.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(168)))), ((int)(((byte)(168)))));
			this.lblRefund.Location = new System.Drawing.Point(214, 383);
			this.lblRefund.Name = "lblRefund";
			this.lblRefund.Size = new System.Drawing.Size(271, 28);
			this.lblRefund.TabIndex = 52;
			this.lblRefund.Text = "If not happy with the results, you get a full refund.";
			// 
			// lblRecommended
			// 
			this.lblRecommended.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(19)))), ((int)(((byte)(28)))));
			this.lblRecommended.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblRecommended.ForeColor = System.Drawing.Color.White;
			this.lblRecommended.Location = new System.Drawing.Point(598, 395);
			this.lblRecommended.Name = "lblRecommended";
			this.lblRecommended.Size = new System.Drawing.Size(137, 15);
			this.lblRecommended.TabIndex = 53;
			this.lblRecommended.Text = "Recommended";
			this.lblRecommended.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnUpgradeNow
			// 
			this.btnUpgradeNow.ControlId = 0;
			this.btnUpgradeNow.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnUpgradeNow.DisabledBackColor = System.Drawing.Color.Empty;
			borderSettings1.BottomBorderColor = System.Drawing.Color.Empty;
			borderSettings1.BottomBorderWidth = 0;
			borderSettings1.LeftBorderColor = System.Drawing.Color.Empty;
			borderSettings1.LeftBorderWidth = 0;
			borderSettings1.RightBorderColor = System.Drawing.Color.Empty;
			borderSettings1.RightBorderWidth = 0;
			borderSettings1.TopBorderColor = System.Drawing.Color.Empty;
			borderSettings1.TopBorderWidth = 0;
			this.btnUpgradeNow.DisabledBorderSettings = borderSettings1;
			this.btnUpgradeNow.DisabledFont = null;
			this.btnUpgradeNow.DisabledForecolor = System.Drawing.Color.Empty;
			this.btnUpgradeNow.DisabledImage = null;
			this.btnUpgradeNow.DownBackColor = System.Drawing.Color.Empty;
			borderSettings2.BottomBorderColor = System.Drawing.Color.Empty;
			borderSettings2.BottomBorderWidth = 0;
			borderSettings2.LeftBorderColor = System.Drawing.Color.Empty;
			borderSettings2.LeftBorderWidth = 0;
			borderSettings2.RightBorderColor = System.Drawing.Color.Empty;
			borderSettings2.RightBorderWidth = 0;
			borderSettings2.TopBorderColor = System.Drawing.Color.Empty;
			borderSettings2.TopBorderWidth = 0;
			this.btnUpgradeNow.DownBorderSettings = borderSettings2;
			this.btnUpgradeNow.DownFont = null;
			this.btnUpgradeNow.DownForecolor = System.Drawing.Color.Empty;
			this.btnUpgradeNow.DownImage = global::YouTubeDownloader.Properties.Resources.upgradenow_btn;
			this.btnUpgradeNow.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.btnUpgradeNow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(26)))), ((int)(((byte)(0)))));
			this.btnUpgradeNow.HoverBackColor = System.Drawing.Color.Empty;
			borderSettings3.BottomBorderColor = System.Drawing.Color.Empty;
			borderSettings3.BottomBorderWidth = 0;
			borderSettings3.LeftBorderColor = System.Drawing.Color.Empty;
			borderSettings3.LeftBorderWidth = 0;
			borderSettings3.RightBorderColor = System.Drawing.Color.Empty;
			borderSettings3.RightBorderWidth = 0;
			borderSettings3.TopBorderColor = System.Drawing.Color.Empty;
			borderSettings3.TopBorderWidth = 0;
			this.btnUpgradeNow.HoverBorderSettings = borderSettings3;
			this.btnUpgradeNow.HoverFont = null;
			this.btnUpgradeNow.HoverForecolor = System.Drawing.Color.Empty;
			this.btnUpgradeNow.HoverImage = global::YouTubeDownloader.Properties.Resources.upgradenow_btn_h;
			this.btnUpgradeNow.LeftDisabledImage = null;
			this.btnUpgradeNow.LeftDownImage = null;
			this.btnUpgradeNow.LeftHoverImage = null;
			this.btnUpgradeNow.LeftNormalImage = null;
			this.btnUpgradeNow.Location = new System.Drawing.Point(597, 362);
			this.btnUpgradeNow.Name = "btnUpgradeNow";
			borderSettings4.BottomBorderColor = System.Drawing.Color.Empty;
			borderSettings4.BottomBorderWidth = 0;
			borderSettings4.LeftBorderColor = System.Drawing.Color.Empty;
			borderSettings4.LeftBorderWidth = 0;
			borderSettings4.RightBorderColor = System.Drawing.Color.Empty;
			borderSettings4.RightBorderWidth = 0;
			borderSettings4.TopBorderColor = System.Drawing.Color.Empty;
			borderSettings4.TopBorderWidth = 0;
			this.btnUpgradeNow.NormalBorderSettings = borderSettings4;
			this.btnUpgradeNow.NormalImage = global::YouTubeDownloader.Properties.Resources.upgradenow_btn;
			this.btnUpgradeNow.ResizableButton = false;
			this.btnUpgradeNow.RightDisabledImage = null;
			this.btnUpgradeNow.RightDownImage = null;
			this.btnUpgradeNow.RightHoverImage = null;
			this.btnUpgradeNow.RightNormalImage = null;
			this.btnUpgradeNow.Size = new System.Drawing.Size(139, 31);
			this.btnUpgradeNow.TabIndex = 34;
			this.btnUpgradeNow.Text = "Upgrade Now";
			this.btnUpgradeNow.TextHeight = 0F;
			this.btnUpgradeNow.TextLeft = 0F;
			this.btnUpgradeNow.TextTop = 0F;
			this.btnUpgradeNow.TextWidth = 0F;
			this.btnUpgradeNow.ThreePartImage = false;
			this.btnUpgradeNow.UseColorTransition = false;
			this.btnUpgradeNow.UseCompatibleTextRendering = true;
			this.btnUpgradeNow.UseDefaultAppearance = false;
			this.btnUpgradeNow.UseTextHeight = false;
			this.btnUpgradeNow.UseTextLeft = false;
			this.btnUpgradeNow.UseTextTop = false;
			this.btnUpgradeNow.UseTextWidth = false;
			this.btnUpgradeNow.UseVisualStyleBackColor = true;
			this.btnUpgradeNow.WrapText = false;
			this.btnUpgradeNow.Click += new System.EventHandler(this.btnUpgradeNow_Click);
			// 
			// btnContinue
			// 
			this.btnContinue.ControlId = 0;
			this.btnContinue.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnContinue.DisabledBackColor = System.Drawing.Color.Empty;
			borderSettings5.BottomBorderColor = System.Drawing.Color.Empty;
			borderSettings5.BottomBorderWidth = 0;
			borderSettings5.LeftBorderColor = System.Drawing.Color.Empty;
			borderSettings5.LeftBorderWidth = 0;
			borderSettings5.RightBorderColor = System.Drawing.Color.Empty;
			borderSettings5.RightBorderWidth = 0;
			borderSettings5.TopBorderColor = System.Drawing.Color.Empty;
			borderSettings5.TopBorderWidth = 0;
			this.btnContinue.DisabledBorderSettings = borderSettings5;
			this.btnContinue.DisabledFont = null;
			this.btnContinue.DisabledForecolor = System.Drawing.Color.Empty;
			this.btnContinue.DisabledImage = null;
			this.btnContinue.DownBackColor = System.Drawing.Color.Empty;
			borderSettings6.BottomBorderColor = System.Drawing.Color.Empty;
			borderSettings6.BottomBorderWidth = 0;
			borderSettings6.LeftBorderColor = System.Drawing.Color.Empty;
			borderSettings6.LeftBorderWidth = 0;
			borderSettings6.RightBorderColor = System.Drawing.Color.Empty;
			borderSettings6.RightBorderWidth = 0;
			borderSettings6.TopBorderColor = System.Drawing.Color.Empty;
			borderSettings6.TopBorderWidth = 0;
			this.btnContinue.DownBorderSettings = borderSettings6;
			this.btnContinue.DownFont = null;
			this.btnContinue.DownForecolor = System.Drawing.Color.Empty;
			this.btnContinue.DownImage = global::YouTubeDownloader.Properties.Resources.continue_btn;
			this.btnContinue.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.btnContinue.HoverBackColor = System.Drawing.Color.Empty;
			borderSettings7.BottomBorderColor = System.Drawing.Color.Empty;
			borderSettings7.BottomBorderWidth = 0;
			borderSettings7.LeftBorderColor = System.Drawing.Color.Empty;
			borderSettings7.LeftBorderWidth = 0;
			borderSettings7.RightBorderColor = System.Drawing.Color.Empty;
			borderSettings7.RightBorderWidth = 0;
			borderSettings7.TopBorderColor = System.Drawing.Color.Empty;
			borderSettings7.TopBorderWidth = 0;
			this.btnContinue.HoverBorderSettings = borderSettings7;
			this.btnContinue.HoverFont = null;
			this.btnContinue.HoverForecolor = System.Drawing.Color.Empty;
			this.btnContinue.HoverImage = global::YouTubeDownloader.Properties.Resources.continue_btn_h;
			this.btnContinue.LeftDisabledImage = null;
			this.btnContinue.LeftDownImage = null;
			this.btnContinue.LeftHoverImage = null;
			this.btnContinue.LeftNormalImage = null;
			this.btnContinue.Location = new System.Drawing.Point(510, 362);
			this.btnContinue.Name = "btnContinue";
			borderSettings8.BottomBorderColor = System.Drawing.Color.Empty;
			borderSettings8.BottomBorderWidth = 0;
			borderSettings8.LeftBorderColor = System.Drawing.Color.Empty;
			borderSettings8.LeftBorderWidth = 0;
			borderSettings8.RightBorderColor = System.Drawing.Color.Empty;
			borderSettings8.RightBorderWidth = 0;
			borderSettings8.TopBorderColor = System.Drawing.Color.Empty;
			borderSettings8.TopBorderWidth = 0;
			this.btnContinue.NormalBorderSettings = borderSettings8;
			this.btnContinue.NormalImage = global::YouTubeDownloader.Properties.Resources.continue_btn;
			this.btnContinue.ResizableButton = false;
			this.btnContinue.RightDisabledImage = null;
			this.btnContinue.RightDownImage = null;
			this.btnContinue.RightHoverImage = null;
			this.btnContinue.RightNormalImage = null;
			this.btnContinue.Size = new System.Drawing.Size(85, 31);
			this.btnContinue.TabIndex = 35;
			this.btnContinue.Text = "Continue";
			this.btnContinue.TextHeight = 0F;
			this.btnContinue.TextLeft = 0F;
			this.btnContinue.TextTop = 0F;
			this.btnContinue.TextWidth = 0F;
			this.btnContinue.ThreePartImage = false;
			this.btnContinue.UseColorTransition = false;
			this.btnContinue.UseCompatibleTextRendering = true;
			this.btnContinue.UseDefaultAppearance = false;
			this.btnContinue.UseTextHeight = false;
			this.btnContinue.UseTextLeft = false;
			this.btnContinue.UseTextTop = false;
			this.btnContinue.UseTextWidth = false;
			this.btnContinue.UseVisualStyleBackColor = true;
			this.btnContinue.WrapText = false;
			this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
			// 
			// btnClose
			// 
			this.btnClose.ControlId = 0;
			this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnClose.DisabledBackColor = System.Drawing.Color.Empty;
			borderSettings9.BottomBorderColor = System.Drawing.Color.Empty;
			borderSettings9.BottomBorderWidth = 0;
			borderSettings9.LeftBorderColor = System.Drawing.Color.Empty;
			borderSettings9.LeftBorderWidth = 0;
			borderSettings9.RightBorderColor = System.Drawing.Color.Empty;
			borderSettings9.RightBorderWidth = 0;
			borderSettings9.TopBorderColor = System.Drawing.Color.Empty;
			borderSettings9.TopBorderWidth = 0;
			this.btnClose.DisabledBorderSettings = borderSettings9;
			this.btnClose.DisabledFont = null;
			this.btnClose.DisabledForecolor = System.Drawing.Color.Empty;
			this.btnClose.DisabledImage = null;
			this.btnClose.DownBackColor = System.Drawing.Color.Empty;
			borderSettings10.BottomBorderColor = System.Drawing.Color.Empty;
			borderSettings10.BottomBorderWidth = 0;
			borderSettings10.LeftBorderColor = System.Drawing.Color.Empty;
			borderSettings10.LeftBorderWidth = 0;
			borderSettings10.RightBorderColor = System.Drawing.Color.Empty;
			borderSettings10.RightBorderWidth = 0;
			borderSettings10.TopBorderColor = System.Drawing.Color.Empty;
			borderSettings10.TopBorderWidth = 0;
			this.btnClose.DownBorderSettings = borderSettings10;
			this.btnClose.DownFont = null;
			this.btnClose.DownForecolor = System.Drawing.Color.Empty;
			this.btnClose.DownImage = global::YouTubeDownloader.Properties.Resources.close_btn_regnag;
			this.btnClose.HoverBackColor = System.Drawing.Color.Empty;
			borderSettings11.BottomBorderColor = System.Drawing.Color.Empty;
			borderSettings11.BottomBorderWidth = 0;
			borderSettings11.LeftBorderColor = System.Drawing.Color.Empty;
			borderSettings11.LeftBorderWidth = 0;
			borderSettings11.RightBorderColor = System.Drawing.Color.Empty;
			borderSettings11.RightBorderWidth = 0;
			borderSettings11.TopBorderColor = System.Drawing.Color.Empty;
			borderSettings11.TopBorderWidth = 0;
			this.btnClose.HoverBorderSettings = borderSettings11;
			this.btnClose.HoverFont = null;
			this.btnClose.HoverForecolor = System.Drawing.Color.Empty;
			this.btnClose.HoverImage = global::YouTubeDownloader.Properties.Resources.close_btn_regnag;
			this.btnClose.LeftDisabledImage = null;
			this.btnClose.LeftDownImage = null;
			this.btnClose.LeftHoverImage = null;
			this.btnClose.LeftNormalImage = null;
			this.btnClose.Location = new System.Drawing.Point(716, 14);
			this.btnClose.Name = "btnClose";
			borderSettings12.BottomBorderColor = System.Drawing.Color.Empty;
			borderSettings12.BottomBorderWidth = 0;
			borderSettings12.LeftBorderColor = System.Drawing.Color.Empty;
			borderSettings12.LeftBorderWidth = 0;
			borderSettings12.RightBorderColor = System.Drawing.Color.Empty;
			borderSettings12.RightBorderWidth = 0;
			borderSettings12.TopBorderColor = System.Drawing.Color.Empty;
			borderSettings12.TopBorderWidth = 0;
			this.btnClose.NormalBorderSettings = borderSettings12;
			this.btnClose.NormalImage = global::YouTubeDownloader.Properties.Resources.close_btn_regnag;
			this.btnClose.ResizableButton = false;
			this.btnClose.RightDisabledImage = null;
			this.btnClose.RightDownImage = null;
			this.btnClose.RightHoverImage = null;
			this.btnClose.RightNormalImage = null;
			this.btnClose.Size = new System.Drawing.Size(16, 18);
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
			// frmRegisterNag1
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
			this.ClientSize = new System.Drawing.Size(747, 413);
			this.ControlBox = false;
			this.Controls.Add(this.lblRecommended);
			this.Controls.Add(this.btnUpgradeNow);
			this.Controls.Add(this.lblRefund);
			this.Controls.Add(this.lblMoneyback);
			this.Controls.Add(this.lblPoint9);
			this.Controls.Add(this.lblPoint8);
			this.Controls.Add(this.lblPoint10);
			this.Controls.Add(this.lblPoint7);
			this.Controls.Add(this.lblPoint6);
			this.Controls.Add(this.lblPoint5);
			this.Controls.Add(this.lblPoint4);
			this.Controls.Add(this.lblPoint3);
			this.Controls.Add(this.lblPoint2);
			this.Controls.Add(this.lblPoint1);
			this.Controls.Add(this.lblCurrentVersion);
			this.Controls.Add(this.lblFullversion);
			this.Controls.Add(this.lblFeatureHeading);
			this.Controls.Add(this.lblSubHeading);
			this.Controls.Add(this.lblHeading);
			this.Controls.Add(this.btnContinue);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.picBack);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRegisterNag1";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Register";
			this.Load += new System.EventHandler(this.frmRegisterNag1_Load);
			((System.ComponentModel.ISupportInitialize)(this.picBack)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
