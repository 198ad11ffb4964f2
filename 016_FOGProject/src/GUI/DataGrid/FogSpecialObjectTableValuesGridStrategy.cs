using System;
using System.Linq;
using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.Project.GUI.DataGrid
{
    /// <summary>
    /// Shows the points of a table-based special object in a grid, one row per point and one
    /// column per column of the table layout. A cell edit is written to the object through the
    /// layout and reported by RowValueChanged; Ctrl+V hands the clipboard rows to
    /// PasteFromClipboard listeners.
    /// </summary>
    public class FogSpecialObjectTableValuesGridStrategy : DataGridViewStrategy
    {
        private IFogSpecialObjectTableLayout m_tableLayout;
        private IFogTableBasedSpecialObject m_specialObject;
        private bool m_isFillingRows;

        public event EventHandler RowValueChanged;

        public event EventHandler<PasteToGridEventArgs> PasteFromClipboard;

        public override void Initialize()
        {
            base.Initialize();
            DataGrid.AllowUserToAddRows = false;
            DataGrid.AllowUserToDeleteRows = false;

            DataGrid.CellValueChanged -= DataGrid_CellValueChanged;
            DataGrid.KeyDown -= DataGrid_KeyDown;
            DataGrid.CellValueChanged += DataGrid_CellValueChanged;
            DataGrid.KeyDown += DataGrid_KeyDown;
        }

        /// <summary>
        /// Rebuilds the columns from the layout; the rows are removed with them.
        /// </summary>
        public void UpdateValueTableColumns(IFogSpecialObjectTableLayout tableLayout)
        {
            m_tableLayout = tableLayout;
            ClearAll();
            if (tableLayout == null)
                return;

            foreach (var columnDefinition in tableLayout.Columns)
                DataGrid.Columns.Add(ColumnFactory.CreateDataGridColumn(columnDefinition));
        }

        /// <summary>
        /// Fills one row per point of the object, read through the current layout.
        /// </summary>
        public void RefillTableRows(IFogTableBasedSpecialObject specialObject)
        {
            m_specialObject = specialObject;
            m_isFillingRows = true;
            try
            {
                DataGrid.Rows.Clear();
                if (specialObject == null || m_tableLayout == null)
                    return;

                var columns = DataGrid.Columns.Cast<DataGridViewColumn>().Select(GetColumnDefinition).ToList();
                for (int index = 0; index < specialObject.TableValues.PointCount; index++)
                {
                    var pointIndex = index;
                    DataGrid.Rows.Add(columns.Select(column => column == null ? null : m_tableLayout.GetValue(specialObject, pointIndex, column)).ToArray());
                }
            }
            finally
            {
                m_isFillingRows = false;
            }
        }

        protected override bool CanParse()
        {
            return m_tableLayout != null && m_specialObject != null;
        }

        private void DataGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_isFillingRows || m_specialObject == null || m_tableLayout == null || e.RowIndex < 0)
                return;

            var columnDefinition = GetColumnDefinition(e.ColumnIndex);
            if (columnDefinition == null)
                return;

            var value = DataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            if (!m_tableLayout.IsNewValue(m_specialObject, e.RowIndex, columnDefinition, value))
                return;

            m_tableLayout.SetValue(m_specialObject, e.RowIndex, columnDefinition, value);
            var handler = RowValueChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// With several rows selected the pasted rows replace them; otherwise they are inserted
        /// at the selected row, or appended when no row is selected.
        /// </summary>
        private void DataGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (!(e.Control && e.KeyCode == Keys.V) || DataGrid.IsCurrentCellInEditMode)
                return;

            var handler = PasteFromClipboard;
            if (handler == null || !Clipboard.ContainsText())
                return;

            var rows = Clipboard.GetText().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (rows.Length == 0)
                return;

            var selectedRows = SelectedRowIndices.ToList();
            var args = new PasteToGridEventArgs { Rows = rows };
            if (selectedRows.Count > 1)
            {
                args.IsReplace = true;
                args.StartPosition = selectedRows.Min();
                args.EndPosition = selectedRows.Max();
            }
            else
            {
                args.StartPosition = selectedRows.Count == 1 ? selectedRows[0] : AllRowCount;
                args.EndPosition = args.StartPosition;
            }

            e.Handled = true;
            handler(this, args);
        }

        protected override void DoCustomDispose(bool disposing)
        {
            if (disposing && DataGrid != null)
            {
                DataGrid.CellValueChanged -= DataGrid_CellValueChanged;
                DataGrid.KeyDown -= DataGrid_KeyDown;
            }
            m_tableLayout = null;
            m_specialObject = null;
        }
    }
}
