/*
 * Fills an about dialog's labels and link captions from localized resource strings and from
 * product and company names held on Program, and makes the link fonts smaller for Turkish and
 * Russian. Load then lines up the footer row of links and separators. It uses the widths that
 * AutoSize gives the texts set in the constructor. The four link handlers each start a fixed web
 * address through the shell, and the close button closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Diagnostics.Eventing;

namespace YouTubeDownloader
{
    public partial class frmAbout : Form
    {
        public frmAbout()
        {
            // The designer must build the controls first, because every line below overwrites text
            // or fonts that it set.
            InitializeComponent();

            // The resource string is used as a format string, and the product name fills its first
            // placeholder.
            this.lblMainHeading.Text = string.Format(YouTubeDownloader.Properties.Resources.About_MainHeading, Program.sProductFullName);
            this.lblTitle.Text = Program.sProductFullName;
            this.lnkEula.Text = YouTubeDownloader.Properties.Resources.About_Eula;
            this.lnkPrivacyPolicy.Text = YouTubeDownloader.Properties.Resources.About_PrivacyPolicy;
            this.lnkTou.Text = YouTubeDownloader.Properties.Resources.About_TOU;
            this.lnkUninstall.Text = YouTubeDownloader.Properties.Resources.About_Uninstall;
            this.lblVersionLabel.Text = YouTubeDownloader.Properties.Resources.About_Version + Application.ProductVersion;
            this.lblWebsite.Text = YouTubeDownloader.Properties.Resources.About_Website;
            this.lblContact.Text = YouTubeDownloader.Properties.Resources.About_Contact;
            this.lblDeveloped.Text = string.Format(YouTubeDownloader.Properties.Resources.About_Developed, Program.sApplicationCompany);
            // The year comes from the clock at run time and is passed first, with the company
            // second, so the resource text must put its placeholders in that order.
            this.lblCopyright.Text = string.Format(YouTubeDownloader.Properties.Resources.About_Copyright, DateTime.Now.Year.ToString(), Program.sApplicationCompany);

            // The Turkish and Russian branches do the same thing. Each link gets a new 11-pixel
            // font in place of the designer's 12 pixels, keeping the family and style. This runs
            // before Load, so the narrower widths feed the layout chain.
            if (Program.sLanguageCode == "tr")
            {
                lnkEula.Font = new Font(lnkEula.Font.FontFamily, 11F, lnkEula.Font.Style, GraphicsUnit.Pixel);
                lnkTou.Font = new Font(lnkTou.Font.FontFamily, 11F, lnkTou.Font.Style, GraphicsUnit.Pixel);
                lnkPrivacyPolicy.Font = new Font(lnkPrivacyPolicy.Font.FontFamily, 11F, lnkPrivacyPolicy.Font.Style, GraphicsUnit.Pixel);
                lnkUninstall.Font = new Font(lnkUninstall.Font.FontFamily, 11F, lnkUninstall.Font.Style, GraphicsUnit.Pixel);
            }
            else if (Program.sLanguageCode == "ru")
            {
                lnkEula.Font = new Font(lnkEula.Font.FontFamily, 11F, lnkEula.Font.Style, GraphicsUnit.Pixel);
                lnkTou.Font = new Font(lnkTou.Font.FontFamily, 11F, lnkTou.Font.Style, GraphicsUnit.Pixel);
                lnkPrivacyPolicy.Font = new Font(lnkPrivacyPolicy.Font.FontFamily, 11F, lnkPrivacyPolicy.Font.Style, GraphicsUnit.Pixel);
                lnkUninstall.Font = new Font(lnkUninstall.Font.FontFamily, 11F, lnkUninstall.Font.Style, GraphicsUnit.Pixel);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // If closing throws, the exception is dropped and the dialog stays as it is.
                this.Close();
            }
            catch (Exception ex)
            {
            }
        }

        private void lnkTou_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Process.Start passes the address to the shell, which opens it in the default
                // browser. Any failure to launch is swallowed.
                System.Diagnostics.Process.Start("https://vendor.example/terms-of-use");
            }
            catch (System.Exception ex)
            {
            }
        }

        private void lnkEula_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("https://vendor.example/eula");
            }
            catch (System.Exception ex)
            {
            }
        }

        private void lnkPrivacyPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("https://vendor.example/privacy-policy");
            }
            catch (System.Exception ex)
            {
            }
        }

        private void lnkUninstall_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("https://vendor.example/uninstall-instructions");
            }
            catch (System.Exception ex)
            {
            }
        }

        private void frmAbout_Load(object sender, EventArgs e)
        {
            try
            {
                // Each separator is placed 4 pixels inside the right edge of the link before it,
                // and each link 3 pixels inside the right edge of its separator. For example, EULA
                // at Left 22 and Width 38 puts lblsep1 at 56 and Terms of Use at 56 + 8 - 3 = 61.
                this.lblsep1.Left = lnkEula.Left + lnkEula.Width - 4;
                this.lnkTou.Left = this.lblsep1.Left + this.lblsep1.Width - 3;
                this.lblsep2.Left = this.lnkTou.Left + this.lnkTou.Width - 4;
                this.lnkPrivacyPolicy.Left = this.lblsep2.Left + this.lblsep2.Width - 3;
                this.lblsep3.Left = this.lnkPrivacyPolicy.Left + this.lnkPrivacyPolicy.Width - 4;
                this.lnkUninstall.Left = this.lblsep3.Left + this.lblsep3.Width - 3;
                this.lblsep4.Left = this.lnkUninstall.Left + this.lnkUninstall.Width - 4;

                if (Program.sLanguageCode == "ru")
                {
                    lblCopyright.Top = lblCopyright.Top - 5;
                    lnkEula.Top = lnkEula.Top - 5;
                    lnkTou.Top = lnkTou.Top - 5;
                    lblsep1.Top = lblsep1.Top - 5;
                    lblsep2.Top = lblsep2.Top - 5;
                    lnkPrivacyPolicy.Top = lnkPrivacyPolicy.Top + 10;
                    lblsep3.Top = lblsep3.Top + 10;
                    lnkUninstall.Top = lnkUninstall.Top + 10;
                    lnkPrivacyPolicy.Left = lnkEula.Left;
                    lblsep3.Left = lnkPrivacyPolicy.Left + lnkPrivacyPolicy.Width - 4;
                    lnkUninstall.Left = lblsep3.Left + lblsep3.Width - 3;
                }
            }
            catch (Exception ex)
            {
            }
        }
    } // end class
} // end namespace
