/*
 * Writes objects to a binary stream with BinaryFormatter and reads them back. A shared base owns
 * the formatter and the stream. The serializer opens a file or takes a stream and writes with
 * Serialize; the deserializer opens a file read-only and returns one object per Deserialize call.
 * Open must come before Serialize or Deserialize, and Close or Dispose closes whatever stream was
 * opened, including one the caller passed in.
 */
using System;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace FOG.Common
{
  /// <summary>
  /// This class defines the operations for serializing objects into
  /// a binary file using C#
  /// </summary>
  public abstract class UsualBinaryProcessor : IDisposable
  {
    /// <summary>
    /// Actual binary formatter 
    /// </summary>
    protected BinaryFormatter m_formatter;

    /// <summary>
    /// Internal serialization stream
    /// </summary>
    protected Stream m_serializationStream;

    protected UsualBinaryProcessor()
    {
      m_formatter = new BinaryFormatter();
    }

    /// <summary>
    /// Opens the serialization environment by using the given stream.
    /// 
    /// Note that you have to call this method before calling the serialize method.
    /// </summary>
    /// <param name="stream">Output file stream</param>
    public void Open(Stream stream)
    {
      // The stream is only stored, but Close will close it, so it passes out of the caller's hands
      // here.
      m_serializationStream = stream;
    }
    public void Close()
    {
      if (m_serializationStream != null)
      { 
        m_serializationStream.Close();
      }
    }

    /// <summary>
    /// The formatter is nulled before the stream is closed, so a later Serialize or Deserialize
    /// call on this instance fails.
    /// </summary>
    public void Dispose()
    {
      m_formatter = null;
      Close();
    }
  }

  /// <summary>
  /// This class defines the operations for serializing objects into
  /// a binary file using C#
  /// </summary>
  public class UsualBinarySerializer : UsualBinaryProcessor
  {
    /// <summary>
    /// Opens the serialization environment by using the given file. It will
    /// overwrite any existing file.
    /// 
    /// Note that you have to call this method before calling the serialize method.
    /// </summary>
    /// <param name="serializationFilePath">Output file path</param>
    public virtual void Open(string serializationFilePath)
    {
      // FileMode.Create truncates an existing file; the stream is then handed to the base Open,
      // which stores it again.
      m_serializationStream = new FileStream(serializationFilePath, FileMode.Create);
      Open(m_serializationStream);
    }

    /// <summary>
    /// Serializes the given object using the given opened serialization engine.
    /// </summary>
    /// <param name="objectToSerialize">The object to serialize</param>
    public void Serialize(object objectToSerialize)
    {
      m_formatter.Serialize(m_serializationStream, objectToSerialize);
    }
  }

  /// <summary>
  /// This class defines the operations for deserializing objects from
  /// a binary file using C#
  /// </summary>
  public class UsualBinaryDeserializer : UsualBinaryProcessor
  {
    public void Open(string serializationFilePath)
    {
      // Opens read-only and lets other readers share the file; it sets the shared stream field
      // directly rather than going through the base Open.
      m_serializationStream = new FileStream(serializationFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
    }

    public object Deserialize()
    {
      // Each call reads the next object from the current stream position, so objects come back in
      // the order they were written.
      return m_formatter.Deserialize(m_serializationStream);
    }
  }
}
