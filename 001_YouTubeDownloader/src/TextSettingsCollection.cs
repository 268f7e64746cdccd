/*
 * Holds TextSettings items and reports their bindable columns through ITypedList. The columns come
 * from the injected view builder and are asked for once, then cached.
 */
using System.ComponentModel;
using System.Collections.Generic;
namespace YouTubeDownloader
{
	// TextSettingsCollection class
	public class TextSettingsCollection : List<TextSettings>, ITypedList
	{
		protected ITextSettingsViewBuilder _viewBuilder;
		protected PropertyDescriptorCollection _props;

		public TextSettingsCollection(ITextSettingsViewBuilder viewBuilder)
		{
			_viewBuilder = viewBuilder;
		}

		// Determine the list's columns
		public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			// Create the collection if necessary
			if (_props == null)
			{
				// This runs on the first call only. Later calls return the same cached collection,
				// whatever listAccessors holds.
				_props = _viewBuilder.GetView();
			}

			return _props;
		}

		public string GetListName(PropertyDescriptor[] listAccessors)
		{
			return "";
		}
	}
}
