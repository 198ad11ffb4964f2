/*
 * Turns profile table rows into display text: a caption with an optional unit suffix, and cell
 * text built from the cell's values. Initialize must be called first, because cell formatting
 * reads precision, culture and length limits from the stored drawing settings. The string-array
 * methods are virtual, so a subclass can split the text into several lines while still using the
 * single-string helpers.
 */
using System;
using FOG.Interfaces;
using System.Globalization;

namespace FOG.GraphControls.Drawers
{
    public class SimpleRowParser : IRowParser
    {
        private const string NO_UNIT =  "-";
        private const int MAX_TEXT_LENGTH = 25;
        #region IRowParser Members

        protected IProfileTableRowsDrawingSettings m_drawingSettings;
        public string NotEnoughSpaceTerminator
        {
            get;
            set;
        }
        public void Initialize(IProfileTableRowsDrawingSettings drawingSettings)
        {
            m_drawingSettings = drawingSettings;
        }

        public virtual string[] GetCaption(IProfileTableRow tableRow)
        {
            return new string[] { GetCaptionAsSingleString(tableRow) };
        }

        /// <summary>
        /// A unit of "-" or an empty unit adds nothing; otherwise the unit is appended in brackets,
        /// so caption "Depth" with unit "m" gives "Depth(m)".
        /// </summary>
        public string GetCaptionAsSingleString(IProfileTableRow tableRow)
        {
            string caption = tableRow.Caption;
            if ((tableRow.Unit.Length > 0) && (tableRow.Unit != NO_UNIT))
            {
                caption+=string.Format("({0})", tableRow.Unit);
            }
            return caption; 
        }

        public virtual string[] GetCellText(ITableRowItem cell)
        {
            return new string[] { GetCellTextAsSingleString(cell) };
        }
        /// <summary>
        /// Null values are skipped, and the separator is placed only between written parts: values
        /// 1.234, null and "x" with separator "/" and precision 2 give "1.23/x".
        /// </summary>
        public string GetCellTextAsSingleString(ITableRowItem cell)
        {
            if ((cell == null)||(m_drawingSettings.CellContentSetting == null)||(cell.Count == 0))
            {
                return string.Empty;
            }
            string cellText = string.Empty;
            try
            {
                string cellPartText;
                foreach (object cellValue in cell.Values)
                {
                    if (cellValue != null)
                    {
                        cellPartText = ConvertValueToString(cellValue);
                        cellText += ((cellText.Length == 0) ? "" : cell.Separator) + cellPartText;
                    }
                }
                int maxTextLength = m_drawingSettings.MaxCellTextLength;
                // Truncation happens only for a positive limit, so the -1 "no limit" value leaves
                // the text whole; a limit of 5 turns "12.5/abc" into "12.5/".
                if ((maxTextLength > 0) && (maxTextLength < cellText.Length))
                {
                    cellText = cellText.Substring(0, maxTextLength);
                }
            }
            catch
            {
                // Any failure while building the text replaces it with the terminator, which is
                // null until it has been set.
                cellText = NotEnoughSpaceTerminator;
            }

            return cellText; 
        }


        public string ConvertValueToString(object value)
        {
            IProfileTableRowsDrawingSettings currentSettings = m_drawingSettings;
            string charValue = string.Empty;
            if(value == null)
            {
                return charValue; 
            }
            try
            {
                if (value is string)
                {
                    charValue = (string)value;
                }
                else
                    if ((value is double) || (value is float))
                    {
                        CultureInfo culture = currentSettings.ConversionCulture;
                        int decimalPrecision = currentSettings.PrecisionForFloat;

                        double doubleValue = Convert.ToDouble(value);
                        if (decimalPrecision >= 0)
                        {
                            // Math.Round rounds halves to even by default, so 1.25 with precision
                            // 1 becomes 1.2.
                            doubleValue = Math.Round(doubleValue, decimalPrecision);
                        }
                        charValue = doubleValue.ToString(culture);
                    }
                    else
                    {
                        // Values of other types use their own ToString, so integers ignore the
                        // precision and culture settings.
                        charValue = value.ToString();
                    }
            }
            catch
            {
            }
            // If a conversion throws, the exception is swallowed and the empty string is returned.
            return charValue; 
        }
        #endregion
    }

}
