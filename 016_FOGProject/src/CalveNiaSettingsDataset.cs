using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project
{
    /// <summary>
    /// Default implementation of an ICalveNiaSettingsDataset interface.
    /// Since this class represents an XML file (project_settings.xml), it is suitable
    /// for XML serialization.
    /// </summary>
    [Serializable]
    [XmlRoot("PROJECT_SETTINGS", IsNullable = false)]
    [ComVisible(false)]
    public sealed class CalveNiaSettingsDataset : ICalveNiaSettingsDataset
    {
        #region Constants

        /// <summary>
        /// Name of file containing current repository settings.
        /// </summary>
        public const string PROJECT_SETTINGS_DATASET_FILE = "project_settings.xml";

        #endregion

        /// <summary>
        /// Serializer used to convert all members annotated from System.Xml.Serialization
        /// to/from the textual XML format.
        /// </summary>
        static XmlSerializer m_serializer;

        /// <summary>
        /// Backing field shared by Tasks and Tasks_2, so the interface view and the serialized
        /// element always refer to the same object.
        /// </summary>
        FOGTasks m_tasks;

        /// <summary>
        /// Default constructor.
        /// Creates a new instance of CalveNiaSettingsDataset class.
        /// </summary>
        public CalveNiaSettingsDataset()
        {
            this.m_tasks = new FOGTasks();
        }
		        
        /// <summary>
        /// Excluded from XML because the serializer cannot handle the interface type; Tasks_2
        /// carries the data instead.
        /// </summary>
        [XmlIgnore()]
        public IFOGTasks Tasks { get { return this.m_tasks; } }

        /// <summary>
        /// Concrete-typed twin of Tasks that XmlSerializer can read and write as the TASKS element;
        /// its setter is needed for deserialization.
        /// </summary>
        [XmlElement("TASKS", typeof(FOGTasks))]
        public FOGTasks Tasks_2
        {
            get { return this.m_tasks; }
            set { this.m_tasks = value; }
        }
		
        #region Public methods
        /// <summary>
        /// Serializes this instance of CalveNiaSettings class to an XML file.
        /// </summary>
        /// <returns>True if the operation succeeds, False otherwise</returns>
        public bool Serialize(string fileName)
        {
            try
            {
                // The file is overwritten rather than appended to.
                using (TextWriter writer = new StreamWriter(fileName,false))
                {
                    Serializer.Serialize(writer, this);
                    writer.Close();
                }
                return true;

            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Deserializes an instance of CalveNiaSettings class from an XML file, specified by its full name.
        /// </summary>
        /// <returns>Deserialized project settings.</returns>
        public static CalveNiaSettingsDataset Deserialize(string fileName)
        {
            CalveNiaSettingsDataset p;
            using (TextReader reader = new StreamReader(fileName))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are rejected and no external resolver is used, so the file cannot pull in
                // external entities or definitions.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader xmlReader = XmlReader.Create(reader, settings))
                {
                    // Returns null if the root element does not deserialize to this type; I/O and
                    // XML errors propagate to the caller.
                    p = Serializer.Deserialize(xmlReader) as CalveNiaSettingsDataset;
                }
                reader.Close();
            }
            return p;
        }

        #endregion

        #region Private Get/Set methods

        /// <summary>
        /// Returns initialized XmlSerializer instance used to XML serialization/deserialization.
        /// The instance is created on first use and cached.
        /// </summary>
        static XmlSerializer Serializer
        {
            get
            {
                // Creating an XmlSerializer is costly, so one instance is built lazily and reused;
                // the check is not locked, so concurrent first use may build more than one.
                if (m_serializer == null)
                {
                    m_serializer = new XmlSerializer(typeof(CalveNiaSettingsDataset));
                }
                return m_serializer;
            }
        }
        #endregion
    }
}
