/*
 * Reads data-contract objects back from XML. One of the Open overloads wraps a file, stream or
 * XmlReader in an XmlDictionaryReader, and Deserialize then builds an object of the requested
 * contract type from the reader's current position. Open must run before Deserialize, and Close
 * (or Dispose) closes the readers and the stream held by the base class.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace FOG.Common
{
    public class ContractXmlDeserializer : ContractXmlProcessor
    {
        XmlDictionaryReader m_xmlDictionaryReader = null;
        XmlReader m_xmlReader = null;

        public void Open(String serializationFilePath)
        {
            // FileShare.Read lets other readers open the same file while it is read; the stream
            // goes into the base field so Close disposes it.
            m_serializationStream = new FileStream(serializationFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            Open(m_serializationStream);
        }

        public void Open(Stream stream)
        {
            // A stream passed in directly is also stored in the base field, so Close closes the
            // caller's stream too.
            m_serializationStream = stream;
            m_xmlReader = XmlReader.Create(m_serializationStream, new XmlReaderSettings());
            Open(m_xmlReader);
        }

        public void Open(XmlReader xmlReader)
        {
            m_xmlDictionaryReader = XmlDictionaryReader.CreateDictionaryReader(xmlReader);
        }

        public Object Deserialize(Type contractType)
        {
            DataContractSerializer dataContractSerializer = new DataContractSerializer(contractType);
            return dataContractSerializer.ReadObject(m_xmlDictionaryReader);
        }

        #region IDisposable Members
        public override void Close()
        {
            if (m_xmlReader != null)
                m_xmlReader.Close();
            if (m_xmlDictionaryReader != null)
                m_xmlDictionaryReader.Close();

            base.Close();
        }
        #endregion
    }
}
