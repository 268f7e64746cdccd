using System;

namespace YouTubeDownloader
{
    /// <summary>
    /// The nag shown when the free key has expired: Upgrade Now opens the purchase page, Enter Key
    /// asks the caller (bShowRegisterDialog) to open the register dialog.
    /// </summary>
    public class frmRegisterNag3 : frmPlainScreen
    {
        /// <summary>True when the user chose to enter a licence key.</summary>
        public bool bShowRegisterDialog = false;

        /// <summary>Lays out the message and the three buttons.</summary>
        public frmRegisterNag3() : base("Free key expired", 420, 130)
        {
            AddText("Your free key has expired. Upgrade to the full version to keep all features, or enter your licence key.", 12, 48);
            AddButton("Upgrade Now", ClientSize.Width - 366, 90, delegate { OpenUrl(GetPurchaseUrl("app_reg3")); });
            AddButton("Enter Key", ClientSize.Width - 244, 90, delegate { bShowRegisterDialog = true; Close(); });
            CancelButton = AddButton("Close", ClientSize.Width - 122, 90, delegate { Close(); });
        }
    }
}
