using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace FOG.Project
{
    /// <summary>
    /// Writes a fixed-width text export. StartWriter must succeed before any write call, and
    /// StopWriter closes the stream. Write methods return false instead of throwing.
    /// </summary>
    public sealed class FOGExportWriter
    {
        #region Constants

        private char PadSymbol = ' ';
        private char BlankSymbol = ' ';
        /// <summary>
        /// Формат для вывода даты и времени
        /// </summary>
        private const string DATE_TIME_FORMAT = "dd.MM.yyyy HH:mm:ss";

        private static readonly CultureInfo InvariantCultureInfo = CultureInfo.InvariantCulture;

        #endregion Constants

        #region Fields

        /// <summary>
        /// Имя файла выходных данных
        /// </summary>
        private string m_fileName = string.Empty;
        #region Properties
        /// <summary>
        /// Имя файла выходных данных
        /// </summary>
        public string FileName
        {
            get
            {
                return m_fileName;
            }
            set
            {
                m_fileName = value;
            }
        }
        #endregion

        //поток записи файла
        private TextWriter m_writer;
        private bool m_isStartWriter = false;

        public bool IsStartWriter
        {
            get { return m_isStartWriter; }
        }
        #endregion Fields


        #region Methods

        /// <summary>
        /// Открывает файл записи в формате UTF-8 и готовит объект к работе
        /// </summary>
        public bool StartWriter()
        {
            try
            {
                // Passing false for append overwrites an existing file. The StreamWriter default
                // encoding is UTF-8 without a byte order mark.
                m_writer = new StreamWriter(m_fileName, false);
                m_isStartWriter = true;
                return true;
            }
            catch (Exception)
            {
                // Any failure, such as a bad path or missing access, leaves IsStartWriter false
                // and m_writer unset.
                return false;
            }
        }

        /// <summary>
        /// Завершает работу объекта, закрывает поток записи
        /// </summary>
        public void StopWriter()
        {
            if (m_writer != null)
                m_writer.Close();
            // The writer is closed but the reference is kept, so later writes throw inside their
            // try blocks and return false.
            m_isStartWriter = false;
        }

        /// <summary>
        /// Записывает строку поля без обрезки текста
        /// </summary>
        /// <param name="value">значение</param>
        private bool WriteTextField(string value)
        {

            bool f = false;

            try
            {
                m_writer.Write(value);
                f = true;
            }
            catch (Exception)
            {
            }

            return f;
        }

        /// <summary>
        /// Записывает строку поля
        /// </summary>
        /// <param name="value">значение</param>
        /// <param name="length">длина строки вывода</param>
        private bool WriteTextField(string value, int length)
        {
            return WriteTextField(value, length, TextAlign.Left);
        }

        /// <summary>
        /// Записывает строку поля
        /// </summary>
        /// <param name="value">значение</param>
        /// <param name="length">длина строки вывода</param>
        /// <param name="align">выравнивания текста</param>
        private bool WriteTextField(string value, int length, TextAlign align)
        {

            bool f = false;

            string semiRead = "";
            try
            {
                int valueLength = 0;

                if (string.IsNullOrEmpty(value))
                {
                    // A negative length throws here, and the catch makes the method return false.
                    semiRead = new string(PadSymbol, length);
                }
                else
                {
                    valueLength = value.Length;

                    if (align == TextAlign.Left)
                    {
                        semiRead = valueLength <= length ? value.PadRight(length, PadSymbol) : value.Substring(0, length);
                    }
                    else if (align == TextAlign.Right)
                    {
                        semiRead = length >= valueLength ? value.PadLeft(length, PadSymbol) : value.Substring(valueLength - length, length);
                    }
                }

                // The result of the inner write is passed on, so this returns false if the write
                // failed.
                bool written = WriteTextField(semiRead);

                f = written;
            }
            catch (Exception)
            {
            }

            return f;
        }

        /// <summary>
        /// Записать строку поля в текстовый файл
        /// </summary>
        /// <param name="value">значение</param>
        /// <param name="length">длина строки вывода</param>
        public bool WriteTextLine(string value, int length)
        {
            bool f = true;
            f &= WriteTextField(value, length, TextAlign.Left);
            f &= WriteNewLine();
            return f;
        }

        /// <summary>
        /// Записать строку поля в текстовый файл
        /// </summary>
        /// <param name="value">значение</param>
        public bool WriteTextLine(string value)
        {
            bool f = true;
            // Uses the value's own length, so nothing is padded or cut. Null writes only the
            // newline.
            f &= WriteTextField(value, value != null ? value.Length : 0, TextAlign.Left);
            f &= WriteNewLine();
            return f;
        }

        /// <summary>
        /// Записывает перевод строки
        /// </summary>
        public bool WriteNewLine()
        {
            // Uses the writer's NewLine so line endings match the stream's setting.
            return WriteTextField(m_writer.NewLine);
        }

        /// <summary>
        /// Записывает пробелы в текстовый файл
        /// </summary>
        /// <param name="length">длина строки вывода</param>
        public bool WriteBlank(int length)
        {
            return WriteTextField(new string(BlankSymbol, length));
        }

        /// <summary>
        /// Записывает целочисленное слово в текстовый файл
        /// </summary>
        /// <param name="value">значение</param>
        /// <param name="length">длина строки вывода</param>
        public bool WriteInteger(int value, int length)
        {
            bool f = false;
            try
            {
                // Numbers wider than length lose their leading digits, so 12345 at width 3 writes
                // "345".
                f = WriteTextField(value.ToString(), length, TextAlign.Right);
            }
            catch (Exception)
            {
            }

            return f;
        }

        /// <summary>
        /// Записывает булевое слово в текстовый файл
        /// </summary>
        /// <param name="value">значение</param>
        /// <param name="length">длина строки вывода</param>
        public bool WriteBool(bool value, int length)
        {
            bool f = false;
            try
            {
                // Writes "1" or "0" right-aligned in the field.
                f = WriteTextField(value ? "1" : "0", length, TextAlign.Right);
            }
            catch (Exception)
            {
            }
            return f;
        }

        /// <summary>
        /// Записывает даты и времени в текстовый файл
        /// </summary>
        /// <param name="value">значение</param>
        public bool WriteDateTime(DateTime value)
        {
            bool f = false;
            try
            {
                // Always writes 19 characters in dd.MM.yyyy HH:mm:ss. The current culture supplies
                // the separators the format leaves to it.
                f = WriteTextField(value.ToString(DATE_TIME_FORMAT));
            }
            catch (Exception)
            {
            }
            return f;
        }

        /// <summary>
        /// Записывает вещественного типа слово в текстовый файл
        /// </summary>
        /// <param name="value">значение</param>
        /// <param name="length">длина строки вывода</param>
        /// <param name="precision">точность округления после десятичного разделителя</param>
        public bool WriteDouble(double value, int length, int precision)
        {
            
            // The pattern is "#.##;;0.00" for precision 2. Positive values drop trailing zeros,
            // and 1.5 becomes "1.5". The empty negative section makes negatives use the positive
            // pattern with a leading minus. Zero uses "0.00".
            string format = value.ToString(string.Format("#.{0};;0.{1}", new string('#', precision), new string('0', precision)), InvariantCultureInfo);

            
            int separatorIndex = format.IndexOf(".");
            // If there is a spare column, the decimal point is appended, so 12 at width 4 gives
            // "12.".
            if (separatorIndex < 0 && format.Length + 1 <= length)
                format += ".";
            else if (separatorIndex > -1 && format.Length == (length + 1))
                format = format.Remove(separatorIndex, 1);
            return WriteTextField(format.PadLeft(length));
        }

        /// <summary>
        /// Записывает слово в текстовый файл с заранее заданным форматом
        /// </summary>
        /// <param name="value">значение</param>
        /// <param name="format">формат записи</param>
        public bool WriteObject(object value, string format)
        {
            bool f = false;
            try
            {
                if (format != null)
                {
                    format = format.Trim().ToUpper();
                    string frm = format.Substring(0, 1);
                    string len = format.Substring(1);
                    int length = 0;
                    int precision = 0;
                    int separatorIndex = len.IndexOf('.');
                    if (separatorIndex > -1)
                    {
                        length = int.Parse(len.Substring(0, separatorIndex));
                        precision = int.Parse(len.Substring(separatorIndex + 1));
                    }
                    else
                        length = int.Parse(len);

                    switch (frm)
                    {
                        case "A":
                            f = WriteTextField(Convert.ToString(value), length);
                            break;
                        case "I":
                            int i = 0;
                            if (value != null)
                            {
                                if (value is int)
                                    i = (int)value;
                                else if (value is bool)
                                    i = (bool)value ? 1 : 0;
                                else if (value is string)
                                    int.TryParse((string)value, out i);
                            }
                            f = WriteInteger(i, length);
                            break;
                        case "F":
                            double d = 0.0d;
                            if (value != null)
                            {
                                if (value is float || value is double)
                                    d = Convert.ToDouble(value);
                                else if (value is string)
                                    double.TryParse((string)value, out d);
                            }
                            f = WriteDouble(d, length, precision);
                            break;
                        case "X":
                            f = WriteBlank(length);
                            break;
                        case "D":
                            // A null or unparsable value falls back to the current time.
                            DateTime dt = DateTime.Now;
                            if (value != null)
                            {
                                if (value is DateTime)
                                    dt = (DateTime)value;
                                else if (value is string)
                                    if (!DateTime.TryParse((string)value, out dt)) dt = DateTime.Now;
                            }
                            f = WriteDateTime(dt);
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }

            return f;
        }

        public bool WriteObject(object value, string format, bool newLineAfter)
        {
            bool f = WriteObject(value, format);
            if (newLineAfter)
                f &= WriteNewLine();
            return f;
        }
        #endregion Methods

        #region Nested Types

        public enum TextAlign
        {
            Left,
            Right
        }

        #endregion Nested Types
    }
}
