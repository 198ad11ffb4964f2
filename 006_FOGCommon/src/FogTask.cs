using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using FOG.Interfaces;

namespace FOG.Common
{
    /// <summary>
    /// This is the root element when a task setup is saved to or loaded from XML.
    /// </summary>
    [Serializable]
    [XmlRoot("FOGTask", IsNullable = false)]
    public sealed class FogTask : IFogTask
    {
        /// <summary>
        /// The constructor
        /// </summary>
        public FogTask()
        {
            // SubTasks_2 is not created here, so a task without a SUBTASKS element keeps SubTasks
            // null.
            SimpleProperties = new FOGSimpleProperties();
            ComplexProperties = new FOGComplexProperties();
            ArrayProperties = new FOGArrayProperties();
        }

        /// <summary>
        /// A read-only view of SubTasks_2; callers must check for null before use.
        /// </summary>
        [XmlIgnore()]
        public IFOGTasks SubTasks
        {
            get { return SubTasks_2; }
        }

        /// <summary>
        /// The type of the task, which is used internally to filter the tasks
        /// </summary>
        [XmlAttribute("type")]
        public string TaskType { get; set; }

        /// <summary>
        /// the unique ID of the task
        /// </summary>
        [XmlAttribute("id")]
        public string ID { get; set; }

        /// <summary>
        /// The displayed caption of the task
        /// </summary>
        [XmlAttribute("caption")]
        public string Caption { get; set; }

        /// <summary>
        /// The list of simple properties of the task
        /// </summary>
        [XmlIgnore()]
        public IFOGSimpleProperties SimpleProperties { get; private set; }

        /// <summary>
        /// The list of complex properties of the task
        /// </summary>
        [XmlIgnore()]
        public IFOGComplexProperties ComplexProperties { get; private set; }

        /// <summary>
        /// The list of array properties of the task
        /// </summary>
        [XmlIgnore()]
        public IFOGArrayProperties ArrayProperties { get; private set; }

        /// <summary>
        /// The list of subtasks of the task, as stored in XML.
        /// </summary>
        [XmlElement("SUBTASKS", typeof(FOGTasks))]
        public FOGTasks SubTasks_2
        {
            // A public setter is needed so the XML serializer can assign the SUBTASKS element.
            get; set;
        }

        /// <summary>
        /// These lists hold the same data as the interface collections above, so an item added
        /// through either one appears in both and is saved.
        /// </summary>
        [XmlElement(typeof(FogSimpleProperty), ElementName = "SIMPLE_PROPERTY")]
        public List<FogSimpleProperty> SimplePropertyList
        {
            get { return ((FOGSimpleProperties)SimpleProperties).Properties; }
            set { ((FOGSimpleProperties)SimpleProperties).Properties = value; }
        }

        [XmlElement(typeof(FOGComplexProperty), ElementName = "COMPLEX_PROPERTY")]
        public List<FOGComplexProperty> ComplexPropertyList
        {
            get { return ((FOGComplexProperties)ComplexProperties).Properties; }
            set { ((FOGComplexProperties)ComplexProperties).Properties = value; }
        }

        [XmlElement(typeof(FOGArrayProperty), ElementName = "ARRAY_PROPERTY")]
        public List<FOGArrayProperty> ArrayPropertyList
        {
            get { return ((FOGArrayProperties)ArrayProperties).Properties; }
            set { ((FOGArrayProperties)ArrayProperties).Properties = value; }
        }

        /// <summary>
        /// Official method to print the task info
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns null when no caption has been set.
            return Caption;
        }
    }
}
