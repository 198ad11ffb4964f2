/*
 * Represents one named, captioned complex property node for XmlSerializer that holds its own
 * simple, complex and array properties. The interface-typed collections are excluded from
 * serialization. The three _2 list properties cast each collection to its concrete class and read
 * or replace its inner list. The SIMPLE_PROPERTY, COMPLEX_PROPERTY and ARRAY_PROPERTY elements and
 * the interface view therefore work on the same data.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;
using FOG.Interfaces;

namespace FOG.Common
{
    [Serializable]
    public sealed class FOGComplexProperty : IFOGComplexProperty
    {
        public FOGComplexProperty()
        {
            ComplexProperties = new FOGComplexProperties();
            ArrayProperties = new FOGArrayProperties();
            SimpleProperties = new FOGSimpleProperties();
        }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("caption")]
        public string Caption { get; set; }

        [XmlIgnore()]
        public IFOGComplexProperties ComplexProperties { get; private set; }

        [XmlIgnore()]
        public IFOGArrayProperties ArrayProperties { get; private set; }
        
        [XmlIgnore()]
        public IFOGSimpleProperties SimpleProperties { get; private set; }

        [XmlElement(typeof(FogSimpleProperty), ElementName = "SIMPLE_PROPERTY")]
        public List<FogSimpleProperty> SimpleProperties_2
        {
            get { return ((FOGSimpleProperties)SimpleProperties).Properties; }
            // Assigning here swaps the list inside the existing SimpleProperties collection rather
            // than replacing the collection, so the interface view sees the new list at once.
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
