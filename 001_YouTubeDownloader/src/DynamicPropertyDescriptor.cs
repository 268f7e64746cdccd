using System;
using System.ComponentModel;

namespace YouTubeDownloader
{
    /// <summary>
    /// A column of a settings view: a property descriptor that reads a value through a getter
    /// delegate and writes it through a setter delegate. With no setter the column is read-only.
    /// </summary>
    public class DynamicPropertyDescriptor : PropertyDescriptor
    {
        #region private member variables
        private Type m_ComponentType;
        private Type m_PropertyType;
        private Func<object, object> m_Getter;
        private Action<object, object> m_Setter;
        #endregion

        #region Constructor
        /// <summary>
        /// Describes the property sName of type oPropertyType on items of type oComponentType.
        /// </summary>
        public DynamicPropertyDescriptor(Type oComponentType, string sName, Type oPropertyType, Func<object, object> oGetter, Action<object, object> oSetter)
            : base(sName, null)
        {
            m_ComponentType = oComponentType;
            m_PropertyType = oPropertyType;
            m_Getter = oGetter;
            m_Setter = oSetter;
        }
        #endregion

        #region PropertyDescriptor members
        /// <summary>
        /// The item type the column reads from.
        /// </summary>
        public override Type ComponentType
        {
            get { return m_ComponentType; }
        }

        /// <summary>
        /// The type of the column's values.
        /// </summary>
        public override Type PropertyType
        {
            get { return m_PropertyType; }
        }

        /// <summary>
        /// True when no setter was given.
        /// </summary>
        public override bool IsReadOnly
        {
            get { return m_Setter == null; }
        }

        /// <summary>
        /// Reads the value from the item through the getter; an item of another type throws.
        /// </summary>
        public override object GetValue(object component)
        {
            return m_Getter(component);
        }

        /// <summary>
        /// Writes the value through the setter, if there is one, and raises ValueChanged.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            if (m_Setter != null)
            {
                m_Setter(component, value);
                OnValueChanged(component, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The columns have no default to reset to.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            return false;
        }

        /// <summary>
        /// Nothing to reset (see CanResetValue).
        /// </summary>
        public override void ResetValue(object component)
        {
        }

        /// <summary>
        /// The values are not serialized by the designer.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
        #endregion
    }
}
