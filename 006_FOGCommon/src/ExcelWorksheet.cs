namespace FOG.Common
{
using System;
using Excel = Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using FOG.Interfaces;

public class ExcelWorksheet : IExcelWorksheet, IDisposable
{
    /// <summary>
    /// The first Excel row index.
    /// </summary>
    public const int FIRST_EXCEL_INDEX = 1;

    private Excel.Worksheet m_worksheet;
    /// <summary>
    /// Column indices by column name, both in lower case.
    /// </summary>
    private Dictionary<string, int> m_columnIndicesByName = new Dictionary<string, int>();

    /// <summary>
    /// Column names are read at construction, so headers added later are not seen until
    /// InitColumnNamesList runs again.
    /// </summary>
    public ExcelWorksheet(Excel.Worksheet worksheet, IExcelWorksheetLayout layout)
    {
        m_worksheet = worksheet;
        this.Layout = layout;

        InitColumnNamesList();
    }

    /// <summary>
    /// Gets the layout of the worksheet.
    /// </summary>
    public IExcelWorksheetLayout Layout
    {
        get;
        private set;
    }

    #region IExcelWorksheet Members

    /// <summary>
    /// Initializes column indices list.
    /// </summary>
    public void InitColumnNamesList()
    {
        // Only columns 1 to 29 are scanned for header names.
        for (int i = FIRST_EXCEL_INDEX; i < 30; i++)
        {
            string columnName = this.GetValue(this.Layout.ColumnRowIndex, i).Trim();
            if (!string.IsNullOrEmpty(columnName))
                m_columnIndicesByName[columnName.ToLower()] = i;
        }
    }

    public int GetColumnIndex(string name)
    {
        int columnIndex;
        // An unknown name gives -1, which the cell accessors treat as out of range and so return
        // empty text.
        if (!m_columnIndicesByName.TryGetValue(name.ToLower(), out columnIndex))
            columnIndex = -1;

        return columnIndex;
    }

    public event OnWorksheetRenamed WorksheetRenamed;

    public string Name
    {
        get
        {
            return m_worksheet.Name;
        }
        set
        {
            // The sheet is renamed before the event fires, so a handler already sees the new Name.
            if (m_worksheet.Name != value)
            {
                string oldName = m_worksheet.Name;
                string newName = value;

                m_worksheet.Name = value;

                if (WorksheetRenamed != null)
                    WorksheetRenamed(oldName, newName);
            }
        }
    }

    /// <summary>
    /// Gets the raw text of the cell located at the specified coordinates.
    /// </summary>
    /// <param name="rowIndex">The row index of the cell 
    /// (row indexes are one-based, like in excel).</param>
    /// <param name="columnIndex">The column index of the cell 
    /// (column indexes are one-based, like in Excel).</param>
    /// <returns>The textual content of the cell.</returns>
    public string GetText(int rowIndex, int columnIndex)
    {
        string cellString = string.Empty;
        // Indices below 1 yield an empty string instead of a COM error.
        if (rowIndex > 0 && columnIndex > 0)
        {
            Excel.Range r = m_worksheet.Cells[rowIndex, columnIndex] as Excel.Range;
            // Text is the displayed, formatted string, while GetValue reads the underlying Value2.
            if (r != null && r.Text != null)
                cellString = r.Text.ToString();
        }
        return cellString;
    }

    /// <summary>
    /// Gets the value within the cell of the specified coordinates.
    /// </summary>
    /// <param name="rowIndex">The row index of the cell 
    /// (row indexes are one-based, like in excel).</param>
    /// <param name="columnIndex">The column index of the cell 
    /// (column indexes are one-based, like in Excel).</param>
    /// <returns>The textual value of the cell.</returns>
    public string GetValue(int rowIndex, int columnIndex)
    {
        string cellString = string.Empty;
        if (rowIndex > 0 && columnIndex > 0)
        {
            Excel.Range r = m_worksheet.Cells[rowIndex, columnIndex] as Excel.Range;
            if (r != null && r.Value2 != null)
                cellString = r.Value2.ToString();
        }
        return cellString;
    }

    /// <summary>
    /// Gets the integer value within the cell of the specified coordinates.
    /// </summary>
    /// <param name="rowIndex">The row index of the cell 
    /// (row indexes are one-based, like in Excel).</param>
    /// <param name="columnIndex">The column index of the cell 
    /// (column indexes are one-based, like in Excel).</param>
    /// <returns>The integer value of the cell.</returns>
    public int? GetIntegerValue(int rowIndex, int columnIndex)
    {
        string val = GetValue(rowIndex, columnIndex);
        if (string.IsNullOrEmpty(val))
            return null;

        int intVal;
        // A numeric cell read through Value2 as a double such as "3.5" fails to parse and gives
        // null, as does an empty cell.
        if (int.TryParse(val, out intVal))
            return intVal;

        return null;
    }

    /// <summary>
    /// Sets the value of the cell of the specified coordinates.
    /// </summary>
    /// <param name="rowIndex">The row index of the cell 
    /// (row indexes are one-based, like in Excel).</param>
    /// <param name="columnIndex">The column index of the cell 
    /// (column indexes are one-based, like in Excel).</param>
    /// <param name="value">The new value of the cell.</param>
    public void SetValue(int rowIndex, int columnIndex, string value)
    {
        // Writes to invalid indices are silently ignored.
        if (rowIndex > 0 && columnIndex > 0)
            m_worksheet.Cells[rowIndex, columnIndex] = value;
    }

    /// <summary>
    /// The count of not-empty (non-zero length) rows in the current worksheet in the
    /// specified column.
    /// </summary>
    /// <param name="columnIndex">The index of the column to retrieve the row count.</param>
    /// <returns></returns>
    public int GetRowCount(int columnIndex)
    {
        int lastNotEmptyRowIndex = this.GetLastNotEmptyRowIndex(columnIndex);

        // if worksheet is empty, return 0
        return Math.Max(lastNotEmptyRowIndex - Layout.MinimumRowIndex + 1, 0);
    }

    /// <summary>
    /// The count of not-empty (non-zero length) rows in the current worksheet in the
    /// specified column.
    /// </summary>
    /// <param name="columnName">The name of the column to retrieve the row count.</param>
    /// <returns></returns>
    public int GetRowCount(string columnName)
    {
        int columnIndex = this.GetColumnIndex(columnName);
        return this.GetRowCount(columnIndex);
    }

    /// <summary>
    /// The count of rows in this worksheet.
    /// </summary>
    public int GetRowCount()
    {
        // Counts the used range, which can include formatted but empty rows and may not start at
        // row 1.
        return m_worksheet.UsedRange.Rows.Count;
    }

    /// <summary>
    /// The count of columns in this worksheet.
    /// </summary>
    public int GetColumnCount()
    {
        return m_worksheet.UsedRange.Columns.Count;
    }

    /// <summary>
    /// Returns the index of the last non-empty (non-zero length) row in the column,
    /// as determined by the worksheet layout.
    /// </summary>
    /// <param name="columnIndex">The index of the column.</param>
    /// <returns>Index of the last not empty row.</returns>
    public int GetLastNotEmptyRowIndex(int columnIndex)
    {
        return this.Layout.GetLastNotEmptyRowIndex(this, columnIndex);
    }

    /// <summary>
    /// Returns the index of the last non-empty (non-zero length) row in the column,
    /// as determined by the worksheet layout.
    /// </summary>
    /// <param name="columnName">The name of the column.</param>
    /// <returns>Index of the last not empty row.</returns>
    public int GetLastNotEmptyRowIndex(string columnName)
    {
        int columnIndex = this.GetColumnIndex(columnName);

        return this.GetLastNotEmptyRowIndex(columnIndex);
    }

    #endregion IExcelWorksheet Members

    #region IDisposable Members

    public void Dispose()
    {
        // Drops only the reference; the COM sheet is not released here.
        m_worksheet = null;
    }

    #endregion IDisposable Members
}
}
