/*
 * When the form loads, it writes a marker to the current user's registry saying the offer was
 * shown. The upgrade button opens the purchase page with tracking parameters, sets
 * bShowRegisterDialog and closes the form; the close button only closes it.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;

namespace YouTubeDownloader
{
    public partial class frmRegisterNag4 : Form
    {
        public frmRegisterNag4()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Becomes true only after Process.Start succeeds; if it throws, the flag stays false and
        /// the form stays open.
        /// </summary>
        public bool bShowRegisterDialog = false;

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnClose_Click", ex.Message, "frmRegisterNag4");
            }
        }

        private void btnUpgrade_Click(object sender, EventArgs e)
        {
            try
            {
                // Values are appended without URL encoding; e.g. source "web" and campaign "c1"
                // give "?utm_source=web&utm_campaign=c1&step=app_reg4".
                string purchaseUrl = Program.sPurchasePageUrl + "?utm_source=" + Program.sSetupSource + "&utm_campaign=" + Program.sSetupCampaign + "&step=app_reg4";
                if (!string.IsNullOrEmpty(Program.sAffiliateId))
                {
                    purchaseUrl += "&p_affid=" + Program.sAffiliateId;
                }
                if (!string.IsNullOrEmpty(Program.sSubId))
                {
                    purchaseUrl += "&subid=" + Program.sSubId;
                }
                Process.Start(purchaseUrl);

                bShowRegisterDialog = true;
                this.Close();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnUpgrade_Click", ex.Message, "frmRegisterNag4");
            }
        }

        private void frmRegisterNag4_Load(object sender, EventArgs e)
        {
            // Opened writable so CreateSubKey can write beneath it; if Software is missing,
            // nothing is recorded.
            RegistryKey regKeySoftware = Registry.CurrentUser.OpenSubKey("Software", true);
            RegistryKey regKeyApp = null;

            try
            {
                if (regKeySoftware != null)
                {
                    // CreateSubKey opens the key if it already exists, so later loads just
                    // overwrite the value.
                    regKeyApp = regKeySoftware.CreateSubKey(Program.sRegistrySubLocation);

                    if (regKeyApp != null)
                    {
                        // A bool passed to SetValue is stored as the string "True".
                        regKeyApp.SetValue("Offer11Shown", true);
                    }
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("frmRegisterNag4_Load", ex.Message, "frmRegisterNag4");
            }
            finally
            {
                // Runs even when the write fails, releasing both handles, child before parent.
                if (regKeyApp != null) { regKeyApp.Close(); regKeyApp = null; }
                if (regKeySoftware != null) { regKeySoftware.Close(); regKeySoftware = null; }
            }
        }
    }
}
