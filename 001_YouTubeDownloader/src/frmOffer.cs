/*
 * Shows a promotional offer dialog and records that the user has seen it. The constructor fills
 * the designer-built labels from localized resources, picks the heading by location and resizes
 * its font by language code, then copies each label's text into a tooltip. Load centers the bottom
 * line of text. Each button writes "offerviewed" = 1 under the current user's Software key at
 * Program.sRegistrySubLocation, then closes the dialog; Purchase first opens a purchase page whose
 * query string carries tracking values. Each method catches its exceptions and writes the message
 * to Program.oErrorLog under its own name and the form name.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace YouTubeDownloader
{
    public partial class frmOffer : Form 
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct LPPOINT
        {
            public long x;
            public long y;
        }

        [DllImport("user32.dll")]
        private static extern int GetCursorPos(out LPPOINT oPoint);

        [DllImport("user32.dll")]
        private static extern IntPtr WindowFromPoint(LPPOINT oPoint);

        string sParamValue = "2";
        private int nCloseCount;

        public frmOffer()
        {
            // InitializeComponent must run first, because the code below replaces fonts and text
            // on label fields that it creates.
            InitializeComponent();
            try
            {
                this.Text = Program.GetAssemblyTitle();

                // The "in" location swaps in another heading resource and a 26 px font, but the
                // language checks below run afterwards and can override that size; for example,
                // location "in" with language "nl" ends at 22 px.
                string sOfferHeading = Properties.Resources.Offer_FestiveOffer;
                if (Program.sCurrentLocation == "in")
                {
                    sOfferHeading = Properties.Resources.Offer_FestiveOfferIndia;
                    lblOfferHeading.Font = new System.Drawing.Font(lblOfferHeading.Font.FontFamily, 26, lblOfferHeading.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                }

                // At most one branch applies. Any unlisted code keeps the designer's 31 px. Each
                // new Font keeps the family and style and changes only the pixel size.
                if (Program.sLanguageCode == "da")
                {
                    lblOfferHeading.Font = new System.Drawing.Font(lblOfferHeading.Font.FontFamily, 26, lblOfferHeading.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                }
                else if (Program.sLanguageCode == "nl")
                {
                    lblOfferHeading.Font = new System.Drawing.Font(lblOfferHeading.Font.FontFamily, 22, lblOfferHeading.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                }
                else if (Program.sLanguageCode == "hi")
                {
                    lblOfferHeading.Font = new System.Drawing.Font(lblOfferHeading.Font.FontFamily, 26, lblOfferHeading.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                }
                else if (Program.sLanguageCode == "fi")
                {
                    lblOfferHeading.Font = new System.Drawing.Font(lblOfferHeading.Font.FontFamily, 24, lblOfferHeading.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                }
                else if (Program.sLanguageCode == "fr")
                {
                    lblOfferHeading.Font = new System.Drawing.Font(lblOfferHeading.Font.FontFamily, 24, lblOfferHeading.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                }
                else if (Program.sLanguageCode == "de")
                {
                    lblOfferHeading.Font = new System.Drawing.Font(lblOfferHeading.Font.FontFamily, 24, lblOfferHeading.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                }
                else if (Program.sLanguageCode == "it")
                {
                    lblOfferHeading.Font = new System.Drawing.Font(lblOfferHeading.Font.FontFamily, 22, lblOfferHeading.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                }
                else if (Program.sLanguageCode == "no")
                {
                    lblOfferHeading.Font = new System.Drawing.Font(lblOfferHeading.Font.FontFamily, 26, lblOfferHeading.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                }
                else if (Program.sLanguageCode == "pt")
                {
                    lblOfferHeading.Font = new System.Drawing.Font(lblOfferHeading.Font.FontFamily, 26, lblOfferHeading.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                }
                else if (Program.sLanguageCode == "es")
                {
                    // Spanish and Russian also shrink the bottom text from the designer's 11 px to
                    // 9 px.
                    lblOfferHeading.Font = new System.Drawing.Font(lblOfferHeading.Font.FontFamily, 19, lblOfferHeading.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                    lblBottomText.Font = new System.Drawing.Font(lblBottomText.Font.FontFamily, 9, lblBottomText.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                }
                else if (Program.sLanguageCode == "sv")
                {
                    lblOfferHeading.Font = new System.Drawing.Font(lblOfferHeading.Font.FontFamily, 22, lblOfferHeading.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                }
                else if (Program.sLanguageCode == "ru")
                {
                    lblOfferHeading.Font = new System.Drawing.Font(lblOfferHeading.Font.FontFamily, 16, lblOfferHeading.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                    lblBottomText.Font = new System.Drawing.Font(lblBottomText.Font.FontFamily, 9, lblBottomText.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                }
                else if (Program.sLanguageCode == "ja")
                {
                    lblOfferHeading.Font = new System.Drawing.Font(lblOfferHeading.Font.FontFamily, 26, lblOfferHeading.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                }

                // The heading label is AutoSize, so its width follows both the text chosen here
                // and the font chosen above.
                lblOfferHeading.Text = sOfferHeading;
                lblProductSubHeading.Text = Properties.Resources.Offer_ProductSubHeading;

                lblFeature1.Text = Properties.Resources.Offer_Feature1;
                lblFeature2.Text = Properties.Resources.Offer_Feature2;
                lblFeature3.Text = Properties.Resources.Offer_Feature3;
                lblFeature4.Text = Properties.Resources.Offer_Feature4;

                lblBottomText.Text = Properties.Resources.Offer_BottomText;
                // Tooltips are set after the localized text, so hovering shows the final strings
                // rather than the designer's text.
                toolTip1.SetToolTip(lblOfferHeading, lblOfferHeading.Text);
                toolTip1.SetToolTip(lblProductSubHeading, lblProductSubHeading.Text);
                toolTip1.SetToolTip(lblFeature1, lblFeature1.Text);
                toolTip1.SetToolTip(lblFeature2, lblFeature2.Text);
                toolTip1.SetToolTip(lblFeature3, lblFeature3.Text);
                toolTip1.SetToolTip(lblFeature4, lblFeature4.Text);
                toolTip1.SetToolTip(lblBottomText, lblBottomText.Text);
            }
            catch (Exception ex)
            {
                // Every step shares this one try, so an exception leaves the remaining labels with
                // their designer text.
                Program.oErrorLog.Write("frmOffer", ex.Message, "frmOffer");
            }
        }

        private void frmOffer_Load(object sender, EventArgs e)
        {
            try
            {
                // This centering uses the label's width after AutoSize has applied the localized
                // text and font. The form has no border, so Width is 456; with a 110 px label,
                // Left becomes (456 - 110) / 2 = 173.
                lblBottomText.Left = (this.Width - lblBottomText.Width) / 2;                
                this.BringToFront();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("frmOffer_Load", ex.Message, "frmOffer");
            }
        }

        private void btnPurchase_Click(object sender, EventArgs e)
        {
            try
            {
                // The location, campaign and source are always appended. For location "in", the
                // query ends with "&cn=in".
                string sPurchaseUrl = Program.sPurchasePageUrl + "?utm_source=" + Program.sSetupSource + "&utm_campaign=" + Program.sSetupCampaign + "&step=app_offer&promo=festiveoffer&cn=" + Program.sCurrentLocation;
                // The affiliate and sub-id parameters are added only when non-empty, so a blank
                // value adds no parameter.
                if (!string.IsNullOrEmpty(Program.sAffiliateId))
                    sPurchaseUrl = sPurchaseUrl + "&p_affid=" + Program.sAffiliateId;
                if (!string.IsNullOrEmpty(Program.sSubId))
                    sPurchaseUrl = sPurchaseUrl + "&subid=" + Program.sSubId;

                // If this call throws, SetOfferViewed and Close are skipped. The offer then stays
                // unmarked and the dialog stays open.
                Process.Start(sPurchaseUrl);
                SetOfferViewed();
                Close();

                this.BringToFront();
                this.WindowState = FormWindowState.Normal;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnPurchase_Click", ex.Message, "frmOffer");
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // The close path marks the offer exactly like the purchase path, so dismissing the
                // offer counts as having viewed it.
                SetOfferViewed();
                Close();

                this.BringToFront();
                this.WindowState = FormWindowState.Normal;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnClose_Click", ex.Message, "frmOffer");
            }
        }

        /// <summary>
        /// Opens HKCU\Software for writing and stores the flag in the program's subkey. Errors are
        /// only logged, so the calling button still closes the dialog.
        /// </summary>
        private void SetOfferViewed()
        {
            try
            {
                RegistryKey softKey = Registry.CurrentUser.OpenSubKey("Software", true);
                RegistryKey key = null;

                // CreateSubKey opens the subkey if it already exists, so repeated calls just
                // overwrite the same value.
                key = softKey.CreateSubKey(Program.sRegistrySubLocation);

                if (key != null)
                {
                    // An int value is stored as a DWORD.
                    key.SetValue("offerviewed", 1);
                    key.Close();
                    key = null;
                }
                softKey.Close();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("SetOfferViewed", ex.Message, "frmOffer");
            }
        }
    }
}
