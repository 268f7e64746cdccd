/*
 * Shows a borderless 400x555 offer window that slides up into the bottom-right corner of the
 * primary screen, records that it was shown, and opens a purchase page on request. ShowAnimated
 * places the form just below the working area and starts tmrLoad, and each tick lifts it by 10
 * pixels until its bottom edge meets the working area's bottom. On load, the shown date and count
 * kept in Program are updated and written under the application's key in the current user's
 * Software registry key.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace YouTubeDownloader
{
    public partial class frmComboOffer : Form
    {
        public frmComboOffer()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception) { }
        }

        private void btnPurchase_Click(object sender, EventArgs e)
        {
            try
            {
                // The source, campaign and step parameters are always sent, while affid and subid
                // are added only when set, so an empty value leaves the parameter out instead of
                // sending it blank.
                string url = string.Concat(Program.sPurchasePageUrl, "?", "utm_source=", Program.sSetupSource, "&utm_campaign=", Program.sSetupCampaign, "&step=app_fvdwscombo_purchase");

                if (!string.IsNullOrEmpty(Program.sAffiliateId))
                {
                    url = url + "&p_affid=" + Program.sAffiliateId;
                }

                if (!string.IsNullOrEmpty(Program.sSubId))
                {
                    url = url + "&subid=" + Program.sSubId;
                }

                // Any failure here is swallowed, so the click then does nothing visible.
                Process.Start(url);
            }
            catch (Exception) 
            {
            }
        }

        private void frmComboOffer_Load(object sender, EventArgs e)
        {
            try
            {
                // The in-memory date and count change before the registry write, so they still
                // record this showing if that write fails.
                Program.m_LastOfferShownDate20191022 = Program.GetCurrentDate();
                Program.m_LastComboOfferShownCount20191022++;
                
                // If Software cannot be opened, keySoftware is null, the next call throws, and the
                // catch skips saving.
                RegistryKey keySoftware = Registry.CurrentUser.OpenSubKey("Software", true);
                RegistryKey keyAppLoc = null;
                keyAppLoc = keySoftware.CreateSubKey(Program.sRegistrySubLocation);
                if (keyAppLoc != null)
                {
                    keyAppLoc.SetValue("LastOfferShownDate20191022", Program.m_LastOfferShownDate20191022);
                    keyAppLoc.SetValue("LastComboOfferShownCount20191022", Program.m_LastComboOfferShownCount20191022);
                    keyAppLoc.Close();
                    keyAppLoc = null;
                }
                keySoftware.Close();
            }
            catch (Exception)
            {
            }
        }

        public void ShowAnimated()
        {
            try
            {
                // Y starts at the working area's Bottom, so the form begins fully below the
                // visible area.
                this.Location = new Point(Screen.PrimaryScreen.WorkingArea.Width - this.Width, Screen.PrimaryScreen.WorkingArea.Bottom);
                this.Show();
                TopMost = true;
                tmrLoad.Enabled = true;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ShowAnimated", ex.Message, "frmComboOffer");
            }
        }

        private void tmrLoad_Tick(object sender, EventArgs e)
        {
            try
            {
                Rectangle r = Screen.PrimaryScreen.WorkingArea;
                // Example: bottom 1040 and height 555 give a target of 485, and ticks go 1040,
                // 1030 … 490, then 480 is clamped to 485 and the timer stops.
                int nBottomLocation_Y = r.Bottom - this.Height;
                if (this.Location.Y > nBottomLocation_Y)
                {
                    int nNewLocationY = this.Location.Y - 10;
                    if (nNewLocationY < nBottomLocation_Y)
                    {
                        nNewLocationY = nBottomLocation_Y;
                        tmrLoad.Enabled = false;
                    }
                    this.Location = new Point(this.Location.X, nNewLocationY);
                }
                else
                {
                    tmrLoad.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("tmrLoad_Tick", ex.Message, "frmComboOffer");
            }
        }

    }
}
