/*
 * How a related destination is handled: clear its reference, remove it, or leave it. XmlEnum pins
 * each member's XML text, so a rename leaves the XML output unchanged.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FOG.Interfaces
{
    public enum RelationshipSynchronizationStrategy
    {
        [EnumMember]
        [XmlEnum("SetDestinationReferenceToNull")]
        SetDestinationReferenceToNull,

        [EnumMember]
        [XmlEnum("RemoveDestination")]
        RemoveDestination,
        // leaves the destination as it is
        [EnumMember]
        [XmlEnum("DoNothing")]
        DoNothing,
    }
}
