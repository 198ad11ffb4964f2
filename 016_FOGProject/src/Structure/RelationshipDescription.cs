/*
 * Describes relationships between element fields in a structure and indexes them.
 * RelationshipDescription names an origin element and field, a destination element and field, and
 * an optional filter on the origin, and it maps these to XML attributes and elements.
 * RelationshipsCollectionDescription keeps the serialized list plus two non-serialized lookups
 * keyed by "element.field", one by origin and one by destination. Add fills the lookups as
 * relationships arrive, and Initialize fills them after loading. The lookup methods return an
 * empty sequence for keys they do not know.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Structure
{
    [Serializable]
    [XmlRoot(ElementName = "Relationship", IsNullable = false, Namespace = "http://www.galrovel.no")]
    [XmlType("Relationship")]
    public class RelationshipDescription
    {
        public RelationshipDescription()
        {
            // The default DoNothing matches the DefaultValue attribute below, so XmlSerializer
            // leaves the attribute out when the value is unchanged.
            OnOriginDeletedAction = RelationshipSynchronizationStrategy.DoNothing;
        }

        [DataMember(Name = "OriginElement")]
        [XmlAttribute(AttributeName = "OriginElement")]
        public string OriginElement { get; set; }

        [DataMember(Name = "DestinationElement")]
        [XmlAttribute(AttributeName = "DestinationElement")]
        public string DestinationElement { get; set; }
        
        [DataMember(Name = "OriginField")]
        [XmlAttribute(AttributeName = "OriginField")]
        public string OriginField { get; set; }

        [XmlAttribute(AttributeName = "DestinationField")]
        [DataMember(Name = "DestinationField")]
        public string DestinationField { get; set; }

        /// <summary>
        /// DefaultValue(null) and EmitDefaultValue = false both keep a missing filter field out of
        /// the output.
        /// </summary>
        [XmlAttribute(AttributeName = "OriginFilteringField")]
        [DataMember(Name = "OriginFilteringField", EmitDefaultValue = false)]
        [DefaultValue(null)]
        public string OriginFilteringField { get; set; }

        /// <summary>
        /// Values are written as one XML element each, and only string, bool, short and int values
        /// are mapped.
        /// </summary>
        [DataMember(Name = "OriginFilteringValues", EmitDefaultValue = false)]
        [XmlElement(Type = typeof(string))]
        [XmlElement(Type = typeof(bool))]
        [XmlElement(ElementName = "OriginFilteringValues", Type = typeof(short))]
        [XmlElement(Type = typeof(int))]
        public List<object> OriginFilteringValues { get; set; }
        [XmlAttribute(AttributeName = "OnOriginDeletedAction")]
        [DefaultValue(RelationshipSynchronizationStrategy.DoNothing)]
        [DataMember(Name = "OnOriginDeletedAction")]
        public RelationshipSynchronizationStrategy OnOriginDeletedAction { get; set; }

        [XmlIgnore]
        public bool ContainsOnlyOneEntry
        {
            // True only when the list exists and holds exactly one value; a null or empty list
            // gives false.
            get { return OriginFilteringValues != null && OriginFilteringValues.Count == 1; }
        }

        public bool IsMissingDestinationInformation()
        {
            // True only when both the destination element and the destination field are null or
            // empty; if either one is set, the result is false.
            return string.IsNullOrEmpty(DestinationElement) && string.IsNullOrEmpty(DestinationField);
        }

        /// <summary>
        /// All four names must be non-empty.
        /// </summary>
        public bool CanBeUsedForRelationshipCreation()
        {
            return !string.IsNullOrEmpty(OriginElement) && !string.IsNullOrEmpty(DestinationElement) &&
                   !string.IsNullOrEmpty(OriginField) && !string.IsNullOrEmpty(DestinationField);
        }

        /// <summary>
        /// Compares the origin element, origin field, filtering field, destination element and
        /// destination field as ordinal strings. The filtering values and OnOriginDeletedAction are
        /// not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is RelationshipDescription) || obj == null)
            {
                return false;
            }
            RelationshipDescription otherDescr = (RelationshipDescription)obj;

            return OriginElement == otherDescr.OriginElement && OriginField == otherDescr.OriginField &&
                   OriginFilteringField == otherDescr.OriginFilteringField &&
                   DestinationElement == otherDescr.DestinationElement &&
                   DestinationField == otherDescr.DestinationField;

        }


        public void Initialize()
        {
            
        }

        /// <summary>
        /// The hash uses four of the five names compared in Equals, leaving out the filtering
        /// field, and treats null as empty. Because XOR is commutative, a relationship and its
        /// exact reverse, with origin and destination swapped, get the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return (OriginElement ?? string.Empty).GetHashCode() ^ (OriginField ?? string.Empty).GetHashCode() ^
                   (DestinationElement ?? string.Empty).GetHashCode() ^
                   (DestinationField ?? string.Empty).GetHashCode();
        }
    }
    [Serializable]
    public class RelationshipsCollectionDescription : IEnumerable<RelationshipDescription>
    {
        /// <summary>
        /// Keyed by "element.field" on the origin side; it is not serialized and is rebuilt by
        /// Initialize.
        /// </summary>
        [NonSerialized]
        private FogNamedHashsets<RelationshipDescription> m_relationshipByOrigin =
            new FogNamedHashsets<RelationshipDescription>();
        [NonSerialized] 
        private FogNamedHashsets<RelationshipDescription> m_relationshipByDestination =
            new FogNamedHashsets<RelationshipDescription>();

        /// <summary>
        /// The binary form runs no field initializers, so the lookups are made anew before Initialize
        /// fills them.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            m_relationshipByOrigin = new FogNamedHashsets<RelationshipDescription>();
            m_relationshipByDestination = new FogNamedHashsets<RelationshipDescription>();
        }


        public RelationshipsCollectionDescription()
        {
            Relationships = new List<RelationshipDescription>();
        }

        [XmlElement(ElementName = "Relationship", Type = typeof(RelationshipDescription))]
        public List<RelationshipDescription> Relationships { get; set; }

        /// <summary>
        /// Must run after loading so that each relationship is registered in both lookups.
        /// </summary>
        public void Initialize()
        { 
            foreach (RelationshipDescription relationshipDescription in Relationships)
            {
                relationshipDescription.Initialize();
                RegisterRelationship(relationshipDescription);
            }
        }

        /// <summary>
        /// Keeps the list and both lookups in step; adding straight to Relationships skips the
        /// lookups until Initialize runs.
        /// </summary>
        public void Add(RelationshipDescription relationship)
        {
            Relationships.Add(relationship);
            RegisterRelationship(relationship);
        }

        private void RegisterRelationship(RelationshipDescription relationship)
        {
            m_relationshipByOrigin.AddItem(MakeFullFieldName(relationship.OriginElement, relationship.OriginField), relationship);
            m_relationshipByDestination.AddItem(MakeFullFieldName(relationship.DestinationElement, relationship.DestinationField), relationship);
        }

        /// <summary>
        /// For example, "Parcels" and "OwnerId" give "Parcels.OwnerId", and a null part is
        /// concatenated as an empty string.
        /// </summary>
        private string MakeFullFieldName(string elementName, string fieldName)
        {
            return elementName + "." + fieldName;
        }

        /// <summary>
        /// Returns the relationships whose origin is the given element field.
        /// </summary>
        public IEnumerable<RelationshipDescription> GetOriginsForPrimaryKey(string elementName, string fieldName)
        {
            string fullFieldName = MakeFullFieldName(elementName, fieldName);
            if (!m_relationshipByOrigin.ContainsName(fullFieldName))
            {
                return Enumerable.Empty<RelationshipDescription>();
            }
            return m_relationshipByOrigin[fullFieldName];
        }

        /// <summary>
        /// Despite its name, this searches the destination lookup and returns the relationships
        /// whose destination is the given element field.
        /// </summary>
        public IEnumerable<RelationshipDescription> GetOriginsForSecondaryKey(string elementName, string fieldName)
        {
            string fullFieldName = MakeFullFieldName(elementName, fieldName);

            if (!m_relationshipByDestination.ContainsName(fullFieldName))
            {
                return Enumerable.Empty<RelationshipDescription>();
            }
            return m_relationshipByDestination[fullFieldName];
        }

        /// <summary>
        /// Counts the list itself, so it includes entries that were added to Relationships
        /// directly.
        /// </summary>
        public int GetRelationshipsCount()
        {
            return Relationships.Count;
        }

        public void Validate()
        {
            
        }


        public IEnumerator<RelationshipDescription> GetEnumerator()
        {
            return Relationships.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
