using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FOG.Interfaces
{
    /// <summary>
    /// The contract name and namespace fix the wire identity; changing either breaks data already
    /// exchanged.
    /// </summary>
    [DataContractAttribute(Name="StructureFieldType", Namespace="http://www.galrovel.no")]
    public enum StructureFieldType : short
    {
        /// <summary>
        /// Only members marked with EnumMember take part in data contract serialization, so a new
        /// member needs the attribute too.
        /// </summary>
        [EnumMember]
        None,
        [EnumMember]
        Boolean,
        [EnumMember]
        Short,
        [EnumMember]
        Integer,
        [EnumMember]
        Double,
        [EnumMember]
        Date,
        [EnumMember]
        String,
        [EnumMember]
        Blob,
        // a small integer holding a category code: a member of its own
        [EnumMember]
        Category,
        // other spellings the callers use
        [XmlIgnore] Unknown = None,
        [XmlIgnore] ShortInteger = Short,
        [XmlIgnore] Float = Double,
        [XmlIgnore] FGDBDoubleType = Double,
        [XmlIgnore] Text = String,
        [XmlIgnore] FGDBTextType = String,
        [XmlIgnore] UKNOWN = None,
        [XmlIgnore] Bit = Boolean,
        [XmlIgnore] Long = Integer,
        [XmlIgnore] DateTime = Date,
        [XmlIgnore] SpecificText = String,
        [XmlIgnore] Binary = Blob,
        // spelling of the EPANET project type: a time of day or duration read into seconds
        [XmlIgnore] Time = Date,
    }
}
