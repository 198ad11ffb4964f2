/*
 * Holds an element's field list and the internal names of its ID and face-ID fields. Initialize
 * makes sure the list exists and then initializes each field in turn.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using FOG.Common.Properties;

using FOG.Interfaces;

namespace FOG.Project.Structure
{
    [Serializable]
    [DataContract(Namespace = "http://www.vendor.example")]
    public class FieldsDescription : IDatabaseStructureFieldSetDefinition
    {
        #region Constructor
        public FieldsDescription()
        {
            this.InitializeFields();
        }
        #endregion

        #region Implementation of IDatabaseStructureFieldSetDefinition
        [XmlAttribute(AttributeName = "IdFieldInternalName")]
        [DataMember(Name = "IdFieldInternalName")]
        public string IdFieldInternalName
        {
            get;
            set;
        }

        [DataMember(Name = "FaceIdFieldInternalName")]
        [XmlAttribute(AttributeName = "FaceIdFieldInternalName")]
        public string FaceIdFieldInternalName
        {
            get;
            set;
        }
        #endregion

        #region Fields
        /// <summary>
        /// XmlElement writes each list item as a repeated FieldDescription element, with no
        /// wrapping element around them.
        /// </summary>
        [DataMember(Name = "FieldDescriptions", Order = 1)]
        [XmlElement(ElementName = "FieldDescription", Type = typeof(FieldDescription))]
        public List<FieldDescription> Fields { get; set; }
        /// <summary>
        /// IEnumerable covariance lets the List&lt;FieldDescription&gt; serve as the interface's
        /// sequence without copying.
        /// </summary>
        IEnumerable<IDatabaseStructureFieldDefinition> IDatabaseStructureFieldSetDefinition.Fields
        {
            get
            {
                return this.Fields;
            }
        }
        #endregion

        #region Implementation
        public void Initialize()
        {
            // The list can be null when deserialization skipped the constructor.
            if (this.Fields == null)
            {
                this.InitializeFields();
            }

            foreach (var field in this.Fields)
            {
                field.Initialize();
            }
        }

        /// <summary>
        /// Replaces any existing list with an empty one; Initialize calls it only when the list is
        /// null.
        /// </summary>
        private void InitializeFields()
        {
            this.Fields = new List<FieldDescription>();
        }
        #endregion
    }
}
