/*
 * Shows a borderless upgrade prompt whose texts all come from localized resources. The constructor
 * fills the labels with the normal wording. On Load, nState chooses between that wording and the
 * expired wording, tooltips are set, and the form is placed over the main window. The activate
 * link and the upgrade button set the public bShowRegisterDialog flag to true before closing,
 * while the close button closes without touching it. The upgrade button also opens a purchase
 * address built from program-wide settings, and failures in the event handlers are written to the
 * program's error log.
 */
#region Using Directives
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
#endregion

namespace YouTubeDownloader
{
    public partial class frmRegisterNag2 : Form
    {
        /// <summary>
        /// Starts false and is set to true only by the activate link or by a successful upgrade
        /// click. Closing with the close button leaves it unchanged.
        /// </summary>
        public bool bShowRegisterDialog = false;

        /// <summary>
        /// The value 2 selects the expired wording and adds the user's email to the purchase
        /// address. Any other value, including the default 1, gives the normal wording. Load reads
        /// this field, so set it before the form is shown.
        /// </summary>
        public int nState = 1;
        
        #region Constructor

        public frmRegisterNag2()
        {
            InitializeComponent();

            try
            {
                lblHeading.Text = Properties.Resources.Registernag2_Heading;
                lblSubHeading.Text = Properties.Resources.Registernag2_Subheading;
                // The resource text carries a {0} placeholder that receives the product's full
                // name.
                lblFeatureHeading.Text = string.Format(Properties.Resources.Registernag2_Featureheading, Program.sProductFullName);

                lblPoint1.Text = Properties.Resources.Registernag2_Point1;
                lblPoint2.Text = Properties.Resources.Registernag2_Point2;
                lblPoint3.Text = Properties.Resources.Registernag2_Point3;
                lblPoint4.Text = Properties.Resources.RegisterNag_DownloadSubtitle;
                lblPoint5.Text = Properties.Resources.Registernag2_Point5;
                lblPoint6.Text = Properties.Resources.RegisterNag2_ScreenRecording;

                btnUpgradeNow.Text = Properties.Resources.Registernag2_UpgradeNow;
                lblRegistrationKeyMessage.Text = string.Format(Properties.Resources.Registernag2_RegistrationKeyMessage, Program.sProductFullName);
                lnkActivate.Text = Properties.Resources.Registernag2_ActivateKey;

                // Smaller link font for German and Russian texts
                if (Program.sLanguageCode == "de")
                {
                    // German gets 10 px and Russian gets 12 px. Every other language keeps the 13
                    // px font set in the designer.
                    lnkActivate.Font = new Font(lnkActivate.Font.FontFamily, 10, lnkActivate.Font.Style, GraphicsUnit.Pixel);
                }
                else if (Program.sLanguageCode == "ru")
                {
                    lnkActivate.Font = new Font(lnkActivate.Font.FontFamily, 12, lnkActivate.Font.Style, GraphicsUnit.Pixel);
                }

                // The message label is AutoSize, so its width follows its text. This line must
                // therefore run after the text is assigned, so the link starts right where the
                // message ends.
                lnkActivate.Left = lblRegistrationKeyMessage.Left + lblRegistrationKeyMessage.Width;
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Close button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnClose_Click", ex.Message, "frmRegisterNag2");
            }
        }

