namespace YouTubeDownloader
{
    /// <summary>
    /// The nag shown once the free key has expired: the upgrade nag of frmRegisterNag4, whose
    /// Upgrade button opens the purchase page and sets bShowRegisterDialog for the caller.
    /// </summary>
    public class frmRegisterNag3 : frmRegisterNag4
    {
    }
}
