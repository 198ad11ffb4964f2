/*
 * Serializes and deserializes a T through matching pairs of targets: a file name, a stream, or an
 * XML reader and writer.
 */
using System.IO;
using System.Xml;

namespace FOG.Interfaces
{
	public interface IObjectSerializer<T>
	{
		T Deserialize(string fileName);
		T Deserialize(Stream serializationStream);
		T Deserialize(XmlReader reader);
		void Serialize(T structure, string fileName);
		void Serialize(T structure, Stream serializationStream);
		void Serialize(T structure, XmlWriter writer);
	}
}
