/*
 * Geometry kinds numbered 0 to 4, serialized by name for both XmlSerializer and DataContract. The
 * contract namespace is the same string literal as StructureConstants.APPLICATION_XML_NAMESPACE.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FOG.Interfaces
{
    /// <summary>
    /// Types of geometry additions.
    /// </summary>
    [DataContract(Name = "GeometryType", Namespace = "http://www.modelling.example")]
    public enum GeometryType : int
    {
        [XmlEnum(Name = "None")]
        [EnumMember(Value = "None")]
        None,

        [XmlEnum(Name = "Point")]
        [EnumMember(Value = "Point")]
        Point,

        [XmlEnum(Name = "Multipoint")]
        [EnumMember(Value = "Multipoint")]
        Multipoint,

        [XmlEnum(Name = "Polyline")]
        [EnumMember(Value = "Polyline")]
        Polyline,

        [XmlEnum(Name = "Polygon")]
        [EnumMember(Value = "Polygon")]
        Polygon,
        // other spellings the callers use
        [XmlIgnore] Line = Polyline,
        /// <summary>
        /// Aliases carry XmlIgnore and no EnumMember, so neither serializer lists them as names of
        /// their own; MultiPoint differs from Multipoint only by case.
        /// </summary>
        [XmlIgnore] MultiPoint = Multipoint,
        [XmlIgnore] Null = None,
    }
}
