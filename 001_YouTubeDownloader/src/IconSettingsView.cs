using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace YouTubeDownloader
{
    /// <summary>
    /// Supplies the columns a bound list of IconSettings shows, in this order: the four state
    /// icons, then IconLeft and IconTop. As in TextSettingsView, the columns are read-only.
    /// </summary>
    public class IconSettingsView : ITextSettingsViewBuilder
    {
        /// <summary>
        /// Builds one read-only descriptor per IconSettings property.
        /// </summary>
        public PropertyDescriptorCollection GetView()
        {
            List<PropertyDescriptor> props = new List<PropertyDescriptor>
            {
                new DynamicPropertyDescriptor(typeof(IconSettings), "NormalIcon", typeof(Icon), delegate(object t) { return ((IconSettings)t).NormalIcon; }, null),
                new DynamicPropertyDescriptor(typeof(IconSettings), "HoverIcon", typeof(Icon), delegate(object t) { return ((IconSettings)t).HoverIcon; }, null),
                new DynamicPropertyDescriptor(typeof(IconSettings), "DownIcon", typeof(Icon), delegate(object t) { return ((IconSettings)t).DownIcon; }, null),
                new DynamicPropertyDescriptor(typeof(IconSettings), "DisabledIcon", typeof(Icon), delegate(object t) { return ((IconSettings)t).DisabledIcon; }, null),
                new DynamicPropertyDescriptor(typeof(IconSettings), "IconLeft", typeof(int), delegate(object t) { return ((IconSettings)t).IconLeft; }, null),
                new DynamicPropertyDescriptor(typeof(IconSettings), "IconTop", typeof(int), delegate(object t) { return ((IconSettings)t).IconTop; }, null),
            };
            return new PropertyDescriptorCollection(props.ToArray());
        }
    }
}
