/*
 * Shows a borderless trial dialog whose two buttons open the purchase page with tracking query
 * parameters, and whose load handler records that the offer was shown. The two click handlers
 * build the same URL and differ only in the step value. Affiliate and sub id parameters are
 * appended only when they are non-empty. On load, the shared Program date and count fields are
 * updated first and then written to a subkey under HKCU\Software. Each click and load handler
 * swallows exceptions, so a failure leaves the dialog as it was with no message.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;

namespace YouTubeDownloader
{
    public partial class frmTrial : Form
    {
        public frmTrial()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception)
            {

            }
        }

        private void btnFreeKey_Click(object sender, EventArgs e)
        {
            try
            {
                // Values are appended as they are; for example, source "setup" and campaign "c1"
                // give ?utm_source=setup&utm_campaign=c1&step=app_trial_freekey after the page
                // URL.
                string sNewUrl = Program.sPurchasePageUrl +

                    "?utm_source=" + Program.sSetupSource +
                    "&utm_campaign=" + Program.sSetupCampaign +
                    "&step=app_trial_freekey";

                // A null or empty id adds no parameter, so the URL never carries an empty p_affid
                // or subid.
                if (!string.IsNullOrEmpty(Program.sAffiliateId))
                {
                    sNewUrl = sNewUrl + "&p_affid=" + Program.sAffiliateId;
                }

                if (!string.IsNullOrEmpty(Program.sSubId))
                {
                    sNewUrl = sNewUrl + "&subid=" + Program.sSubId;
                }
                // Any exception from opening the URL is caught below and ignored.
                Process.Start(sNewUrl);
            }
            catch (Exception)
            {

            }
        }

        private void btnPurchase_Click(object sender, EventArgs e)
        {
            try
            {
                // Matches btnFreeKey_Click except for the step value, which lets the two clicks be
                // told apart.
                string sNewUrl = Program.sPurchasePageUrl + 
                    
                    "?utm_source=" + Program.sSetupSource + 
                    "&utm_campaign=" + Program.sSetupCampaign + 
                    "&step=app_trial_purchase";

                if (!string.IsNullOrEmpty(Program.sAffiliateId))
                {
                    sNewUrl = sNewUrl + "&p_affid=" + Program.sAffiliateId;
                }

                if (!string.IsNullOrEmpty(Program.sSubId))
                {
                    sNewUrl = sNewUrl + "&subid=" + Program.sSubId;
                }
                Process.Start(sNewUrl);
            }
            catch (Exception)
            {

            }
        }

        private void frmTrial_Load(object sender, EventArgs e)
        {
            try
            {
                //increment last shown date count
                Program.m_LastOfferShownDate20191022 = Program.GetCurrentDate();
                // The in-memory values change before the registry write, so they are updated even
                // if the write fails.
                Program.m_LastOfferShownCount20191022 = Program.m_LastOfferShownCount20191022 + 1;
                RegistryKey regLocation1 = Registry.CurrentUser.OpenSubKey("Software", true);
                RegistryKey oDlKey = null;
                // CreateSubKey opens the subkey if it exists or creates it, and it needs the
                // parent opened writable as above.
                oDlKey = regLocation1.CreateSubKey(Program.sRegistrySubLocation);
                if (oDlKey != null)
                {
                    oDlKey.SetValue("LastOfferShownDate20191022", Program.m_LastOfferShownDate20191022);
                    oDlKey.SetValue("LastOfferShownCount20191022", Program.m_LastOfferShownCount20191022);
                    oDlKey.Close();
                    oDlKey = null;
                }
                // Reached only when nothing threw; an exception skips closing the keys.
                regLocation1.Close();
            }
            catch (Exception)
            {

            }
        }

    }
}
