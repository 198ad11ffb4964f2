using System;
using System.Xml;
using FOG.Common;
using FOG.Common.Controls;

namespace FOG.Project.ProjectManagement.Update.Subtasks {
    /// <summary>
    /// Provides access to set values of metadata that do not have an FGDC definition
    /// </summary>
    internal class FogMetadataExternalEditor {
        private readonly string m_metadataFile;

        /// <summary>
        /// Fails early when the metadata file is missing, so every later edit can assume the file
        /// exists.
        /// </summary>
        public FogMetadataExternalEditor(string metadataFile) {
            if (metadataFile == null) 
                throw new ArgumentNullException("metadataFile");
            if (! FileSystemContext.Default.FileExists(metadataFile))
                throw new FogValidationException(string.Format(Common.Properties.Resources.CANT_FIND_METADATA_FILE_TEMPLATE, metadataFile));
            m_metadataFile = metadataFile;
        }

        /// <summary>
        /// Rewrites the whole file on each call; the property lives under the 'Metadata fields'
        /// task element and is created if absent.
        /// </summary>
        public void InsertOrUpdateSingleProperty(string propertyName, string propertyValue) {
            FileSystemContext.Default.MakeFileWritable(m_metadataFile);
            var metadataXml = new XmlDocument();
            metadataXml.XmlResolver = null;
            metadataXml.Load(m_metadataFile);

            // propertyName is placed inside a quoted XPath literal, so a name containing an
            // apostrophe breaks the query.
            XmlNode propertyElement = metadataXml.SelectSingleNode(
                string.Format("//TASKS/TASK[@id='Metadata fields']/SIMPLE_PROPERTY[@name='{0}']",propertyName));
            // not found. Add a property element to the metadata file and fill it in.
            if (propertyElement == null) {
                XmlNode tasksElement = metadataXml.SelectSingleNode("//TASKS/TASK[@id='Metadata fields']");
                if ( tasksElement == null)
                    throw new Exception("Invalid metadata file format");
                // A newly created element carries its name in "name", matching the lookup above.
                propertyElement = metadataXml.CreateElement("SIMPLE_PROPERTY");
                var idProperty = metadataXml.CreateAttribute("name");
                idProperty.Value = propertyName;
                propertyElement.Attributes.Append(idProperty);
                var valueProperty = metadataXml.CreateAttribute("value");
                propertyElement.Attributes.Append(valueProperty);
                tasksElement.AppendChild(propertyElement);
            }
            // Works for both branches because a fresh element was given an empty "value"
            // attribute.
            propertyElement.Attributes["value"].Value = propertyValue;
            metadataXml.Save(m_metadataFile);
        }
    }
}
