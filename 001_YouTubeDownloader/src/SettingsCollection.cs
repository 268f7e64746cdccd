using System.ComponentModel;
using System.Collections.Generic;

namespace YouTubeDownloader
{
    /// <summary>
    /// A list of a button's extra settings (images or icons) that, as a bound list, shows the
    /// columns its view builder gives, as TextSettingsCollection does for texts.
    /// </summary>
    public class SettingsCollection<T> : List<T>, ITypedList
    {
        #region private member variables
        /// <summary>
        /// Source of the column layout, read on the first binding request.
        /// </summary>
        protected ITextSettingsViewBuilder _viewBuilder;
        protected PropertyDescriptorCollection _props;
        #endregion

        #region Constructor
        public SettingsCollection(ITextSettingsViewBuilder viewBuilder)
        {
            _viewBuilder = viewBuilder;
        }
        #endregion

        #region ITypedList members
        /// <summary>
        /// Returns the list's columns, built once by the view builder and then cached.
        /// </summary>
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            if (_props == null)
            {
                _props = _viewBuilder.GetView();
            }
            return _props;
        }

        /// <summary>
        /// The list has no name of its own.
        /// </summary>
        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return "";
        }
        #endregion
    }
}
