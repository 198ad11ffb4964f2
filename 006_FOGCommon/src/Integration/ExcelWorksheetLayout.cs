/*
 * Describes where data sits in an Excel worksheet using 1-based indices: by default the header row
 * is row 1 and data starts at row 2. It also finds the last filled row of a column by scanning
 * downward.
 */
using FOG.Interfaces;

namespace FOG.Common.Integration
{
    /// <inheritdoc cref="FOG.Interfaces.IExcelWorksheetLayout" />
    /// <summary>
    /// default implementation of <see cref="T:FOG.Interfaces.IExcelWorksheetLayout" />
    /// </summary>
    public class ExcelWorksheetLayout : IExcelWorksheetLayout
    {
        /// <summary>
        /// Any Excel range first index
        /// </summary>
        public const int FIRST_EXCEL_INDEX = 1;

        /// <inheritdoc />
        public ExcelWorksheetLayout()
        {
            MinimumRowIndex = FIRST_EXCEL_INDEX + 1;
            ColumnRowIndex = FIRST_EXCEL_INDEX;
        }

        /// <inheritdoc />
        public int MinimumRowIndex { get; set; }

        /// <inheritdoc />
        public int ColumnRowIndex { get; set; }

        /// <inheritdoc />
        public virtual int GetLastNotEmptyRowIndex(IExcelWorksheet workheet, int columnIndex)
        {
            // The scan starts at row 1 and stops at the first null or empty cell. If rows 1 to 5
            // are filled it returns 5, an empty first cell gives 0, and a gap ends the scan early.
            int i = FIRST_EXCEL_INDEX;
            while (!string.IsNullOrEmpty(workheet.GetValueAsString(i, columnIndex)))
            {
                i++;
            }
            return i - 1;
        }
    }
}
