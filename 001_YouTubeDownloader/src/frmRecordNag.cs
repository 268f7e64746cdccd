/*
 * Prompt offering three exits: close, continue, or register either by opening a purchase page or
 * through the activation link. The close, purchase and activation paths each set a flag before
 * closing; continue sets none. The Load handler fills every label and button from localized
 * resources, centres the form over Program.oFrmMain, copies each text into a tooltip, then applies
 * per-language positions, widths and fonts. Every handler catches exceptions and logs them through
 * Program.oErrorLog under the form's name.
 */
using System;
using System.Drawing;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing.Drawing2D;
namespace YouTubeDownloader
{
    public partial class frmRecordNag : Form
    {
        public frmRecordNag()
        {
            InitializeComponent();
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // The flag is set before Close, so it already holds true when Close raises the
                // form's closing events.
                bClose = true;
                Close();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnClose_Click", ex.Message, "frmRecordNag");
            }
        }
        private void btnContinue_Click(object sender, EventArgs e)
        {
            try
            {
                // Continue closes without touching bClose or bShowRegisterDialog, so whatever
                // values they already hold stand.
                Close();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnContinue_Click", ex.Message, "frmRecordNag");
            }
        }
        private void btnRegisterNow_Click(object sender, EventArgs e)
        {
            try
            {
                // The base URL always ends in step=app_reg3. With all three optional values empty,
                // nothing more is added; with only sSubId set to "x", "&subid=x" is appended.
                String sBuyUrl = Program.sPurchasePageUrl + "?utm_source=" + Program.sSetupSource + "&utm_campaign=" + Program.sSetupCampaign + "&step=app_reg3";
                // Each optional parameter is appended only when its value is non-empty, always in
                // the order email, affiliate id, sub id.
                if (!string.IsNullOrEmpty(Program.sUserEmail))
                {
                    sBuyUrl = sBuyUrl + "&dataemail=" + Program.sUserEmail;
                }
                if (!string.IsNullOrEmpty(Program.sAffiliateId))
                {
                    sBuyUrl = sBuyUrl + "&p_affid=" + Program.sAffiliateId;
                }
                if (!string.IsNullOrEmpty(Program.sSubId))
                {
                    sBuyUrl = sBuyUrl + "&subid=" + Program.sSubId;
                }
                // If Process.Start throws, the two lines below are skipped: the flag is not set,
                // the form stays open and the error is logged.
                Process.Start(sBuyUrl);
                // Opening the purchase page also requests the registration dialog, just like the
                // activation link does.
                this.bShowRegisterDialog = true;
                Close();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnRegisterNow_Click", ex.Message, "frmRecordNag");
            }
        }
        private void lnkActivate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The link skips the purchase page and only sets the registration flag before
                // closing.
                this.bShowRegisterDialog = true;
                Close();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("lnkActivate_LinkClicked", ex.Message, "frmRecordNag");
            }
        }
        private void frmRecordNag_Load(object sender, EventArgs e)
        {
            try
            {
                this.lblHeading.Text = Properties.Resources.Registernag1_LimitedFeature;
                // Both this text and the registration key message are format strings that receive
                // the product's full name as their single argument.
                this.lblSubHeading.Text = string.Format(Properties.Resources.Registernag2_FeatureHeadingExpired, Program.sProductFullName);
                lblRegistrationKeyMessage.Text = string.Format(Properties.Resources.Registernag2_RegistrationKeyMessage, Program.sProductFullName);
                lnkActivate.Text = Properties.Resources.Registernag2_ActivateKey;
                btnRegisterNow.Text = Properties.Resources.Registernag2_UpgradeNow;
                btnContinue.Text = Properties.Resources.Registernag1_continue;
                lblMessage1.Text = Properties.Resources.Record_Message1;
                lblMessage2.Text = Properties.Resources.Record_Message2;
                // Integer centring example: oFrmMain at Left 100 and Width 800 with this form 600
                // wide gives 100 + 200 / 2 = 200. If the form is wider than oFrmMain, the
                // difference is negative and the form starts left of it.
                this.Left = Program.oFrmMain.Left + (Program.oFrmMain.Width - this.Width) / 2;
                this.Top = Program.oFrmMain.Top + (Program.oFrmMain.Height - this.Height) / 2;
                // Tooltips copy each control's text as already assigned above, so they must come
                // after those assignments.
                toolTip1.SetToolTip(this.lblHeading, this.lblHeading.Text);
                toolTip1.SetToolTip(this.lblSubHeading, this.lblSubHeading.Text);
                toolTip1.SetToolTip(this.lblRegistrationKeyMessage, this.lblRegistrationKeyMessage.Text);
                toolTip1.SetToolTip(this.lnkActivate, this.lnkActivate.Text);
                toolTip1.SetToolTip(this.btnRegisterNow, this.btnRegisterNow.Text);
                toolTip1.SetToolTip(this.btnContinue, this.btnContinue.Text);
                toolTip1.SetToolTip(this.lblMessage1, this.lblMessage1.Text);
                toolTip1.SetToolTip(this.lblMessage2, this.lblMessage2.Text);
                // Codes are compared exactly, and any language not listed keeps the designer
                // layout. The values are absolute pixels inside the form, so they don't affect the
                // centring done above.
                if (Program.sLanguageCode == "da")
                {
                    // The da, de, fr and no branches all move lblRegistrationKeyMessage to Top 226
                    // with Height 35 and lnkActivate to Top 260. They differ only in the label's
                    // width: 250, 300, 270 and 260.
                    this.lblRegistrationKeyMessage.Top = 226;
                    this.lblRegistrationKeyMessage.Width = 250;
                    this.lblRegistrationKeyMessage.Height = 35;
                    this.lnkActivate.Top = 260;
                }
                else if (Program.sLanguageCode == "de")
                {
                    // German also shifts both message labels to Left 166.
                    this.lblMessage1.Left = 166;
                    this.lblMessage2.Left = 166;
                    this.lblRegistrationKeyMessage.Top = 226;
                    this.lblRegistrationKeyMessage.Width = 300;
                    this.lblRegistrationKeyMessage.Height = 35;
                    this.lnkActivate.Top = 260;
                }
                else if (Program.sLanguageCode == "nl")
                {
                    this.lblMessage1.Left = 166;
                    this.lblMessage2.Left = 166;
                    // Each replacement font keeps the old family and style at 17 pixels.
                    this.lblMessage1.Font = new Font(this.lblMessage1.Font.FontFamily, (float)17, this.lblMessage1.Font.Style, GraphicsUnit.Pixel);
                    this.lblMessage2.Font = new Font(this.lblMessage2.Font.FontFamily, (float)17, this.lblMessage2.Font.Style, GraphicsUnit.Pixel);
                    // Continue spans 419 to 559, so Register Now at 564 starts five pixels after
                    // it.
                    this.btnContinue.Left = 419;
                    this.btnContinue.Width = 140;
                    this.btnRegisterNow.Left = 564;
                }
                else if (Program.sLanguageCode == "fr")
                {
                    this.lblMessage1.Font = new Font(this.lblMessage1.Font.FontFamily, (float)17, this.lblMessage1.Font.Style, GraphicsUnit.Pixel);
                    this.lblMessage2.Font = new Font(this.lblMessage2.Font.FontFamily, (float)17, this.lblMessage2.Font.Style, GraphicsUnit.Pixel);
                    this.lblRegistrationKeyMessage.Top = 226;
                    this.lblRegistrationKeyMessage.Width = 270;
                    this.lblRegistrationKeyMessage.Height = 35;
                    this.lnkActivate.Top = 260;
                    // Continue keeps its designer width. Register Now runs from 494 to 713, the
                    // same right edge the ru and ja branches produce.
                    this.btnContinue.Left = 379;
                    this.btnRegisterNow.Left = 494;
                    this.btnRegisterNow.Width = 219;
                }
                else if (Program.sLanguageCode == "it")
                {
                    // Italian only shifts the two message labels.
                    this.lblMessage1.Left = 176;
                    this.lblMessage2.Left = 176;
                }
                else if (Program.sLanguageCode == "no")
                {
                    this.lblRegistrationKeyMessage.Top = 226;
                    this.lblRegistrationKeyMessage.Width = 260;
                    this.lblRegistrationKeyMessage.Height = 35;
                    this.lnkActivate.Top = 260;
                }
                else if (Program.sLanguageCode == "pt")
                {
                    // The pt, es and sv branches are identical: labels at Left 176 with 17-pixel
                    // fonts.
                    this.lblMessage1.Left = 176;
                    this.lblMessage2.Left = 176;
                    this.lblMessage1.Font = new Font(this.lblMessage1.Font.FontFamily, (float)17, this.lblMessage1.Font.Style, GraphicsUnit.Pixel);
                    this.lblMessage2.Font = new Font(this.lblMessage2.Font.FontFamily, (float)17, this.lblMessage2.Font.Style, GraphicsUnit.Pixel);
                }
                else if (Program.sLanguageCode == "es")
                {
                    this.lblMessage1.Left = 176;
                    this.lblMessage2.Left = 176;
                    this.lblMessage1.Font = new Font(this.lblMessage1.Font.FontFamily, (float)17, this.lblMessage1.Font.Style, GraphicsUnit.Pixel);
                    this.lblMessage2.Font = new Font(this.lblMessage2.Font.FontFamily, (float)17, this.lblMessage2.Font.Style, GraphicsUnit.Pixel);
                }
                else if (Program.sLanguageCode == "sv")
                {
                    this.lblMessage1.Left = 176;
                    this.lblMessage2.Left = 176;
                    this.lblMessage1.Font = new Font(this.lblMessage1.Font.FontFamily, (float)17, this.lblMessage1.Font.Style, GraphicsUnit.Pixel);
                    this.lblMessage2.Font = new Font(this.lblMessage2.Font.FontFamily, (float)17, this.lblMessage2.Font.Style, GraphicsUnit.Pixel);
                }
                else if (Program.sLanguageCode == "ru")
                {
                    // Continue spans 419 to 539, and Register Now runs from 544 to 713.
                    this.lblMessage1.Left = 171;
                    this.lblMessage2.Left = 171;
                    this.lblMessage1.Font = new Font(this.lblMessage1.Font.FontFamily, (float)17, this.lblMessage1.Font.Style, GraphicsUnit.Pixel);
                    this.lblMessage2.Font = new Font(this.lblMessage2.Font.FontFamily, (float)17, this.lblMessage2.Font.Style, GraphicsUnit.Pixel);
                    this.btnContinue.Left = 419;
                    this.btnContinue.Width = 120;
                    this.btnRegisterNow.Left = 544;
                    this.btnRegisterNow.Width = 169;
                }
                else if (Program.sLanguageCode == "ja")
                {
                    // Continue keeps its designer width at Left 419. Register Now runs from 534 to
                    // 713.
                    this.btnContinue.Left = 419;
                    this.btnRegisterNow.Left = 534;
                    this.btnRegisterNow.Width = 179;
                }
            }
            catch (Exception ex)
            {
                // An exception here skips the remaining steps, but texts and positions assigned
                // before it stay in place.
                Program.oErrorLog.Write("frmRecordNag_Load", ex.Message, "frmRecordNag");
            }
        }
    }
}
