using System;

namespace YouTubeDownloader
{
    /// <summary>The free-key offer: Get Free Key opens the vendor's free-key page.</summary>
    public class frmFreeKey : frmPlainScreen
    {
        /// <summary>The vendor's free-key page.</summary>
        private const string sFreeKeyUrl = "https://vendor.example/freekey";

        /// <summary>Lays out the offer and its buttons.</summary>
        public frmFreeKey() : base("Free key", 400, 110)
        {
            AddText("Get a free licence key for the full version, available for a limited time.", 12, 40);
            AddButton("Get Free Key", ClientSize.Width - 244, 70, delegate { OpenUrl(sFreeKeyUrl + "?utm_source=" + Program.sSetupSource + "&utm_campaign=" + Program.sSetupCampaign); Close(); });
            CancelButton = AddButton("Close", ClientSize.Width - 122, 70, delegate { Close(); });
        }
    }
}
