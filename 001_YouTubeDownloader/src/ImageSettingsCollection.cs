namespace YouTubeDownloader
{
    /// <summary>
    /// The extra images of a TabButton3State or Button3State (its AdvancedImageSettings).
    /// </summary>
    public class ImageSettingsCollection : SettingsCollection<ImageSettings>
    {
        public ImageSettingsCollection(ITextSettingsViewBuilder viewBuilder) : base(viewBuilder)
        {
        }
    }
}
