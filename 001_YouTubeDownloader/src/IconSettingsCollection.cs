namespace YouTubeDownloader
{
    /// <summary>
    /// The icons of a TabButton3State or Button3State (its AdvancedIconSettings).
    /// </summary>
    public class IconSettingsCollection : SettingsCollection<IconSettings>
    {
        public IconSettingsCollection(ITextSettingsViewBuilder viewBuilder) : base(viewBuilder)
        {
        }
    }
}
