/*
 * Reads and writes StructureDescription objects in binary form through UsualBinaryDeserializer and
 * UsualBinarySerializer, using either a file name or a stream. Each call creates its own helper
 * inside a using block, so the helper is disposed when the call returns. Deserialization always
 * ends with Initialize, which rebuilds the relationship lookups and propagates relationships to
 * the elements.
 */
using System.IO;
using FOG.Common;

namespace FOG.Project.Structure
{
    public class StructureBinarySerializer
    {
        public StructureDescription Deserialize(string fileName)
        {
            using (UsualBinaryDeserializer xmlDeserializer = new UsualBinaryDeserializer())
            {
                xmlDeserializer.Open(fileName);
                return DeserializeStructure(xmlDeserializer);
            }
        }

        public StructureDescription Deserialize(Stream serializationStream)
        {
            using (UsualBinaryDeserializer xmlDeserializer = new UsualBinaryDeserializer())
            {
                xmlDeserializer.Open(serializationStream);
                return DeserializeStructure(xmlDeserializer);
            }     
        }



        /// <summary>
        /// Initialize is required because the relationship lookups are not serialized; without it,
        /// the GetOrigins methods would find nothing.
        /// </summary>
        private StructureDescription DeserializeStructure(UsualBinaryDeserializer deserializer)
        {
            StructureDescription result = (StructureDescription) deserializer.Deserialize() ;
            result.Initialize();
            return result;
        }

        public void Serialize(StructureDescription structure, string fileName)
        {
            using (UsualBinarySerializer xmlSerializer = new UsualBinarySerializer())
            {
                xmlSerializer.Open(fileName);
                SerializeStructure(structure, xmlSerializer);
            }
        }

        public void Serialize(StructureDescription structure, Stream serializationStream)
        {
            using (UsualBinarySerializer xmlSerializer = new UsualBinarySerializer())
            {
                xmlSerializer.Open(serializationStream);
                SerializeStructure(structure, xmlSerializer);
            }
        }

        /// <summary>
        /// Writes the whole object graph in a single call to the helper.
        /// </summary>
        private void SerializeStructure(StructureDescription structure, UsualBinarySerializer xmlSerializer)
        {
            xmlSerializer.Serialize(structure);
        }
    }
}
