namespace YouTubeDownloader
{
    /// <summary>
    /// The free-key dialog that tmrFreeKey opens: the "Free Key" screen of frmTrial (Get Free Key,
    /// Purchase, Close).
    /// </summary>
    public class frmFreeKey : frmTrial
    {
    }
}
