using System.ComponentModel;

namespace YouTubeDownloader
{
    /// <summary>
    /// Supplies the columns of a bound settings list (TextSettingsCollection,
    /// ImageSettingsCollection, IconSettingsCollection) through ITypedList.GetItemProperties.
    /// </summary>
    public interface ITextSettingsViewBuilder
    {
        /// <summary>
        /// Returns one property descriptor per column, in column order.
        /// </summary>
        PropertyDescriptorCollection GetView();
    }
}
