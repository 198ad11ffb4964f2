/*
 * Turns configuration property trees into dialog descriptions and loads the application
 * configuration from XML. A column reads its name, caption, view type, key, read-only and
 * visibility flags from named simple properties and falls back to defaults when they are missing.
 * A field also reads a default value and an "events" child, whose entries become event objects.
 * Each event in turn keeps its "Enabled" dependences. Column Index and dependence
 * DependentFieldIndex start at -1 and are set by callers after construction, while
 * FOGConfiguration is filled by XmlSerializer from an APP_CONFIG root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Xml.Serialization;
using System.Xml;
using FOG.Interfaces;
using FOG.Common;
using ESRI.ArcGIS.Geodatabase;
using System.Globalization;
using System.ComponentModel;
using System.Reflection;

namespace FOG.Project
{
    #region "Dialog"
    /// <summary>
    /// Dialog element built from one configuration property. Its constructor never calls AddEvents,
    /// so Events stays empty unless a subclass such as FOGDialogField fills it.
    /// </summary>
    internal class FOGDialogColumn : FOGDialogElement
    {
        #region "Attributes"
        /// <summary>
        /// Filled only through AddEvents, in configuration order. Entries of unknown type are
        /// dropped rather than stored.
        /// </summary>
        protected IList<FOGDialogEvent> m_Events = new List<FOGDialogEvent>();

        protected string m_caption = "";
        protected fogDialogViewType m_viewType = fogDialogViewType.fogDialogTextBox;
        protected bool m_IsKeyField = false;
        /// <summary>
        /// Stays -1 until a caller assigns Index; nothing in this class sets it.
        /// </summary>
        protected int m_index = -1;
        /// <summary>
        /// Raw calendar type text, read only when the view type is Calendar; CalendarType maps it.
        /// </summary>
        protected string m_calType = "";
        protected string m_name = "";
        /// <summary>
        /// Read only for AdvTextBox columns and stays empty for every other view type.
        /// </summary>
        protected string m_extension = "";
        /// <summary>
        /// Defaults to true, so a column is visible unless its configuration says "false".
        /// </summary>
        protected bool m_visible = true;
        #endregion
        public FOGDialogColumn() { }
        /// <summary>
        /// Stores the parent, marks the element as a column and reads each setting by name. Missing
        /// or empty values leave the field defaults in place.
        /// </summary>
        public FOGDialogColumn(IFOGComplexProperty pProperty, FOGDialogElement parent)
        {
            m_parent = parent;
            m_iTypeElement = fogDialogTypeElement.fogDialogTypeColumn;

            IFOGSimpleProperties pSimpleProperties = pProperty.SimpleProperties;
            object propertyValue = pSimpleProperties.GetValueByName("name");
            if (propertyValue != null && propertyValue.ToString().Length > 0)
                m_name = propertyValue.ToString();

            propertyValue = pSimpleProperties.GetValueByName("caption");
            if (propertyValue != null && propertyValue.ToString().Length > 0)
                m_caption = propertyValue.ToString();

            // A missing or unrecognised view type becomes TextBox in CheckViewType, so m_viewType
            // is always set.
            propertyValue = pSimpleProperties.GetValueByName("viewtype");
            m_viewType = CheckViewType(propertyValue);

            // Must follow the view-type lookup, because calendartype is read only for Calendar
            // columns.
            if (m_viewType == fogDialogViewType.fogDialogCalendar)
            {
                propertyValue = pSimpleProperties.GetValueByName("calendartype");
                if (propertyValue != null && propertyValue.ToString().Length > 0)
                    m_calType = propertyValue.ToString();
            }

            if (m_viewType == fogDialogViewType.fogDialogAdvTextBox)
            {
                m_extension = pSimpleProperties.GetValueByName("extension") ?? "";
            }

            // Matching is exact and case-sensitive: "true" sets the flag, while "True" or "1"
            // leave it false.
            propertyValue = pSimpleProperties.GetValueByName("keyfield");
            if (propertyValue != null)
                if (propertyValue.ToString() == "true")
                    m_IsKeyField = true;
            propertyValue = pSimpleProperties.GetValueByName("readonly");
            if (propertyValue != null)
                if (propertyValue.ToString() == "true")
                    this.ReadOnly = true;

            // Unlike keyfield and readonly, this comparison ignores case. "FALSE" hides the
            // column, while "no" keeps the default of visible.
            string visible = pSimpleProperties.GetValueByName("visible");
            if (!string.IsNullOrEmpty(visible))
            {
                if (visible.ToLower() == "true")
                    m_visible = true;
                else if (visible.ToLower() == "false")
                    m_visible = false;
            }
        }

        /// <summary>
        /// Maps the exact, case-sensitive view-type text to the enum. For example, "checkbox" in
        /// lower case is unmatched and, like null, yields TextBox.
        /// </summary>
        protected fogDialogViewType CheckViewType(object viewType)
        {
            if (viewType != null)
                switch (viewType.ToString())
                {
                    case "CheckBox":
                        return fogDialogViewType.fogDialogCheckBox;
                    case "ComboBox":
                        return fogDialogViewType.fogDialogComboBox;
                    case "TextBox":
                        return fogDialogViewType.fogDialogTextBox;
                    case "Button":
                        return fogDialogViewType.fogDialogButton;
                    case "Calendar":
                        return fogDialogViewType.fogDialogCalendar;
                    case "AdvTextBox":
                        return fogDialogViewType.fogDialogAdvTextBox;
                }
            return fogDialogViewType.fogDialogTextBox;
        }
        /// <summary>
        /// Builds one event per child of the given "events" property, choosing the subclass from
        /// its "type" value. Null children, a missing type, or a type other than Checked, Clicked
        /// or IndexChanged add nothing.
        /// </summary>
        protected void AddEvents(IFOGComplexProperty pEventsProperty)
        {
            IFOGComplexProperties pComplexProperties = pEventsProperty.ComplexProperties;
            for (int i = 0; i < pComplexProperties.Count; i++)
            {
                IFOGComplexProperty pProperty = pComplexProperties.GetProperty(i);
                if (pProperty != null)
                {
                    object propertyValue = (pProperty.SimpleProperties).GetValueByName("type");
                    if (propertyValue != null)
                    {
                        if ("Checked" == propertyValue.ToString())
                            m_Events.Add(new FOGDialogEventChecked(pProperty));
                        else if ("Clicked" == propertyValue.ToString())
                            m_Events.Add(new FOGDialogEventClicked(pProperty));
                        else if ("IndexChanged" == propertyValue.ToString())
                            m_Events.Add(new FOGDialogEventIndexChanged(pProperty));
                    }
                }
            }
        }
        public IList<FOGDialogEvent> Events
        {
            get { return m_Events; }
        }
        public string Caption { get { return m_caption; } }
        public fogDialogViewType Viewtype { get { return m_viewType; } }
        public bool IsKeyField { get { return m_IsKeyField; } }
        public int Index { get { return m_index; } set { m_index = value; } }
        /// <summary>
        /// Maps the stored text exactly. "date" gives Date and "time" gives Time, while anything
        /// else, including "Date" or a non-calendar column's empty text, gives None.
        /// </summary>
        public fogDialogCalendarType CalendarType
        {
            get
            {
                if (m_calType == "date")
                    return fogDialogCalendarType.Date;
                if (m_calType == "time")
                    return fogDialogCalendarType.Time;
                return fogDialogCalendarType.None;
            }
        }
        public string Name
        {
            get { return m_name; }
        }
        public string Extension
        {
            get { return m_extension; }
        }

        public bool Visible
        {
            get { return m_visible; }
        }
        /// <summary>
        /// Set only by the constructor when "readonly" is exactly "true"; otherwise false.
        /// </summary>
        public bool ReadOnly
        {
            get;
            private set;
        }
    }
    /// <summary>
    /// Column bound to a database field. It adds a default value and the event list on top of the
    /// column settings.
    /// </summary>
    internal class FOGDialogField : FOGDialogColumn
    {
        #region "Attributes"
        /// <summary>
        /// Not read from configuration; assigned later through DataField, so it is null until a
        /// caller sets it.
        /// </summary>
        private IField m_field;
        private string m_defaultValue = "";
        #endregion
        #region "Methods"
        public FOGDialogField() { }
        /// <summary>
        /// The base constructor runs first and marks the element as a column. This constructor then
        /// overwrites the element type with Field.
        /// </summary>
        public FOGDialogField(IFOGComplexProperty pProperty, FOGDialogElement parent): base(pProperty,parent)
        {
            m_iTypeElement = fogDialogTypeElement.fogDialogTypeField;
            IFOGSimpleProperties pSimpleProperties = pProperty.SimpleProperties;
            object propertyValue = pSimpleProperties.GetValueByName("defaultvalue");
            if (propertyValue != null && propertyValue.ToString().Length > 0)
                m_defaultValue = propertyValue.ToString();
            IFOGComplexProperties pComplexProperties = pProperty.ComplexProperties;
            // The events block is optional; without it the field keeps an empty Events list.
            IFOGComplexProperty pEventsProperty = pComplexProperties.GetPropertyByName("events");
            if (pEventsProperty != null)
                AddEvents(pEventsProperty);
        }
        #endregion
        #region "Properties"
        //Provides a relation to the database.
        public IField DataField { get { return m_field; } set { m_field = value; } }
        public string DefaultValue { get { return m_defaultValue; } }
        #endregion
    }

    /// <summary>
    /// Event read from configuration, holding the dependences that apply when it fires. Subclasses
    /// set the event type and then call AddDependences with the event's own property.
    /// </summary>
    internal abstract class FOGDialogEvent
    {
        public fogDialogTypeEvent TypeEvent { get { return m_iTypeEvent; } }
        IList<FOGDialogDependence> m_Dependences = new List<FOGDialogDependence>();
        protected fogDialogTypeEvent m_iTypeEvent;
        /// <summary>
        /// Treats every non-null complex child of the event property as a possible dependence and
        /// passes it to AddDependence.
        /// </summary>
        protected void AddDependences(IFOGComplexProperty pDependences)
        {
            IFOGComplexProperties pDependenceProperties = pDependences.ComplexProperties;
            for (int i = 0; i < pDependenceProperties.Count; i++)
            {
                IFOGComplexProperty pDependenceProperty = pDependenceProperties.GetProperty(i);
                if (pDependenceProperty != null)
                    AddDependence(pDependenceProperty);
            }
        }
        /// <summary>
        /// Only children whose "type" is exactly "Enabled" are kept; other dependence types are
        /// ignored.
        /// </summary>
        protected void AddDependence(IFOGComplexProperty pDependence)
        {
            IFOGSimpleProperties pSimpleProperties = pDependence.SimpleProperties;
            object propertyValue = pSimpleProperties.GetValueByName("type");
            if (propertyValue != null && propertyValue.ToString() == "Enabled")
                m_Dependences.Add(new FOGDialogDependenceEnabled(pDependence));
        }
        public IList<FOGDialogDependence> Dependences { get { return m_Dependences; } }
    }
    internal class FOGDialogEventClicked : FOGDialogEvent
    {
        public FOGDialogEventClicked(IFOGComplexProperty pEvent)
        {
            m_iTypeEvent = fogDialogTypeEvent.fogDialogTypeEventClicked;
            AddDependences(pEvent);
        }
    }
    internal class FOGDialogEventChecked : FOGDialogEvent
    {
        public FOGDialogEventChecked(IFOGComplexProperty pEvent)
        {
            m_iTypeEvent = fogDialogTypeEvent.fogDialogTypeEventChecked;
            AddDependences(pEvent);
        }
    }
    internal class FOGDialogEventIndexChanged : FOGDialogEvent
    {
        public FOGDialogEventIndexChanged(IFOGComplexProperty pEvent)
        {
            m_iTypeEvent = fogDialogTypeEvent.fogDialogTypeEventIndexChanged;
            AddDependences(pEvent);
        }
    }
    /// <summary>
    /// Link from an event to a dependent field, named in configuration. Its numeric position stays
    /// -1 until a caller resolves it through DependentFieldIndex.
    /// </summary>
    internal abstract class FOGDialogDependence
    {
        protected fogDialogTypeDependence m_iTypeDependence;
        protected string m_fieldName = "";
        protected int m_fieldIndex = -1;
        public fogDialogTypeDependence TypeDependence { get { return m_iTypeDependence; } }
        public string DependentFieldName { get { return m_fieldName; } }
        public int DependentFieldIndex { get { return m_fieldIndex; } set { m_fieldIndex = value; } }
    }
    /// <summary>
    /// Dependence that sets a dependent field's enabled state. It stores the target status and an
    /// optional domain value index.
    /// </summary>
    internal class FOGDialogDependenceEnabled : FOGDialogDependence
    {
        /// <summary>
        /// Defaults to true, so a missing or unrecognised "status" value means the dependent field
        /// is enabled.
        /// </summary>
        private bool m_Status = true;
        /// <summary>
        /// Stays -1 when no domain value is given.
        /// </summary>
        private int m_Index = -1;
        public FOGDialogDependenceEnabled(IFOGComplexProperty pDependence)
        {
            m_iTypeDependence = fogDialogTypeDependence.fogDialogTypeDependenceEnabled;
            IFOGSimpleProperties pSimpleProperties = pDependence.SimpleProperties;
            object propertyValue = pSimpleProperties.GetValueByName("status");
            if (propertyValue != null)
            {
                if (propertyValue.ToString() == "true")
                    m_Status = true;
                else if (propertyValue.ToString() == "false")
                    m_Status = false;
            }
            // An empty or missing domainvalue leaves the index at -1. A non-numeric value such as
            // "abc" makes int.Parse throw a FormatException out of the constructor.
            string value = pSimpleProperties.GetValueByName("domainvalue") ?? "";
            if (value.Length > 0)
                m_Index = int.Parse(value);
            propertyValue = pSimpleProperties.GetValueByName("fieldname");
            if (propertyValue != null && propertyValue.ToString().Length > 0)
                m_fieldName = propertyValue.ToString();
        }
        public bool EnableStatus { get { return m_Status; } }
        public int Index { get { return m_Index; } }
    }

    /// <summary>
    /// Xml serializable class with base properties of Configuration element
    /// </summary>
    public class FOGBaseProjectConfiguration : IFOGBaseProjectConfiguration
    {
        /// <summary>
        /// Stores the Configuration xml file with complete path
        /// </summary>
        protected string m_xmlConfigurationFilePath = "";

        /// <summary>
        /// Stores the name of the xml configuration file without complete path
        /// </summary>
        protected string m_xmlConfigFileName = "";

        /// <summary>
        /// Base configurations report NONE; subclasses override ConfigurationType to report their
        /// own kind.
        /// </summary>
        protected ProjectTypes m_projectType = ProjectTypes.NONE;

        public FOGBaseProjectConfiguration()
        {
        }
        public FOGBaseProjectConfiguration(string xmlConfigurationFilePath)
        {
            m_xmlConfigurationFilePath = xmlConfigurationFilePath;
        }

        public virtual ProjectTypes ConfigurationType
        {
            get { return m_projectType; }
        }

        /// <summary>
        /// The base version loads nothing and always reports success; subclasses may override it.
        /// </summary>
        public virtual bool LoadXMLConfiguration()
        {
            return true;
        }
    }

    /// <summary>
    /// Root object that XmlSerializer fills from an APP_CONFIG document. The id and caption
    /// attributes map to ID and Caption, and the TASKS element maps to Tasks_2.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlRoot("APP_CONFIG", IsNullable = false)]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)] 
    public sealed class FOGConfiguration : FOGBaseProjectConfiguration, IFOGConfiguration 
    {
        [XmlAttribute("id")]
        public string ID { get; set; }

        [XmlAttribute("caption")]
        public string Caption { get; set; }

        /// <summary>
        /// Excluded from XML and backed by Tasks_2, so it is null when the document has no TASKS
        /// element.
        /// </summary>
        [XmlIgnoreAttribute]
        public IFOGTasks Tasks { get { return Tasks_2; } }

        [XmlElement("TASKS", typeof(FOG.Common.FOGTasks))]
        public FOG.Common.FOGTasks Tasks_2 { get; set; }

        public override ProjectTypes ConfigurationType
        {
            get { return ProjectTypes.BUSINESS_PROJECT; }
        }

        /// <summary>
        /// Deserializes the whole file into a FOGConfiguration and returns it through the
        /// interface. If opening or parsing fails, the exception text goes into a new FOGException
        /// and the method returns null, so callers must check for null.
        /// </summary>
        internal static IFOGConfiguration CreateApplicationConfig(string filename)
        {
            IFOGConfiguration pConfiguration = null;
            try
            {
                using (TextReader reader = new StreamReader(filename))
                {
                    XmlSerializer serializer = new
                        XmlSerializer(typeof(FOGConfiguration));
                    pConfiguration = serializer.Deserialize(reader) as IFOGConfiguration;
                    reader.Close();
                }
            }
            catch (Exception e)
            {
                new FOGException("Can't create configuration config:" + e, null, true);
            }
            return pConfiguration;
        }
        /// <summary>
        /// Returns the caption attribute, which is null when the XML omits it.
        /// </summary>
        public override string ToString()
        {
            return this.Caption;
        }
    }
    #endregion
}
