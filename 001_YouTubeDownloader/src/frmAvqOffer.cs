using System;

namespace YouTubeDownloader
{
    /// <summary>
    /// The free-key offer shown at start during its first days: Get Free Key opens the free-key page
    /// while the offer runs; once its days are over it tells the caller (bKeyExpired).
    /// </summary>
    public class frmAvqOffer : frmPlainScreen
    {
        /// <summary>True when the offer's days (Program.nFreekey48hdate + 2) are over.</summary>
        public bool bKeyExpired = false;

        /// <summary>Lays out the offer and its buttons.</summary>
        public frmAvqOffer() : base("Free key offer", 400, 110)
        {
            AddText("For a limited time you can get a free licence key for the full version.", 12, 40);
            AddButton("Get Free Key", ClientSize.Width - 244, 70, btnGetKey_Click);
            CancelButton = AddButton("Close", ClientSize.Width - 122, 70, delegate { Close(); });
        }

        /// <summary>Opens the free-key page, or closes with bKeyExpired once the offer is over.</summary>
        private void btnGetKey_Click(object sender, EventArgs e)
        {
            try
            {
                int nDays = Convert.ToInt32(DateTime.Now.Date.Subtract(new DateTime(2013, 7, 10)).TotalDays);
                bKeyExpired = nDays > Program.nFreekey48hdate + 2;
                if (!bKeyExpired)
                    OpenUrl("https://vendor.example/app/freekey?utm_source=" + Program.sSetupSource + "&utm_campaign=" + Program.sSetupCampaign);
                Close();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("btnGetKey_Click", ex.Message);
            }
        }
    }
}
