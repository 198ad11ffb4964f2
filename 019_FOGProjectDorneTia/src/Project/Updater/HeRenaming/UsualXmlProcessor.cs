using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace FOG.Project.DorneTia.Project.Updater.HeRenaming
{
    /// <summary>
    /// Presents class for performing Xml [De]serialization 
    /// </summary>
    abstract class UsualXmlProcessor : IDisposable
    {
        /// <summary>
        /// XmlSerializer for the single type given to the constructor.
        /// </summary>
        protected XmlSerializer m_serializer;
        /// <summary>
        /// Stream being read. Close closes it, even when a caller supplied it.
        /// </summary>
        protected System.IO.Stream m_serializationStream;

        /// <summary>
        /// Creates new instance of the serializer
        /// </summary>
        /// <param name="typeToHandle">Type, which can be serialized/deserialized</param>
        protected UsualXmlProcessor(Type typeToHandle)
        {
            m_serializer = new XmlSerializer(typeToHandle);
        }

        /// <summary>
        /// Closes current deserializer
        /// </summary>
        public virtual void Close()
        {
            if (m_serializationStream != null)
            {
                m_serializationStream.Close();
            }
        }

        /// <summary>
        /// Disposes the deserializer
        /// </summary>
        public void Dispose()
        {
            // Close runs after the serializer is released, so the stream and reader are still
            // closed.
            m_serializer = null;
            Close();
        }
    }
}
