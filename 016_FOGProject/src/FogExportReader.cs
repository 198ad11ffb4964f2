using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace FOG.Project
{
    /// <summary>
    /// Reads fixed-width text: the whole file is loaded, then read field by field from a cursor
    /// (line, column). Reading past the last line gives empty strings.
    /// </summary>
    public sealed class FOGExportReader
    {
        #region Private Fields

        /// <summary>
        ///     Index of current line
        /// </summary>
        private int m_currentLine;

        /// <summary>
        ///     Position from line beginning
        /// </summary>
        private int m_currentSymbol;

        /// <summary>
        ///     Path to file
        /// </summary>
        private string m_fileName = "";

        /// <summary>
        ///     List of strings from file
        /// </summary>
        private readonly Dictionary<int, string> m_lines = new Dictionary<int, string>();

        #endregion Private Fields

        #region Constructors and Destructors

        /// <summary>
        ///     Default constructor
        /// </summary>
        public FOGExportReader()
        {
        }

        #endregion Constructors and Destructors

        #region Public Properties

        /// <summary>
        ///     Getting and setting path to file
        /// </summary>
        public string FileName
        {
            get { return m_fileName; }
            set
            {
                if (m_fileName != value)
                {
                    m_fileName = value;
                }
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        ///     Load lines from file
        /// </summary>
        public void LoadLinesFromFile()
        {
            LoadLinesFromFile(FileName);
        }

        /// <summary>
        /// Load lines from file
        /// </summary>
        /// <param name="fileName">Path to file</param>
        public void LoadLinesFromFile(string fileName)
        {
            m_fileName = fileName;
            m_currentLine = 0;
            m_currentSymbol = 0;
            Clear();

            // Read errors are swallowed, leaving the lines read so far, or none.
            try
            {
                using (TextReader rf = new StreamReader(m_fileName))
                {
                    string analizingStr;
                    int ind = 0;
                    while ((analizingStr = rf.ReadLine()) != null)
                        m_lines.Add(ind++, analizingStr);
                    rf.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        ///     Moves to the beginning of the next line
        /// </summary>
        public void NewLine()
        {
            m_currentLine++;
            m_currentSymbol = 0;
        }

        /// <summary>
        ///     Returns line if exsists, else empty string
        /// </summary>
        public string ReadLine()
        {
            string bufStr;
            if (m_lines.TryGetValue(m_currentLine, out bufStr))
            {
                NewLine();
            }
            else
                bufStr = string.Empty;

            return bufStr;
        }

        /// <summary>
        ///     Skips the given number of symbols
        /// </summary>
        /// <param name="length">Length of pass</param>
        public void ReadBlank(int length)
        {
            m_currentSymbol += length;
        }

        /// <summary>
        ///     Read a string from text
        /// </summary>
        /// <param name="length">Max length of read string</param>
        /// <returns>String if exsists, else empty string</returns>
        public string ReadString(int length)
        {
            try
            {
                string s;
                if (m_lines.TryGetValue(m_currentLine, out s))
                {
                    // Width is clipped to what is left of the line. When the cursor is already
                    // past the end, the negative length makes Substring throw and the result is
                    // empty.
                    length = Math.Min(length, s.Length - m_currentSymbol);
                    s = s.Substring(m_currentSymbol, length);
                    m_currentSymbol = m_currentSymbol + length;
                }
                // A missing line leaves s null, so Trim throws and the catch returns an empty
                // string.
                return s.Trim();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        ///     Read all line
        /// </summary>
        /// <returns>String content</returns>
        public string ReadString()
        {
            return ReadLine().Trim();
        }

        /// <summary>
        ///     Read a int from text
        /// </summary>
        /// <param name="length">Max length of read int</param>
        /// <returns>int if exsists, else 0</returns>
        public int ReadInteger(int length)
        {
            string intString = ReadString(length);
            int value;
            // An unparsable or empty field yields 0.
            int.TryParse(intString, out value);
            return value;
        }

        /// <summary>
        ///     Read int from string and parse to bool
        /// </summary>
        /// <param name="length">Max length of reading</param>
        /// <returns>Bool if right parse, else - false</returns>
        public bool ReadBool(int length)
        {
            string boolString = ReadString(length);
            int boolValue;
            int.TryParse(boolString, out boolValue);
            return boolValue != 0;
        }

        /// <summary>
        ///     Read int from int and parse to DateTime
        /// </summary>
        /// <returns>DateTime value if success, else - today DateTime</returns>
        public DateTime ReadDateTime()
        {
            try
            {
                // The layout is DDMMYYYYhhmmss, 14 characters. An invalid date returns the current
                // time, with the cursor left wherever parsing stopped.
                int day = ReadInteger(2);
                int mounth = ReadInteger(2);
                int year = ReadInteger(4);
                int hour = ReadInteger(2);
                int minute = ReadInteger(2);
                int second = ReadInteger(2);
                var dateNew = new DateTime(year, mounth, day, hour, minute, second);
                return dateNew;
            }
            catch (Exception)
            {
                return DateTime.Now;
            }
        }

        /// <summary>
        ///     Read int from int and parse to DateTime
        /// </summary>
        /// <returns>DateTime value if success, else - today DateTime</returns>
        public DateTime ReadHydroDateTime()
        {
            try
            {
                // Wider fields than ReadDateTime: day takes 4 characters and hour takes 6, 20
                // characters in all.
                int day = ReadInteger(4);
                int mounth = ReadInteger(2);
                int year = ReadInteger(4);
                int hour = ReadInteger(6);
                int minute = ReadInteger(2);
                int second = ReadInteger(2);
                var dateNew = new DateTime(year, mounth, day, hour, minute, second);
                return dateNew;
            }
            catch (Exception)
            {
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Read a double type from string
        /// </summary>
        /// <param name="totalLength">Max length of read double</param>
        /// <param name="precision">Max length of after dot part</param>
        /// <returns>Double if exsists, else 0.0d</returns>
        public double ReadDouble(int totalLength, int precision)
        {
            try
            {
                string doubleString = ReadString(totalLength);
                if (doubleString.Length > 0)
                {
                    // Without a decimal point, the last precision digits are taken as the
                    // fraction, e.g. "12345" with precision 2 becomes 123.45.
                    if (!doubleString.Contains(NumberFormatInfo.InvariantInfo.NumberDecimalSeparator)
                        && doubleString.Length >= precision)
                        doubleString = doubleString.Insert(doubleString.Length - precision, NumberFormatInfo.InvariantInfo.NumberDecimalSeparator);

                    double val;
                    double.TryParse(doubleString, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out val);
                    return val;
                }
            }
            catch (Exception)
            {
            }
            return 0.0;
        }

        /// <summary>
        ///     Clear lines
        /// </summary>
        public void Clear()
        {
            m_lines.Clear();
        }

        #endregion Public Methods
    }
}
