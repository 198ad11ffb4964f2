/*
 * Implements IFogStructureSerializer for StructureDescription in XML through UsualXmlDeserializer
 * and UsualXmlSerializer. It works over a file name, a stream, or an XmlReader or XmlWriter. Each
 * call creates and disposes its own helper. Full deserialization ends with Initialize.
 * DeserializeAsSubstructure ends with InitializeAsSubstructure instead, which fills the element
 * and relationship lookups but does not propagate relationships into the elements.
 * FogDataLayerContext.SerializeToFile uses the file-name Serialize.
 */
using System.IO;
using FOG.Common;
using System.Xml.Serialization;
using System.Xml;
using FOG.Interfaces;

namespace FOG.Project.Structure
{
    public class StructureUsualXmlSerializer : IFogStructureSerializer
    {
        #region Implementation of IFogStructureSerializer

        public StructureDescription Deserialize(string fileName)
        {
            using (UsualXmlDeserializer xmlDeserializer = new UsualXmlDeserializer(typeof(StructureDescription)))
            {
                xmlDeserializer.Open(fileName);
                return DeserializeStructure(xmlDeserializer);
            }
        }

        public StructureDescription Deserialize(Stream serializationStream)
        {
            using (UsualXmlDeserializer xmlDeserializer = new UsualXmlDeserializer(typeof(StructureDescription)))
            {
                xmlDeserializer.Open(serializationStream);
                return DeserializeStructure(xmlDeserializer);
            }     
        }

        public StructureDescription Deserialize(XmlReader reader)
        {
            using (UsualXmlDeserializer xmlDeserializer = new UsualXmlDeserializer(typeof(StructureDescription)))
            {
                xmlDeserializer.Open(reader);
                return DeserializeStructure(xmlDeserializer);
            }
        }

        /// <summary>
        /// Only a stream overload exists for substructure loading.
        /// </summary>
        public StructureDescription DeserializeAsSubstructure(Stream serializationStream)
        {
            using (UsualXmlDeserializer xmlDeserializer = new UsualXmlDeserializer(typeof(StructureDescription)))
            {
                xmlDeserializer.Open(serializationStream);
                return DeserializeAsSubstructure(xmlDeserializer);
            }
        }

        /// <summary>
        /// Initialize is called before returning, because the relationship lookups are not stored
        /// in the XML.
        /// </summary>
        private StructureDescription DeserializeStructure(UsualXmlDeserializer xmlDeserializer)
        {
            StructureDescription result = (StructureDescription) xmlDeserializer.Deserialize() ;
            result.Initialize();
            return result;
        }
        /// <summary>
        /// Fills the lookups without pushing relationships into the elements.
        /// </summary>
        private StructureDescription DeserializeAsSubstructure(UsualXmlDeserializer xmlDeserializer)
        {
            StructureDescription result = (StructureDescription)xmlDeserializer.Deserialize();
            result.InitializeAsSubstructure();
            return result;
        }
        #endregion

        #region Implementation of IObjectSerializer<StructureDescription>

        public void Serialize(StructureDescription structure, string fileName)
        {
            using (UsualXmlSerializer xmlSerializer = new UsualXmlSerializer(typeof(StructureDescription)))
            {
                xmlSerializer.Open(fileName, false);
                SerializeStructure(structure, xmlSerializer);
            }
        }

        public void Serialize(StructureDescription structure, Stream serializationStream)
        {
            using (UsualXmlSerializer xmlSerializer = new UsualXmlSerializer(typeof(StructureDescription)))
            {
                xmlSerializer.Open(serializationStream);
                SerializeStructure(structure, xmlSerializer);
            }
        }

        public void Serialize(StructureDescription structure, XmlWriter writer)
        {
            using (UsualXmlSerializer xmlSerializer = new UsualXmlSerializer(typeof(StructureDescription)))
            {
                xmlSerializer.Open(writer);
                SerializeStructure(structure, xmlSerializer);
            }
        }

        /// <summary>
        /// Every Serialize overload ends here, with a single call that writes the whole structure.
        /// </summary>
        private void SerializeStructure(StructureDescription structure, UsualXmlSerializer xmlSerializer)
        {
            xmlSerializer.Serialize(structure);
        }
        #endregion
    }
}
