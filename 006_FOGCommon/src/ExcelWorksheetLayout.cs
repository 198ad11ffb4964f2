namespace FOG.Common
{
using System;
using System.Linq;
using FOG.Interfaces;

public class ExcelWorksheetLayout : IExcelWorksheetLayout
{
    /// <summary>
    /// The first Excel row index.
    /// </summary>
    public const int FIRST_EXCEL_INDEX = 1;

    public ExcelWorksheetLayout()
    {
        // Row 1 holds the column headers and data starts at row 2.
        this.MinimumRowIndex = 2;
        this.ColumnRowIndex = 1;
    }

    #region IExcelWorksheetLayout Members

    public int MinimumRowIndex
    {
        get;
        set;
    }

    public int ColumnRowIndex
    {
        get;
        set;
    }

    /// <summary>
    /// Reads from the top down and returns the index of the row before the first
    /// empty (zero length) cell. Returns 0 if the first row is empty.
    /// </summary>
    /// <param name="workheet"></param>
    /// <param name="columnIndex">The index of the column.</param>
    /// <returns>Index of the last not empty row.</returns>
    public virtual int GetLastNotEmptyRowIndex(IExcelWorksheet workheet, int columnIndex)
    {
        // Scanning starts at row 1, so the header counts as a filled row and the first empty cell
        // ends the count.
        int rowIndex = 1;

        while (!string.IsNullOrEmpty(workheet.GetValue(rowIndex, columnIndex)))
            rowIndex++;

        // For a column with a header and three values the loop stops at row 5 and returns 4.
        return rowIndex - 1;
    }

    #endregion IExcelWorksheetLayout Members
}
}
