/*
 * One dialog cell: an untyped, settable value plus a read-only row and column index.
 */
namespace FOG.Project {

    public interface IParameterDialogFieldCell {

        object CellValue { get; set; }

        int RowIndex { get; }

        int ColumnIndex { get; }
    }
}
