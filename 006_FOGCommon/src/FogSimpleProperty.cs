/*
 * Holds one name, value and type triple as string attributes, with typed views that parse Value on
 * each read and store its text form on each write.
 */
using System;

using System.Xml.Serialization;

using FOG.Interfaces;
namespace FOG.Common
{
    [Serializable]
    public sealed class FogSimpleProperty : IFOGSimpleProperty
    {

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("value")]
        public string Value { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlIgnore]
        public bool ValueBool
        {
            // Throws if Value is null or is not "True" or "False" in any letter case.
            get { return Boolean.Parse(Value); }
            set { Value = value.ToString(); }
        }

        [XmlIgnore]
        public int ValueInt
        {
            get { return Int32.Parse(Value); }
            set { Value = value.ToString(); }
        }
    }
}
