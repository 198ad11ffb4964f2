/*
 * Reads a text file line by line through a StreamReader and adds one line of look-ahead.
 * PeekNextLine reads a line and parks it in m_nextLine. ReadLine returns that parked line before
 * it pulls from the reader again, and EndOfStream stays false while a line is parked. Open, or a
 * constructor that takes a path, must run before reading. Until then, and after disposal, reads
 * return null, EndOfStream is true, Length is 0 and Position is -1.
 */
using System;
using System.IO;
using System.Text;

namespace FOG.Common
{
  /// <summary>
  /// Class that wraps all logic to read a file's content line by line using a StreamReader
  /// while providing "advanced" functionality such as peeking ahead to the next line.
  /// </summary>
  public class StandardTextFileContentReader : IDisposable
  {
    /// <summary>
    /// Null until Open runs and again after Dispose; every member checks for this except Reset,
    /// which assumes an open reader.
    /// </summary>
    private StreamReader m_streamReader;

    /// <summary>
    /// One-line storage holding the next line (used for "peeking ahead" in the next method)
    /// </summary>
    private string m_nextLine;

    public StandardTextFileContentReader()
    {
    }

    /// <summary>
    /// Initializes this instance with the given file and opens the file
    /// </summary>
    /// <param name="filePath">full filepath</param>
    public StandardTextFileContentReader(string filePath)
    {
      Open(filePath);
    }

    /// <summary>
    /// Initializes this instance with the given file and opens the file
    /// using the given encoding.
    /// </summary>
    /// <param name="filePath">full filepath</param>
    /// <param name="encoding">the desired encoding of the given file</param>
    public StandardTextFileContentReader(string filePath, Encoding encoding)
    {
      Open(filePath, encoding);
    }

    /// <summary>
    /// Cleanup
    /// </summary>
    ~StandardTextFileContentReader()
    {
      // Do not re-create Dispose clean-up code here.
      // Simply call Dispose(false).
      Dispose(false);
    }

    /// <summary>
    /// Opens the given file
    /// </summary>
    public void Open(string filePath)
    {
      // File.OpenText reads the file as UTF-8.
      m_streamReader = File.OpenText(filePath);
    }

    /// <summary>
    /// Opens the given file using the given encoding.
    /// </summary>
    public void Open(string filePath, Encoding encoding)
    {
      m_streamReader = new StreamReader(filePath, encoding);
    }

    /// <summary>
    /// Reads a line of characters from the current stream and returns the data as a string.
    /// This function handles "look ahead" logic internally so no state-based line storage is required.
    /// </summary>
    /// <returns>Returns a single text-line (null if we are at the end of the stream)</returns>
    public string ReadLine()
    {
      string result;

      // The underlying StreamReader instance returns null whenever the file end is reached.
      // As the class supports rewinding by the PeekNextLine method, we need to return a single
      // line of "backed up" data first, if such data is available. If this condition is not met,
      // the data will be retrieved from the underlying reader by simply calling its ReadLine method.
      if (IsNextLinePicked)
        result = m_nextLine;
      else
        result = ReadLineFromInternalReader();
      // Clearing here is what consumes a peeked line: after PeekNextLine returned "a", this call
      // returns "a" and the following call reads "b" from the stream.
      m_nextLine = null;
      return result;
    }

    /// <summary>
    /// Reads next line from the stream
    /// </summary>
    public virtual string ReadLineFromInternalReader()
    {
      // Returning null when unopened gives the same signal callers already test for at end of
      // stream.
      if (m_streamReader == null)
        return null;
      return m_streamReader.ReadLine();
    }

    /// <summary>
    /// Peeks ahead by reading the next line of the stream and then
    /// backing up by one line (the next line will be returned by the
    /// next call of the ReadLine)
    /// </summary>
    public string PeekNextLine()
    {
      // ReadLine hands back the parked line first, so peeking twice without reading yields the
      // same line both times: the second call finds EndOfStream false, gets the parked line back
      // and parks it again. A null result means nothing is left and nothing is parked.
      m_nextLine = !EndOfStream ? ReadLine() : null;
      return m_nextLine;
    }

    /// <summary>
    /// Gets a boolean flag indicating the end of the stream. Please note that the
    /// back-up/peeked back line needs to be returned by the ReadLine method first -
    /// thus, this property will still be false even if the last line was reached via
    /// the PeekNextLine method.
    /// </summary>
    public bool EndOfStream
    {
      get
      {
        // A parked line has already left the StreamReader, so the reader's own end flag can be
        // true while one line is still to be returned.
        if (IsNextLinePicked)
          return false;
        else
          return IsInternalReaderStreamEnd;
      }
    }

    /// <summary>
    /// Returns true whenever the internal streamreader has reached its end.
    /// </summary>
    public virtual bool IsInternalReaderStreamEnd
    {
      get
      {
        if (m_streamReader == null)
          return true;
        return m_streamReader.EndOfStream;
      }
    }

    /// <summary>
    /// Gets a flag value that indicates whether the next line has been picked
    /// </summary>
    private bool IsNextLinePicked
    {
      get
      {
        // An empty line is parked as "" rather than null, so it still counts as peeked; only the
        // end of the stream leaves nothing parked.
        return m_nextLine != null;
      }
    }

    /// <summary>
    /// Gets the length of the stream
    /// </summary>
    public long Length
    {
      get
      {
        if (m_streamReader == null)
          return 0;
        return m_streamReader.BaseStream.Length;
      }
    }

    /// <summary>
    /// Gets the current position in the stream
    /// </summary>
    public long Position
    {
      get
      {
        if (m_streamReader == null)
          return -1;
        // This is the base stream's position, which StreamReader's buffering puts ahead of the
        // lines handed out so far, so it only approximates reading progress.
        return m_streamReader.BaseStream.Position;
      }
    }

    /// <summary>
    /// Resets the stream
    /// </summary>
    public void Reset()
    {
      // The parked line is dropped and the reader's buffer discarded before the seek; otherwise
      // stale parked or buffered text would come back after the rewind.
      m_nextLine = null;
      m_streamReader.DiscardBufferedData();
      m_streamReader.BaseStream.Seek(0, SeekOrigin.Begin);
    }

    public void Dispose()
    {
      Dispose(true);
    }

    /// <summary>
    /// With disposing true, finalization is suppressed; either way the reader is closed and nulled,
    /// so later reads return null as if the file had never been opened.
    /// </summary>
    public void Dispose(bool disposing)
    {
      if (disposing)
      {
        GC.SuppressFinalize(this);
      }
      if (m_streamReader != null)
      {
        m_streamReader.Close();
        m_streamReader.Dispose();
      }
      m_streamReader = null;
    }
  }
}
