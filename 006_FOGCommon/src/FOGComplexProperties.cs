/*
 * Keeps a list of complex properties that XmlSerializer writes as repeated COMPLEX_PROPERTY
 * elements, with lookup, add and remove by name on top of it. Names are compared with ==, so
 * matching is exact and case-sensitive. Most methods run inside a try block that swallows any
 * exception and returns false or null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using FOG.Interfaces;

namespace FOG.Common
{
    [Serializable]
    public class FOGComplexProperties : IFOGComplexProperties
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FOGComplexProperties()
        {
            Properties = new List<FOGComplexProperty>();
        }
        #region IFOGComplexProperties Members
        [XmlIgnore()]
        public int Count
        {
            get { return Properties.Count; }
        }
        public bool Contains(string name)
        {
            try
            {
                // A null entry in the list makes the lambda throw, and the catch turns that into
                // false.
                return Properties.Any(property => property.Name == name);
            }
            catch (Exception)
            { }
            return false;
        }

        [XmlElement(typeof(FOGComplexProperty), ElementName = "COMPLEX_PROPERTY")]
        public List<FOGComplexProperty> Properties { get; set; }

        public void Clear()
        {
            Properties.Clear();
        }

        public bool RemoveProperty(string propName)
        {
            try
            {
                // Only the first entry with a matching name is removed, and null entries are
                // skipped.
                for (int i = 0; i < Properties.Count; i++)
                {
                    if ((Properties[i] != null) && (Properties[i].Name == propName))
                    {
                        Properties.RemoveAt(i);
                        return true;
                    }
                }
            }
            catch (Exception)
            { }
            return false;
        }

        public bool AddProperty(IFOGComplexProperty property)
        {
            try
            {
                // A null argument throws on property.Name and comes back as false. A name already
                // present also returns false, so adding through this method keeps names unique.
                if (!Contains(property.Name))
                {
                    if (property is FOGComplexProperty)
                    {
                        Properties.Add(property as FOGComplexProperty);
                        return true;
                    }
                }
            }
            catch (Exception)
            { }
            return false;
        }

        public IFOGComplexProperty GetProperty(int index)
        {

            try
            {
                // An index below zero, or at or above Count, throws inside the list and is
                // returned as null.
                return Properties[index];
            }
            catch (Exception)
            {
                return null;
            }
        }

        public IFOGComplexProperty GetPropertyByName(string name)
        {
            try
            {
                foreach (IFOGComplexProperty item in Properties)
                {
                    if (item.Name == name) return item;
                }
            }
            catch (Exception)
            { }
            return null;
        }

        #endregion
    }
}
