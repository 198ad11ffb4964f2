/*
 * Groups relationships that share one destination element name, for both DataContract and XML
 * serialization. Initialize makes sure the list exists and then initializes each relationship.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FOG.Project.Structure
{
    [Serializable]
    [DataContract(Namespace = "http://www.vendor.example")]
    public class IsoDestinationRelationshipsDescription
    {
        #region Constructor
        public IsoDestinationRelationshipsDescription()
        {
            this.InitializeRelationships();
        }

        private void InitializeRelationships()
        {
            this.Relationships = new List<RelationshipDescription>();
        }
        #endregion

        #region Fields
        [DataMember(Name = "DestinationElementName")]
        [XmlAttribute(AttributeName = "DestinationElementName")]
        public string DestinationElementName { get; set; }

        /// <summary>
        /// Items appear as repeated Relationship elements, and IsNullable=false means a null entry
        /// is not written as a nil element.
        /// </summary>
        [XmlElement(ElementName = "Relationship", Type = typeof(RelationshipDescription), IsNullable = false)]
        [DataMember(Name = "Relationships", Order = 0)]
        public List<RelationshipDescription> Relationships { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Adds without a null check, so the list must already exist, as it does after the
        /// constructor or Initialize.
        /// </summary>
        public void AddDestinationRelationship(RelationshipDescription relationship)
        {
            this.Relationships.Add(relationship);
        }

        public void Initialize()
        {
            if(this.Relationships == null) 
            {
                this.InitializeRelationships();
            }

            foreach (var relationship in this.Relationships)
            {
                relationship.Initialize();
            }
        }
        #endregion
    }
}
