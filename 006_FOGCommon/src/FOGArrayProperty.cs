/*
 * Describes one named, captioned array property node for XmlSerializer that can nest simple,
 * complex and further array properties. The interface-typed collections are kept out of the XML.
 * Each has a parallel list property that casts the collection to its concrete class and exposes
 * its inner list as repeated SIMPLE_PROPERTY, COMPLEX_PROPERTY and ARRAY_PROPERTY elements. Both
 * views therefore read and write the same list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using FOG.Interfaces;

namespace FOG.Common
{
    [Serializable]
    public sealed class FOGArrayProperty : IFOGArrayProperty
    {
        public FOGArrayProperty()
        {
            // All three collections are created here, so the list properties below always have an
            // object to read from and write into, even before any XML is loaded.
            ArrayProperties = new FOGArrayProperties();
            ComplexProperties = new FOGComplexProperties();
            SimpleProperties = new FOGSimpleProperties();
        }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("caption")]
        public string Caption { get; set; }

        [XmlIgnore()]
        public IFOGArrayProperties ArrayProperties { get; private set; }
        [XmlIgnore()]
        public IFOGComplexProperties ComplexProperties { get; private set; }
        [XmlIgnore()]
        public IFOGSimpleProperties SimpleProperties { get; private set; }

        [XmlElement(typeof(FogSimpleProperty), ElementName = "SIMPLE_PROPERTY")]
        public List<FogSimpleProperty> SimpleProperties_2
        {
            get { return ((FOGSimpleProperties)SimpleProperties).Properties; }
            set { ((FOGSimpleProperties)SimpleProperties).Properties = value; }
        }

        [XmlElement(typeof(FOGComplexProperty), ElementName = "COMPLEX_PROPERTY")]
        public List<FOGComplexProperty> ComplexProperties_2
        {
            get { return ((FOGComplexProperties)ComplexProperties).Properties; }
            set { ((FOGComplexProperties)ComplexProperties).Properties = value; }
        }

        [XmlElement(typeof(FOGArrayProperty), ElementName = "ARRAY_PROPERTY")]
        public List<FOGArrayProperty> ArrayProperties_2
        {
            get { return ((FOGArrayProperties)ArrayProperties).Properties; }
            set { ((FOGArrayProperties)ArrayProperties).Properties = value; }
        }
    }
}
