/*
 * Describes one field of an element: its names, type, and required and invisible flags. It also
 * holds an origin relationship and a list of destination relationships, neither of which is
 * written to XML.
 */
using System;
using System.Collections.Generic;

using FOG.Interfaces;

namespace FOG.Project.Structure
{
    [Serializable]
    public class FieldDescription : IDatabaseStructureFieldDefinition
    {
        #region Constructor
        public FieldDescription()
        {
            this.InitializeRelationshipsList();
        }

        private void InitializeRelationshipsList()
        {
            this.DestinationRelationships = new List<RelationshipDescription>();
        }
        #endregion

        #region Implementation of IDatabaseStructureFieldDefinition
        [System.Xml.Serialization.XmlAttribute(AttributeName = "InternalName")]
        public string InternalName
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "DatabaseName")]
        [System.Runtime.Serialization.DataMember(Name = "DatabaseName", Order = 1)]
        public string DatabaseName
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "StructureFieldType")]
        public StructureFieldType StructureFieldType
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "IsRequired")]
        public bool IsRequired
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "IsInvisible")]
        public bool IsInvisible
        {
            get;
            set;
        }

        /// <summary>
        /// XmlIgnore keeps this out of XML output, so it is null after XML loading until it is set.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public RelationshipDescription Origin { get; set; }
        #endregion

        #region Relationships
        /// <summary>
        /// Not written to XML; the constructor starts it as an empty list.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<RelationshipDescription> DestinationRelationships { get; set; }
        #endregion

        #region Implementation
        public void AddDestinationRelationship(RelationshipDescription relationship)
        {
            // Creates the list if it is null, such as after the setter was given null or the
            // object was built without its constructor.
            if(this.DestinationRelationships == null) 
            {
                this.DestinationRelationships = new List<RelationshipDescription>();
            }
            this.DestinationRelationships.Add(relationship);
        }

        /// <summary>
        /// Does nothing, but FieldsDescription.Initialize still calls it for every field.
        /// </summary>
        public void Initialize()
        {
        }

        #endregion
    }
}
