/*
 * Serializes objects of one fixed type to XML with XmlSerializer and reads them back, in a
 * non-generic form that takes a Type and a generic form that takes T. The base builds the
 * XmlSerializer once and owns the file stream. Each serializer wraps its stream in an XmlWriter
 * using UTF-8 with indentation, and each deserializer wraps its stream in an XmlReader. One Open
 * overload must run before Serialize or Deserialize. Close shuts the writer or reader first and
 * then the stream, and Dispose drops the serializer and runs that same Close.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace FOG.Common
{
  /// <summary>
  /// This class defines common serialization functionality for .NET
  /// </summary>
  public abstract class UsualXmlProcessor : IDisposable
  {
    /// <summary>
    /// The heart of the .NET Xml serialization
    /// </summary>
    protected XmlSerializer m_serializer;

    /// <summary>
    /// The actual output stream to serialize into
    /// </summary>
    protected Stream m_serializationStream;

    protected UsualXmlProcessor(Type typeToHandle)
    {
      // The XmlSerializer is built once here for the handled type and reused by every call; a type
      // it cannot map makes this constructor throw InvalidOperationException.
      m_serializer = new XmlSerializer(typeToHandle);
    }

    public virtual void Close()
    {
      if (m_serializationStream != null)
      {
        m_serializationStream.Close();
      }
    }

    /// <summary>
    /// Disposes the components within this instance
    /// </summary>
    public void Dispose()
    {
      // Close is virtual, so disposing a subclass also closes its writer or reader before the
      // stream.
      m_serializer = null;
      Close();
    }
  }


  /// <summary>
  /// This class defines serialization operations specialized for Xml serialization using
  /// an XmlWriter.
  /// </summary>
  public class UsualXmlSerializer : UsualXmlProcessor
  {
    /// <summary>
    /// Output stream into which this object writes the xml file data
    /// </summary>
    private XmlWriter m_xmlWriter;
    public UsualXmlSerializer(Type typeToHandle)
      : base (typeToHandle)
    {}

    /// <summary>
    /// Opens the serialization environment by using the given file. It will
    /// overwrite any existing files!
    /// </summary>
    /// <param name="serializationFilePath">Output file path</param>
    /// <param name="append">Flag indicating whether the file should be appended</param>
    public virtual void Open(string serializationFilePath, bool append)
    {
      // Append keeps the existing content and writes at the file's end, while Create truncates;
      // either way Close later closes this stream.
      m_serializationStream = new FileStream(serializationFilePath,
                                             append ? FileMode.Append : FileMode.Create);
      Open(m_serializationStream);
    }

    /// <summary>
    /// Opens the serialization environment by using the given filestream.
    /// </summary>
    /// <param name="stream">Output stream</param>
    public void Open(Stream stream)
    {
      // XmlWriter.Create leaves the stream open when the writer closes, because CloseOutput
      // defaults to false; this is why the base Close still has to close the stream.
      Open(XmlWriter.Create(stream,
                            new XmlWriterSettings()
                            {
                              Encoding = Encoding.UTF8,
                              Indent = true
                            }
                           )
           );
    }

    /// <summary>
    /// Opens the serialization environment by using the given XmlWriter.
    /// </summary>
    /// <param name="xmlWriter">Output writer</param>
    public void Open(XmlWriter xmlWriter)
    {
      // When a caller passes its own writer here, Close will close that writer.
      m_xmlWriter = xmlWriter;
    }

    public void Serialize(object objectToSerialize)
    {
      // Requires an Open call first, since m_xmlWriter is null until then.
      m_serializer.Serialize(m_xmlWriter, objectToSerialize);
    }

    /// <summary>
    /// The writer is closed before the base closes the stream, so its buffered XML is flushed into
    /// a stream that is still open; reversing the order would lose that tail.
    /// </summary>
    public override void Close()
    {
      if (m_xmlWriter != null)
      {
        m_xmlWriter.Close();
      }
      base.Close();
    }
  }

  /// <summary>
  /// This class defines serialization operations specialized for Xml deserialization using
  /// an XmlReader.
  /// </summary>
  public class UsualXmlDeserializer : UsualXmlProcessor
  {
    private XmlReader m_xmlReader;

    public UsualXmlDeserializer(Type typeToHandle)
      : base(typeToHandle)
    { }

    public void Open(string serializationFilePath)
    {
      // Read-only open that lets other readers share the file; the stream is recorded so that
      // Close shuts it.
      m_serializationStream = new FileStream(serializationFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
      Open(m_serializationStream);
    }

    /// <summary>
    /// Opens the serialization environment by using the given filestream.
    /// </summary>
    /// <param name="stream">Input stream</param>
    public void Open(Stream stream)
    {
      m_serializationStream = stream;
      // The stream is stored before this check, so a null argument also clears any stream opened
      // earlier before IOException is thrown.
      if (m_serializationStream == null)
      {
        throw new IOException("Serialization stream does not exist");
      }
      // Default XmlReaderSettings are used; CloseInput defaults to false, so the reader leaves the
      // stream open and the base Close closes it.
      Open(XmlReader.Create(m_serializationStream, new XmlReaderSettings()));
    }

    /// <summary>
    /// Opens the serialization environment by using the given XmlReader.
    /// </summary>
    /// <param name="xmlReader">Input reader</param>
    public void Open(XmlReader xmlReader)
    {
      m_xmlReader = xmlReader;
    }

    public object Deserialize()
    {
      // Reads an instance of the handled type from the reader's position; malformed XML or XML
      // that does not match the type throws InvalidOperationException.
      return m_serializer.Deserialize(m_xmlReader);
    }

    public override void Close()
    {
      if (m_xmlReader != null)
      {
        m_xmlReader.Close();
      }
      base.Close();
    }
  }


  /// <summary>
  /// This class defines serialization operations specialized for Xml serialization using
  /// an XmlWriter.
  /// </summary>
  public class UsualXmlSerializer<T> : UsualXmlProcessor where T : class
  {
    /// <summary>
    /// Output stream into which this object writes the xml file data
    /// </summary>
    private XmlWriter m_xmlWriter;

    /// <summary>
    /// Creates a new instance of the UsualXmlSerializer class
    /// </summary>
    public UsualXmlSerializer()
      : base(typeof(T))
    { }

    /// <summary>
    /// Opens the serialization environment by using the given file. It will
    /// overwrite any existing files!
    /// </summary>
    /// <param name="serializationFilePath">Output file path</param>
    /// <param name="append">Flag indicating whether the file should be appended</param>
    public virtual void Open(string serializationFilePath, bool append)
    {
      // Same file handling as the non-generic serializer: Append keeps existing content and Create
      // truncates.
      m_serializationStream = new FileStream(serializationFilePath,
                                             append ? FileMode.Append : FileMode.Create);
      Open(m_serializationStream);
    }

    /// <summary>
    /// Opens the serialization environment by using the given filestream.
    /// </summary>
    /// <param name="stream">Output stream</param>
    public void Open(Stream stream)
    {
      Open(XmlWriter.Create(stream,
                            new XmlWriterSettings()
                            {
                              Encoding = Encoding.UTF8,
                              Indent = true
                            }
                           )
           );
    }

    /// <summary>
    /// Opens the serialization environment by using the given XmlWriter.
    /// </summary>
    /// <param name="xmlWriter">Output writer</param>
    public void Open(XmlWriter xmlWriter)
    {
      m_xmlWriter = xmlWriter;
    }

    /// <summary>
    /// Taking T instead of object lets the compiler reject objects of the wrong type before
    /// XmlSerializer sees them.
    /// </summary>
    public void Serialize(T objectToSerialize)
    {
      m_serializer.Serialize(m_xmlWriter, objectToSerialize);
    }

    public override void Close()
    {
      if (m_xmlWriter != null)
      {
        m_xmlWriter.Close();
      }
      base.Close();
    }
  }

  /// <summary>
  /// This class defines serialization operations specialized for Xml deserialization using
  /// an XmlReader.
  /// </summary>
  public class UsualXmlDeserializer<T> : UsualXmlProcessor where T : class
  {
    private XmlReader m_xmlReader;

    public UsualXmlDeserializer()
      : base(typeof(T))
    { }

    public void Open(string serializationFilePath)
    {
      // Unlike the non-generic deserializer, every Open overload here rejects null with
      // ArgumentNullException naming the parameter, before anything is stored.
      if (serializationFilePath == null)
      {
        throw new ArgumentNullException("serializationFilePath");
      }

      m_serializationStream = new FileStream(serializationFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
      Open(m_serializationStream);
    }

    /// <summary>
    /// Opens the serialization environment by using the given filestream.
    /// </summary>
    /// <param name="stream">Input stream</param>
    public void Open(Stream stream)
    {
      if (stream == null)
      {
        throw new ArgumentNullException("stream");
      }

      m_serializationStream = stream;
      Open(XmlReader.Create(m_serializationStream, new XmlReaderSettings()));
    }

    /// <summary>
    /// Opens the serialization environment by using the given XmlReader.
    /// </summary>
    /// <param name="xmlReader">Input reader</param>
    public void Open(XmlReader xmlReader)
    {
      if (xmlReader == null)
      {
        throw new ArgumentNullException("xmlReader");
      }

      m_xmlReader = xmlReader;
    }

    public virtual T Deserialize()
    {
      return (T)m_serializer.Deserialize(m_xmlReader);
    }

    public override void Close()
    {
      if (m_xmlReader != null)
      {
        m_xmlReader.Close();
      }
      base.Close();
    }
  }
}
