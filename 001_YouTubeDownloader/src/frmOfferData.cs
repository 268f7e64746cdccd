namespace YouTubeDownloader
{
    /// <summary>The offer screen showing the recommended links it is handed (modal form of frmMessage).</summary>
    public class frmOfferData : frmMessage
    {
        /// <summary>Lays out the offer's heading and Close.</summary>
        public frmOfferData() : base("Offer", "Offers for you:")
        {
        }
    }
}
