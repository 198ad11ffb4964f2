/*
 * Holds the column-name row index and the minimum row index, and finds a worksheet's last
 * non-empty row.
 */
namespace FOG.Interfaces
{
    public interface IExcelWorksheetLayout
    {
        int ColumnRowIndex { get; set; }
        int GetLastNotEmptyRowIndex(IExcelWorksheet workheet, int columnIndex);
        int MinimumRowIndex { get; set; }
    }
}
