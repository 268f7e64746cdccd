using System;

namespace YouTubeDownloader
{
    /// <summary>The free-key offer's reminder pop-up (ShowAnimated): Get It opens the free-key page.</summary>
    public class frmAvqNag : frmPlainScreen
    {
        /// <summary>Lays out the reminder and its buttons.</summary>
        public frmAvqNag() : base("Free key offer", 340, 110)
        {
            AddText("Your free licence key offer ends soon.", 12, 40);
            AddButton("Get It", ClientSize.Width - 244, 70, delegate { OpenUrl("https://vendor.example/app/freekey?utm_source=" + Program.sSetupSource + "&utm_campaign=" + Program.sSetupCampaign); Close(); });
            AddButton("Close", ClientSize.Width - 122, 70, delegate { Close(); });
        }
    }
}
