/*
 * Reads and writes the cells of one worksheet by row and column index, maps column names to
 * indexes, and raises an event when the sheet is renamed. It is IDisposable, so callers dispose it
 * when done.
 */
using System;

namespace FOG.Interfaces
{
    public interface IExcelWorksheet : IDisposable
    {
        int GetColumnCount();
        int GetColumnIndex(string name);
        /// <summary>
        /// Integer reads return a nullable int.
        /// </summary>
        int? GetIntegerValue(int rowIndex, int columnIndex);
        int GetLastNotEmptyRowIndex(int columnIndex);
        int GetLastNotEmptyRowIndex(string columnName);
        int GetRowCount();
        int GetRowCount(string columnName);
        int GetRowCount(int columnIndex);
        string GetText(int rowIndex, int columnIndex);
        object GetValue(int rowIndex, int columnIndex);
        string GetValueAsString(int rowIndex, int columnIndex);
        void InitColumnNamesList();

        IExcelWorksheetLayout Layout { get; }
        string Name { get; set; }
        void SetValue(int rowIndex, int columnIndex, object value);

        event OnWorksheetRenamed WorksheetRenamed;
    }
}
