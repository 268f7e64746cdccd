/*
 * Describes the columns a TextSettingsCollection shows when bound: eleven property descriptors for
 * the text, four fonts, four colors and two float offsets of a TextSettings. Each descriptor reads
 * its value through a delegate that casts the bound object to TextSettings. The cast throws
 * InvalidCastException for any other item type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
namespace YouTubeDownloader
{
	public class TextSettingsView : ITextSettingsViewBuilder
	{
		/// <summary>
		/// Builds a new collection on every call. TextSettingsCollection keeps only the first one
		/// it receives, so a change here reaches only collections that have not yet been asked for
		/// their columns.
		/// </summary>
		public PropertyDescriptorCollection GetView()
		{
			// create a list to simplify adding objects at runtime
			List<PropertyDescriptor> props = new List<PropertyDescriptor>
			{
			   new DynamicPropertyDescriptor(typeof(TextSettings), "Text", typeof(string), delegate(object t) { return ((TextSettings)t).Text; }, null),
               new DynamicPropertyDescriptor(typeof(TextSettings), "TextNormalFont", typeof(Font), delegate(object t) { return ((TextSettings)t).TextNormalFont; }, null),
			   new DynamicPropertyDescriptor(typeof(TextSettings), "TextHoverFont", typeof(Font), delegate(object t) { return ((TextSettings)t).TextHoverFont; }, null),
			   new DynamicPropertyDescriptor(typeof(TextSettings), "TextDownFont", typeof(Font), delegate(object t) { return ((TextSettings)t).TextDownFont; }, null),
			   new DynamicPropertyDescriptor(typeof(TextSettings), "TextDisabledFont", typeof(Font), delegate(object t) { return ((TextSettings)t).TextDisabledFont; }, null),
			   new DynamicPropertyDescriptor(typeof(TextSettings), "TextNormalColor", typeof(Color), delegate(object t) { return ((TextSettings)t).TextNormalColor; }, null),
			   new DynamicPropertyDescriptor(typeof(TextSettings), "TextHoverColor", typeof(Color), delegate(object t) { return ((TextSettings)t).TextHoverColor; }, null),
			   new DynamicPropertyDescriptor(typeof(TextSettings), "TextDownColor", typeof(Color), delegate(object t) { return ((TextSettings)t).TextDownColor; }, null),
			   new DynamicPropertyDescriptor(typeof(TextSettings), "TextDisabledColor", typeof(Color), delegate(object t) { return ((TextSettings)t).TextDisabledColor; }, null),
			   new DynamicPropertyDescriptor(typeof(TextSettings), "TextLeft", typeof(float), delegate(object t) { return ((TextSettings)t).TextLeft; }, null),
			   new DynamicPropertyDescriptor(typeof(TextSettings), "TextTop", typeof(float), delegate(object t) { return ((TextSettings)t).TextTop; }, null),
			};


			// convert the list to a PropertyDescriptorCollection
			PropertyDescriptor[] array = new PropertyDescriptor[props.Count];
			// The PropertyDescriptorCollection constructor takes an array, so the list is copied
			// into one sized to props.Count. The list order becomes the column order.
			props.CopyTo(array);	// copy the list to the array
			return new PropertyDescriptorCollection(array);
		}
	}
}
