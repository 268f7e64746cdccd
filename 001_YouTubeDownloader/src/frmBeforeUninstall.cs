/*
 * Shown before uninstall, this form fills its labels from resource strings formatted with
 * program-wide values, centers the text rows, and then waits for a choice. Close and "Continue,
 * Uninstall" end the process with exit code 0. The free-key button opens a purchase page,
 * relaunches this executable and exits with code 6. The two links open pages and leave the form
 * open. Every handler catches its own exceptions and writes them to the error log.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using YouTubeDownloader.Properties;

namespace YouTubeDownloader
{
    public partial class frmBeforeUninstall : System.Windows.Forms.Form
    {
        public frmBeforeUninstall()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Text is set before centering because the AutoSize labels and GrowAndShrink flow panels
        /// resize to fit their new text, so the widths read below match the localized strings.
        /// </summary>
        private void frmBeforeUninstall_Load(object sender, System.EventArgs e)
        {
            try
            {
                this.Text = Program.GetAssemblyTitle();
                lblHeading.Text = string.Format(Resources.Uninstall_Heading, Program.sProductFullName);
                lblSubheading1.Text = Resources.Uninstall_Subheading1;
                lblSubheading2.Text = string.Format(Resources.Uninstall_Subheading2, Program.sTrialDays);
                lblSubheading3.Text = string.Format(Resources.Uninstall_Subheading3, Program.sProductFullName);
                lblSubheading4.Text = Resources.Uninstall_Subheading4;
                lblPurchase.Text = Resources.Uninstall_PurchaseProduct1;
                lblPurchaseLink.Text = string.Format(Resources.Uninstall_PurchaseProduct2, Program.sProductFullName);
                lblNote1.Text = Resources.Uninstall_Note1;
                lblNote2.Text = string.Format(Resources.Uninstall_Note2, Program.sTrialDays);
                lnkNote.Text = Resources.Uninstall_Note3;

                // Example: form width 475 and panel width 405 give (475 - 405) / 2 = 35. A
                // negative result is clamped to 0 so that content wider than the form stays
                // left-aligned instead of starting past the left edge.
                int icI = (this.Width - flpSubHeading1.Width) / 2;
                if (icI < 0)
                    icI = 0;
                flpSubHeading1.Left = icI;

                icI = (this.Width - lblSubheading4.Width) / 2;
                if (icI < 0)
                    icI = 0;
                lblSubheading4.Left = icI;

                icI = (this.Width - flpPurchase.Width) / 2;
                if (icI < 0)
                    icI = 0;
                flpPurchase.Left = icI;

                // flpNote sits inside pnlNote, so it is centered against the panel's width, not
                // the form's.
                icI = (pnlNote.Width - flpNote.Width) / 2;
                if (icI < 0)
                    icI = 0;
                flpNote.Left = icI;
            }
            catch (System.Exception ex)
            {
                // If this throws, the steps after the failing line are skipped, so some text may
                // stay uncentered.
                Program.oErrorLog.Write("frmBeforeUninstall_Load", ex.Message, "frmBeforeUninstall");
            }
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Environment.Exit ends the whole process, not just this form, and returns 0 to
                // the caller.
                this.Close();
                System.Environment.Exit(0);
            }
            catch (System.Exception ex)
            {
                Program.oErrorLog.Write("btnClose_Click", ex.Message, "frmBeforeUninstall");
            }
        }

        private void btnFreeKey_Click(object sender, System.EventArgs e)
        {
            try
            {
                // This URL differs from the purchase link's: utm_source gets a "_free" suffix and
                // step is "appfree". The affiliate and sub IDs are appended only when they are
                // non-empty.
                string scPurchaseUrl = Program.sPurchasePageUrl + "?utm_source=" + Program.sSetupSource + "_free&utm_campaign=" + Program.sSetupCampaign + "&step=appfree";
                if (!String.IsNullOrEmpty(Program.sAffiliateId))
                    scPurchaseUrl += "&p_affid=" + Program.sAffiliateId;
                if (!String.IsNullOrEmpty(Program.sSubId))
                    scPurchaseUrl += "&subid=" + Program.sSubId;
                Process.Start(scPurchaseUrl);

                this.Close();

                // If opening the URL throws, the catch skips this relaunch and the exit, and the
                // form stays open.
                Process.Start(Application.ExecutablePath);
                Environment.Exit(6);
            }
            catch (System.Exception ex)
            {
                Program.oErrorLog.Write("btnFreeKey_Click", ex.Message, "frmBeforeUninstall");
            }
        }

        /// <summary>
        /// Does the same as the close button.
        /// </summary>
        private void btnContinue_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
                System.Environment.Exit(0);
            }
            catch (System.Exception ex)
            {
                Program.oErrorLog.Write("btnContinue_Click", ex.Message, "frmBeforeUninstall");
            }
        }

        private void lnkNote_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Unlike the buttons, this handler leaves the form open.
                Process.Start(Program.sContactPageUrl);
            }
            catch (System.Exception ex)
            {
                Program.oErrorLog.Write("lnkNote_LinkClicked", ex.Message, "frmBeforeUninstall");
            }
        }

        private void lblPurchaseLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Unlike the free-key URL, utm_source has no suffix and step is "app_unbuy". The
                // form stays open after the page opens.
                string scPurchaseUrl = Program.sPurchasePageUrl + "?utm_source=" + Program.sSetupSource + "&utm_campaign=" + Program.sSetupCampaign + "&step=app_unbuy";
                if (!String.IsNullOrEmpty(Program.sAffiliateId))
                    scPurchaseUrl += "&p_affid=" + Program.sAffiliateId;
                if (!String.IsNullOrEmpty(Program.sSubId))
                    scPurchaseUrl += "&subid=" + Program.sSubId;
                Process.Start(scPurchaseUrl);
            }
            catch (System.Exception ex)
            {
                Program.oErrorLog.Write("lblPurchaseLink_LinkClicked", ex.Message, "frmBeforeUninstall");
            }
        }
    }
}
