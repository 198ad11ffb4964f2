/*
 * Writes objects as data-contract XML to a file, stream or XmlWriter through an
 * XmlDictionaryWriter. Namespace aliases registered with AddNamespace are kept in a list and
 * declared as xmlns attributes on the root element of every object later passed to Serialize, so
 * AddNamespace must come before the Serialize calls it should affect. Open must run first. Close
 * flushes and closes the writers, then the base class closes a file stream that Open created.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Collections.Generic;
using System.Text;

namespace FOG.Common
{
    /// <summary>
    /// Following    http://msdn.microsoft.com/en-us/library/ms751537.aspx
    /// </summary>
    public class ContractXmlSerializer : ContractXmlProcessor
    {
        class NamespaceAbbreviation
        {
            public string NamespaceAlias { get; set; }
            public string NamespaceFullName { get; set; }
        }

        /// <summary>
        /// Aliases stay in registration order and are never removed, so each later Serialize call
        /// writes all of them.
        /// </summary>
        private IList<NamespaceAbbreviation> m_namespaces = new List<NamespaceAbbreviation>();

        XmlDictionaryWriter m_xmlDictionaryWriter = null;
        XmlWriter m_xmlWriter = null;

        public void Open(string serializationFilePath, bool append)
        {
            // Without append, FileMode.CreateNew throws if the file already exists, so an existing
            // file is never overwritten; with append, output goes after the current contents.
            m_serializationStream = new FileStream(serializationFilePath, append ? FileMode.Append : FileMode.CreateNew);
            Open(m_serializationStream);
        }

        /// <summary>
        /// This stream is not stored in the base field, and XmlWriter.Create leaves it open by
        /// default, so a caller-supplied stream stays open after Close.
        /// </summary>
        public void Open(Stream stream)
        {
            m_xmlWriter = XmlWriter.Create(stream,
                new XmlWriterSettings()
                    {
                        Encoding = Encoding.UTF8,
                        Indent = true
                    });

            Open(m_xmlWriter);
        }

        public void Open(XmlWriter xmlWriter)
        {
            m_xmlDictionaryWriter = XmlDictionaryWriter.CreateDictionaryWriter(xmlWriter);
        }

        private void StartDocument()
        {
            m_xmlDictionaryWriter.WriteStartDocument();
        }

        private void EndDocument()
        {
            m_xmlDictionaryWriter.WriteEndDocument();
        }

        public void AddNamespace(string alias, string fullName)
        {
            m_namespaces.Add(
                new NamespaceAbbreviation()
                {
                    NamespaceAlias = alias,
                    NamespaceFullName = fullName
                });
        }

        public void Serialize(object objectToSerialize, Type contractType)
        {
            // Write start element.
            DataContractSerializer dataContractSerializer = new DataContractSerializer(contractType);

            // Namespace attributes can only be added while the root start tag is still open, which
            // is why the object is written in three steps instead of one WriteObject call;
            // AddNamespace("a", ns) makes the root element carry xmlns:a with the value ns.
            dataContractSerializer.WriteStartObject(m_xmlDictionaryWriter, objectToSerialize);
            // Write atts.
            foreach (NamespaceAbbreviation namespaceAbbr in m_namespaces)
            {
                m_xmlDictionaryWriter.WriteAttributeString("xmlns", namespaceAbbr.NamespaceAlias, null,
                    namespaceAbbr.NamespaceFullName);
            }
            // Write content.
            dataContractSerializer.WriteObjectContent(m_xmlDictionaryWriter, objectToSerialize);
            // Write end element.
            dataContractSerializer.WriteEndObject(m_xmlDictionaryWriter);
        }

        #region IDisposable Members

        /// <summary>
        /// The dictionary writer is closed before the XmlWriter it wraps, and a file stream created
        /// by Open is closed last through base.Close.
        /// </summary>
        public override void Close()
        {
            if (m_xmlDictionaryWriter != null)
                m_xmlDictionaryWriter.Close();
            if (m_xmlWriter != null)
                m_xmlWriter.Close();

            base.Close();
        }
        #endregion
    }
}
