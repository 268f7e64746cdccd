using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace YouTubeDownloader
{
    /// <summary>
    /// Supplies the columns a bound list of ImageSettings shows, in this order: the four state
    /// images, then ImageLeft and ImageTop. As in TextSettingsView, the columns are read-only.
    /// </summary>
    public class ImageSettingsView : ITextSettingsViewBuilder
    {
        /// <summary>
        /// Builds one read-only descriptor per ImageSettings property.
        /// </summary>
        public PropertyDescriptorCollection GetView()
        {
            List<PropertyDescriptor> props = new List<PropertyDescriptor>
            {
                new DynamicPropertyDescriptor(typeof(ImageSettings), "ImageNormal", typeof(Image), delegate(object t) { return ((ImageSettings)t).ImageNormal; }, null),
                new DynamicPropertyDescriptor(typeof(ImageSettings), "ImageHover", typeof(Image), delegate(object t) { return ((ImageSettings)t).ImageHover; }, null),
                new DynamicPropertyDescriptor(typeof(ImageSettings), "ImageDown", typeof(Image), delegate(object t) { return ((ImageSettings)t).ImageDown; }, null),
                new DynamicPropertyDescriptor(typeof(ImageSettings), "ImageDisabled", typeof(Image), delegate(object t) { return ((ImageSettings)t).ImageDisabled; }, null),
                new DynamicPropertyDescriptor(typeof(ImageSettings), "ImageLeft", typeof(int), delegate(object t) { return ((ImageSettings)t).ImageLeft; }, null),
                new DynamicPropertyDescriptor(typeof(ImageSettings), "ImageTop", typeof(int), delegate(object t) { return ((ImageSettings)t).ImageTop; }, null),
            };
            return new PropertyDescriptorCollection(props.ToArray());
        }
    }
}
