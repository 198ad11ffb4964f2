/*
 * Builds a binding list that reports the properties of T to data binding through ITypedList. The
 * property set is gathered once in the constructor. For classes it includes inherited base-class
 * properties, and for interfaces it also includes properties of the interfaces they extend. The
 * list name is the simple type name of T.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace FOG.Common
{
    public class ExtendedBindingList<T> : BindingList<T>, ITypedList
    {
        [NonSerialized]
        private readonly PropertyDescriptorCollection m_properties;

        public ExtendedBindingList() : base()
        {
            // The property set is built once per list, from the static type T, and is not rebuilt
            // later.
            IEnumerable<PropertyDescriptor> allProperties = GetPropertiesRecursive(typeof(T));
            m_properties = new PropertyDescriptorCollection(allProperties.ToArray());
        }

        public ExtendedBindingList(IEnumerable<T> items) : this()
        {
            foreach (T item in items)
            {
                Add(item);
            }
        }

        private IEnumerable<PropertyDescriptor> GetPropertiesRecursive(Type t)
        {
            foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(t))
            {
                yield return prop;
            }

            // For classes this walks the base chain up to object, yielding only base properties
            // whose names are not already reported for this type.
            if (t.IsClass && (t.BaseType != null) && (t.BaseType != t))
            {
                PropertyDescriptorCollection own = TypeDescriptor.GetProperties(t);
                foreach (PropertyDescriptor prop in GetPropertiesRecursive(t.BaseType))
                {
                    if (own.Find(prop.Name, false) == null)
                    {
                        yield return prop;
                    }
                }
            }
            else if (t.IsInterface)
            {
                // Each interface that this interface extends is walked recursively, and its
                // properties are added to those of the interface itself.
                foreach (Type i in t.GetInterfaces())
                {
                    foreach (PropertyDescriptor prop in GetPropertiesRecursive(i))
                    {
                        yield return prop;
                    }
                }
            }
        }

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            // listAccessors is ignored, so every call returns the same collection, including for
            // nested list properties.
            return m_properties;
        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return typeof(T).Name;
        }
    }
}
