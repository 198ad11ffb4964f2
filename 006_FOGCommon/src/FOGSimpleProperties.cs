using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using FOG.Interfaces;

namespace FOG.Common
{
    /// <summary>
    /// A collection of simple properties
    /// </summary>
    [Serializable]
    public sealed class FOGSimpleProperties : IFOGSimpleProperties
    {
        /// <summary>
        /// The constructor
        /// </summary>
        public FOGSimpleProperties()
        {
            Properties = new List<FogSimpleProperty>();
        }

        /// <summary>
        /// Returns null both when no property has the name and when the found property's value is
        /// null.
        /// </summary>
        public string GetValueByName(string name)
        {
            var property = GetPropertyByName(name);
            return property == null ? null : property.Value;
        }

        /// <summary>
        /// Returns the number of properties
        /// </summary>
        [XmlIgnore()]
        public int Count
        {
            get
            {
                return Properties.Count;
            }
        }

        /// <summary>
        /// Check if there exists any property by given name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool Contains(string name)
        {
            // Unlike GetPropertyByName, this does not skip null entries, so a null in the list
            // throws NullReferenceException.
            return Properties.Any(property => property.Name == name);
        }

        /// <summary>
        /// Empty the collection
        /// </summary>
        public void Clear()
        {
            Properties.Clear();
        }

        /// <summary>
        /// remove property by given name
        /// </summary>
        /// <param name="propName"></param>
        /// <returns></returns>
        public bool RemoveProperty(string propName)
        {
            var index = Properties.FindIndex(p => p != null && p.Name == propName);
            if (index >= 0)
            {
                Properties.RemoveAt(index);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Add property to the collection
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public bool AddProperty(IFOGSimpleProperty property)
        {
            // A duplicate name or a non-FogSimpleProperty is rejected with false; a null argument
            // throws.
            if (!Contains(property.Name) && (property is FogSimpleProperty))
            {
                Properties.Add((FogSimpleProperty) property);
                return true;
            }
            return false;
        }

        public IFOGSimpleProperty GetPropertyByName(string propName)
        {
            return Properties.FirstOrDefault(p => p != null && p.Name == propName);
        }

        /// <summary>
        /// The index is not range-checked, so an invalid index throws ArgumentOutOfRangeException;
        /// a null entry gives null.
        /// </summary>
        public string get_PropertyName(int index)
        {
            return Properties[index] == null ? null : Properties[index].Name;
        }

        public string get_PropertyValue(int index)
        {
            return Properties[index] == null ? null : Properties[index].Value;
        }

        /// <summary>
        /// Inside this collection each item is written as PROPERTY, while owners that embed the
        /// list directly write SIMPLE_PROPERTY.
        /// </summary>
        [XmlElement(typeof(FogSimpleProperty), ElementName = "PROPERTY")]
        public List<FogSimpleProperty> Properties { get; set; }
    }
}