        private void lnkActivate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                bShowRegisterDialog = true;
                this.Close();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lnkActivate_LinkClicked", ex.Message, "frmRegisterNag2");
            }
        }

        private void btnUpgradeNow_Click(object sender, EventArgs e)
        {
            try
            {
                // The address is the purchase page plus setup source, campaign and step as query
                // parameters. Each optional parameter below is appended with "&".
                string url = Program.sPurchasePageUrl + "?utm_source=" + Program.sSetupSource + "&utm_campaign=" + Program.sSetupCampaign + "&step=app_reg2";

                // If expired nag is shown, pass the existing email
                if (nState == 2)
                {
                    if (!string.IsNullOrEmpty(Program.sUserEmail))
                    {
                        // The email is escaped so that characters like "@" become "%40" and cannot
                        // break the query string.
                        url += "&dataemail=" + Uri.EscapeDataString(Program.sUserEmail);
                    }
                }

                if (!string.IsNullOrEmpty(Program.sAffiliateId))
                {
                    url += "&p_affid=" + Program.sAffiliateId;
                }

                if (!string.IsNullOrEmpty(Program.sSubId))
                {
                    url += "&subid=" + Program.sSubId;
                }
                // If starting the address throws, the two lines after it are skipped: the flag
                // stays false and the form stays open, with only a log entry written.
                Process.Start(url);
                bShowRegisterDialog = true;
                this.Close();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnUpgradeNow_Click", ex.Message, "frmRegisterNag2");
            }
        }
        #endregion

        private void frmRegisterNag2_Load(object sender, EventArgs e)
        {
            try
            {
                // To shown nag with expired data
                if (nState == 2)
                {
                    // These expired texts replace the normal wording that the constructor already
                    // assigned.
                    lblHeading.Text = Properties.Resources.Registernag2_HeadingExpired;
                    lblSubHeading.Text = string.Format(Properties.Resources.Registernag2_SubHeadingExpired, Program.sProductFullName);
                    lblFeatureHeading.Text = string.Format(Properties.Resources.Registernag2_FeatureHeadingExpired, Program.sProductFullName);
                    btnUpgradeNow.Text = Properties.Resources.Registernag2_UpgradeBtnExpired;
                }
                else
                {
                    // To shown nag with right data
                    lblHeading.Text = Properties.Resources.Registernag2_Heading;
                    lblSubHeading.Text = Properties.Resources.Registernag2_Subheading;
                    lblFeatureHeading.Text = string.Format(Properties.Resources.Registernag2_Featureheading, Program.sProductFullName);
                    btnUpgradeNow.Text = Properties.Resources.Registernag2_UpgradeNow;
                }

                // This removes every question mark from the message, not just a trailing one.
                lblRegistrationKeyMessage.Text = lblRegistrationKeyMessage.Text.Replace("?", ""); // done for German Language

                toolTip1.SetToolTip(lblHeading, lblHeading.Text);
                // Labels show "&&" as a single "&" because of mnemonic handling. Tooltips show the
                // raw text, so the doubled ampersand is collapsed here.
                toolTip1.SetToolTip(lblSubHeading, lblSubHeading.Text.Replace("&&", "&"));
                toolTip1.SetToolTip(lblFeatureHeading, lblFeatureHeading.Text);

                toolTip1.SetToolTip(lblPoint1, lblPoint1.Text);
                toolTip1.SetToolTip(lblPoint2, lblPoint2.Text);
                toolTip1.SetToolTip(lblPoint3, lblPoint3.Text);
                toolTip1.SetToolTip(lblPoint4, lblPoint4.Text.Replace("&&", "&"));
                toolTip1.SetToolTip(lblPoint5, lblPoint5.Text);
                toolTip1.SetToolTip(lblPoint6, lblPoint6.Text);

                toolTip1.SetToolTip(btnUpgradeNow, btnUpgradeNow.Text);
                toolTip1.SetToolTip(lblRegistrationKeyMessage, lblRegistrationKeyMessage.Text);
                toolTip1.SetToolTip(lnkActivate, lnkActivate.Text);

                // This repeats the constructor's placement, because the line above may have
                // shortened the message and therefore its width.
                lnkActivate.Left = lblRegistrationKeyMessage.Left + lblRegistrationKeyMessage.Width;

                // Integer division centres the form horizontally. For example, a main window at
                // Left 100 and 900 wide gives 100 + (900 - 747) / 2 = 176.
                this.Left = Program.oFrmMain.Left + (Program.oFrmMain.Width - this.Width) / 2;
                // The designer sets StartPosition to Manual, so these coordinates are used exactly
                // as assigned.
                this.Top = Program.oFrmMain.Top + 100;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("frmRegisterNag2_Load", ex.Message, "frmRegisterNag2");
            }
        }
    }
}
