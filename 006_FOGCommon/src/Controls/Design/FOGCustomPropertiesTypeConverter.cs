using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace FOG.Common.Controls.Design
{
    /// <summary>
    /// A type converter that lets a component change the attributes of its properties as the
    /// property grid shows them, for example to hide properties of a base control.
    /// </summary>
    public abstract class FOGCustomPropertiesTypeConverter<T> : TypeConverter where T : class
    {
        /// <summary>
        /// Returned by GetPropertyAttributes for a property that stays as it is.
        /// </summary>
        protected static readonly Attribute[] EmptyAttributes = new Attribute[0];

        /// <summary>
        /// The attributes to add to the given property of the component.
        /// </summary>
        protected abstract Attribute[] GetPropertyAttributes(T component, PropertyDescriptor property);

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            var result = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(value, attributes, true))
            {
                Attribute[] added = GetPropertyAttributes(value as T, property) ?? EmptyAttributes;
                PropertyDescriptor descriptor = added.Length == 0
                    ? property
                    : TypeDescriptor.CreateProperty(property.ComponentType, property, added);
                // An added attribute may take the property out of the requested set, e.g. Browsable(false).
                if (attributes == null || descriptor.Attributes.Contains(attributes))
                {
                    result.Add(descriptor);
                }
            }
            return new PropertyDescriptorCollection(result.ToArray(), true);
        }
    }
}
