using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace FOG.Project.DorneTia.Project.Updater.HeRenaming
{
    /// <summary>
    /// Presents general class for performing deserialization of Xml files
    /// </summary>
    class UsualXmlDeserializer : UsualXmlProcessor, IDisposable
    {
        private XmlReader m_xmlReader;

        /// <summary>
        /// Initializes new instance of the deserializer
        /// </summary>
        /// <param name="typeToHandle">The type which should be deserializaed</param>
        public UsualXmlDeserializer(Type typeToHandle)
            : base(typeToHandle)
        {
        }

        /// <summary>
        /// Opens the file for the deserialization 
        /// </summary>
        /// <param name="serializationFilePath">Path to the file with the associations</param>
        public void Open(string serializationFilePath)
        {
            // FileMode.Open throws when the file does not exist. The stream is kept so Close can
            // release it.
            m_serializationStream = new FileStream(serializationFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            Open(m_serializationStream);
        }

        /// <summary>
        /// Opens the stream for the deserialization 
        /// </summary>
        /// <param name="stream">Stream to be deserialized</param>
        public void Open(Stream stream)
        {
            m_serializationStream = stream;
            // The reader is built with default settings over the stored stream, so both are closed
            // in Close.
            Open(XmlReader.Create(m_serializationStream, new XmlReaderSettings()));
        }

        /// <summary>
        /// Opens Xml reader for the deserialization 
        /// </summary>
        /// <param name="xmlReader">Path to the file with the associations</param>
        public void Open(XmlReader xmlReader)
        {
            // A reader passed in directly is also closed by Close, even though the caller created
            // it.
            m_xmlReader = xmlReader;
        }

        /// <summary>
        /// Performs actual deserialization
        /// </summary>
        /// <returns>Deserialized object</returns>
        public object Deserialize()
        {
            // Throws InvalidOperationException when the XML does not match the root element or
            // namespace of the handled type.
            return m_serializer.Deserialize(m_xmlReader);
        }

        /// <summary>
        /// Closes current deserializer
        /// </summary>
        public override void Close()
        {
            // The reader is closed before the stream it was built on.
            if (m_xmlReader != null)
            {
                m_xmlReader.Close();
            }
            
            base.Close();
        }
    }
}
