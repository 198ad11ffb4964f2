using System;
using System.IO;
using System.Text;

namespace Evdania.IO
{
    /// <summary>
    /// Writes values separated by a separator, one record per line, to a stream; values holding
    /// the separator, quotes or line breaks are quoted.
    /// </summary>
    public class CSVWriter : IDisposable
    {
        public enum SeparatorType
        {
            SemiColon,
            Comma,
            Tabulator
        }

        private readonly StreamWriter m_Writer;
        private bool m_LineStarted;

        public CSVWriter(Stream stream)
        {
            m_Writer = new StreamWriter(stream, Encoding.UTF8);
        }

        public CSVWriter(string fileName)
            : this(new FileStream(fileName, FileMode.Create, FileAccess.Write))
        {
        }

        public SeparatorType Separator { get; set; } = SeparatorType.SemiColon;

        private char SeparatorChar => Separator == SeparatorType.Tabulator ? '\t' : Separator == SeparatorType.Comma ? ',' : ';';

        /// <summary>Writes one value of the current record.</summary>
        public void Write(string value)
        {
            if (m_LineStarted)
            {
                m_Writer.Write(SeparatorChar);
            }
            value = value ?? string.Empty;
            if (value.IndexOfAny(new[] { SeparatorChar, '"', '\r', '\n' }) >= 0)
            {
                value = "\"" + value.Replace("\"", "\"\"") + "\"";
            }
            m_Writer.Write(value);
            m_LineStarted = true;
        }

        /// <summary>Ends the current record.</summary>
        public void NextLine()
        {
            m_Writer.WriteLine();
            m_LineStarted = false;
        }

        public void Flush()
        {
            m_Writer.Flush();
        }

        public void Dispose()
        {
            m_Writer.Dispose();
        }
    }
}
