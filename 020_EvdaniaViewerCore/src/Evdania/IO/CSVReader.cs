/*
 * Splits each line of a stream at a fixed separator and hands out its fields one at a time as
 * strings, numbers or dates. Lines are read lazily by EnsureLine, and m_Gelesen records whether
 * the current line is already loaded. Quotes are only trimmed from the ends of a field, so a
 * separator inside quotes still splits the field.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Evdania.IO
{
    /// <summary>Reads separated values field by field, one record per line.</summary>
    public class BaseCSVReader
    {
        public enum SeparatorType
        {
            SemiColon,
            Comma,
            Tabulator
        }

        private readonly StreamReader m_Reader;
        private string[] m_Felder = new string[0];
        private int m_Index;
        private bool m_Gelesen;

        public BaseCSVReader(Stream stream)
        {
            // A null stream becomes an empty one. The text is read with the system's default
            // encoding unless a byte order mark says otherwise.
            m_Reader = new StreamReader(stream ?? new MemoryStream(), Encoding.Default, true);
        }

        public SeparatorType Separator { get; set; } = SeparatorType.SemiColon;

        public bool EndOfStream
        {
            // Loads a line if none is pending. It stays false while fields of the last line remain
            // unread.
            get { EnsureLine(); return m_Reader.EndOfStream && m_Index >= m_Felder.Length; }
        }

        private void EnsureLine()
        {
            if (m_Gelesen) return;
            m_Gelesen = true;
            string line = m_Reader.ReadLine();
            char sep = Separator == SeparatorType.Tabulator ? '\t' : Separator == SeparatorType.Comma ? ',' : ';';
            // Trailing null characters are cut off, and an empty line yields a single empty field.
            m_Felder = line == null ? new string[0] : line.TrimEnd('\0').Split(sep);
            m_Index = 0;
        }

        /// <summary>Goes to the next record.</summary>
        public void NextLine()
        {
            // On a line that was never read, this reads and discards it, so each call without
            // field reads skips one line; unread fields of the current line are dropped.
            EnsureLine();
            m_Gelesen = false;
        }

        protected virtual string NextField()
        {
            EnsureLine();
            if (m_Index >= m_Felder.Length) throw new FormatException("Kein weiteres Feld in der Zeile.");
            // Spaces are trimmed first and quotes after, so  "abc"  gives abc.
            return m_Felder[m_Index++].Trim().Trim('"');
        }

        public string ReadString() => NextField();

        /// <summary>
        /// Commas become points, so both "1,5" and "1.5" parse to 1.5 regardless of the current
        /// culture.
        /// </summary>
        public double ReadDouble() => double.Parse(NextField().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);

        public DateTime ReadDateTime() => DateTime.Parse(NextField(), CultureInfo.CurrentCulture);

        public void Close()
        {
            m_Reader.Dispose();
        }
    }

    /// <summary>A reader whose read methods throw a FormatException when a field is missing or unreadable.</summary>
    public class CSVReaderMitException : BaseCSVReader
    {
        /// <summary>
        /// Adds nothing; the base read methods already throw FormatException for a missing field or
        /// an unparsable number or date.
        /// </summary>
        public CSVReaderMitException(Stream stream)
            : base(stream)
        {
        }
    }
}
