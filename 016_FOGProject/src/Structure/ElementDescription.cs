/*
 * Describes one database element for both DataContract and XML serialization, covering its names,
 * class and geometry type, layer name, flags and field set. The constructor and Initialize both
 * make sure Fields exists and initialize it, which cascades into every field.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using FOG.Interfaces;

namespace FOG.Project.Structure
{
    [Serializable]
    [DataContract(Name = "Element", Namespace = "http://www.vendor.example")]
    public class ElementDescription : IDatabaseStructureElementDefinition
    {
        #region Constructor
        public ElementDescription()
        {
            this.InitializeFields();
        }
        #endregion


        #region Implementation of IDatabaseStructureElementDefinition
        /// <summary>
        /// IsRequired makes DataContract deserialization fail if this member is missing.
        /// </summary>
        [DataMember(Name = "InternalName", IsRequired = true, Order = 0)]
        [XmlAttribute("InternalName")]
        public string InternalName
        {
            get;
            set;
        }

        [DataMember(Name = "DatabaseName", IsRequired = true, Order = 1)]
        [XmlAttribute("DatabaseName")]
        public string DatabaseName
        {
            get;
            set;
        }


        [XmlAttribute(AttributeName = "ClassType")]
        [DataMember(Name = "ClassType", Order = 2)]
        public ObjectClassType ClassType
        {
            get;
            set;
        }

        /// <summary>
        /// Serialized under the name ShapeType rather than GeometryType.
        /// </summary>
        [DataMember(Name = "ShapeType", Order = 2)]
        [XmlAttribute(AttributeName = "ShapeType")]
        public GeometryType GeometryType
        {
            get;
            set;
        }

        /// <summary>
        /// EmitDefaultValue=false omits this member from DataContract output while it is null.
        /// </summary>
        [XmlAttribute("LayerName")]
        [DataMember(Name = "LayerName", Order = 2, EmitDefaultValue=false)]
        public string LayerName { get; set; }

        /// <summary>
        /// DefaultValue(false) makes XmlSerializer omit the attribute when the value is false.
        /// </summary>
        [DefaultValue(false)]
        [DataMember(Name = "IsExternal", Order = 3)]
        [XmlAttribute("IsExternal")]
        public bool IsExternal { get; set; }

        [XmlAttribute("IsAllowGroupEditing")]
        [DataMember(Name = "IsAllowGroupEditing", Order = 3)]
        public bool IsAllowGroupEditing { get; set; }

        [DataMember(Name = "Prefix", Order = 3, EmitDefaultValue = false)]
        [XmlAttribute("Prefix")]
        public string Prefix { get; set; }
        #endregion

        #region Fields
        [DataMember(Name = "FieldCollection", IsRequired = true, Order = 4)]
        [XmlElement("FieldCollection", typeof(FieldsDescription))]
        public FieldsDescription Fields { get; set; }
        /// <summary>
        /// The interface view returns the same FieldsDescription instance as the public property.
        /// </summary>
        IDatabaseStructureFieldSetDefinition IDatabaseStructureElementDefinition.Fields
        {
            get
            {
                return Fields;
            }
        }
        #endregion

        #region Implementation
        /// <summary>
        /// DataContractSerializer creates objects without running their constructors, so Fields may
        /// be null after such deserialization until this is called.
        /// </summary>
        public void Initialize()
        {
            this.InitializeFields();
        }

        private void InitializeFields()
        {
            if (this.Fields == null)
            {
                this.Fields = new FieldsDescription();
            }
            this.Fields.Initialize();
        }
        #endregion
    }
}
