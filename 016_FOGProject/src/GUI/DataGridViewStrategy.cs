using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.GUI
{
    public abstract class DataGridViewStrategy : IDisposable
    {
        protected DataGridViewStrategy()
        {
            ColumnFactory = new DataGridViewColumnFactory();
        }

        /// <summary>
        /// The finalizer passes false, so only DoCustomDispose(false) runs; handlers and the grid
        /// reference are released only by an explicit Dispose.
        /// </summary>
        ~DataGridViewStrategy()
        {
            Dispose(false);
        }

        public DataGridView DataGrid { get; set; }

        protected DataGridViewColumnFactory ColumnFactory { get; private set; }

        public virtual void Initialize()
        {
            DataGrid.AutoGenerateColumns = false;

            // Removing the handlers before adding them keeps a repeated Initialize from attaching
            // each one twice; removing a handler that was never added has no effect.
            UnsubscribeFromPreviousEvents();
            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            DataGrid.CellParsing += DataGrid_CellParsing;
            DataGrid.DataError += DataGrid_DataError;
        }

        private void UnsubscribeFromPreviousEvents()
        {
            DataGrid.CellParsing -= DataGrid_CellParsing;
            DataGrid.DataError -= DataGrid_DataError;
        }

        /// <summary>
        /// With ThrowException false the grid does not rethrow the error, and the exception message
        /// appears as the row's error text instead.
        /// </summary>
        private void DataGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            DataGrid.Rows[e.RowIndex].ErrorText = e.Exception.Message;
            e.Cancel = true;
            e.ThrowException = false;
        }
      
        /// <summary>
        /// When there is no descriptor, or CanParse returns false, the grid's default parsing
        /// applies. A value that already has the column's type is accepted as it is, and other
        /// values are parsed by the descriptor. ParsingApplied false on failure leaves the value to
        /// the grid's default parsing.
        /// </summary>
        private void DataGrid_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            try
            {
                if (!CanParse())
                {
                    return;
                }

                var columnDefinition = GetColumnDefinition(e.ColumnIndex);

                if (columnDefinition == null)
                {
                    return;
                }

                if (columnDefinition.ValueType.IsInstanceOfType(e.Value))
                {
                    e.ParsingApplied = true;
                    return;
                }

                // Input that is not already of the column type is cast to string; a value of
                // another type makes the cast throw, and the error is shown through the catch
                // below.
                var tableValue = (string)e.Value;

                object parsedValue;
                if (columnDefinition.TryParse(tableValue, out parsedValue))
                {
                    e.Value = parsedValue;
                    e.ParsingApplied = true;
                }
                else
                {
                    e.ParsingApplied = false;
                }

            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(DataGrid, ex.ToString());
            }
        }

        /// <summary>
        /// Subclasses override this to switch descriptor parsing off; the base always allows it.
        /// </summary>
        protected virtual bool CanParse()
        {
            return true;
        }

        protected IFogSpecialObjectTableColumn GetColumnDefinition(int columnIndex)
        {
            if (columnIndex < 0 || columnIndex >= DataGrid.Columns.Count)
            {
                return null;
            }

            return GetColumnDefinition(DataGrid.Columns[columnIndex]);
        }

        /// <summary>
        /// A Tag that is missing or of another type yields null, and CellParsing then skips the
        /// column.
        /// </summary>
        protected IFogSpecialObjectTableColumn GetColumnDefinition(DataGridViewColumn column)
        {
            if (column == null)
            {
                return null;
            }

            return column.Tag as IFogSpecialObjectTableColumn;
        }

        /// <summary>
        /// Sets the column's bound property from the expression and stores the descriptor in Tag,
        /// where GetColumnDefinition finds it during parsing.
        /// </summary>
        public void BindToColumn<ClassT, PropertyT>(DataGridViewColumn column, Expression<Func<ClassT, PropertyT>> propertyExpression, IFogSpecialObjectTableColumn columnBehavior)
        {
            column.DataPropertyName = CommonUtils.GetPropertyName(propertyExpression);
            column.Tag = columnBehavior;
        }
    
        /// <summary>
        /// The first selected cell decides the result; -1 when nothing is selected.
        /// </summary>
        public int SelectedRowIndex
        {
            get
            {
                if (DataGrid.SelectedCells.Count > 0)
                {
                    return DataGrid.SelectedCells[0].RowIndex;
                }
                return -1;
            }
        }

        public IEnumerable<int> SelectedRowIndices
        {
            get
            {
                // The set removes duplicates: selected cells on rows 2, 2 and 5 give rows 2 and 5.
                var rows = new HashSet<int>();
                for (int i = 0; i < DataGrid.SelectedCells.Count; i++)
                {
                    rows.Add(DataGrid.SelectedCells[i].RowIndex);
                }
               
                return rows;
            }
        }

        public int SelectedColumnIndex
        {
            get
            {
                if (DataGrid.SelectedCells.Count > 0)
                {
                    return DataGrid.SelectedCells[0].ColumnIndex;
                }
                return -1;
            }
        }

        public int VisibleRowCount
        {
            get
            {
                return DataGrid.Rows.GetRowCount(DataGridViewElementStates.Visible);
            }
        }

        /// <summary>
        /// Counts every row, including hidden ones that VisibleRowCount leaves out.
        /// </summary>
        public int AllRowCount
        {
            get { return DataGrid.Rows.Count; }
        }

        public void SelectCell(int rowIndex, int columnIndex)
        {
            // A negative index is ignored, but an index past the last row or column throws from
            // the grid's collections.
            if (rowIndex < 0 || columnIndex < 0)
                return;

            DataGrid.Rows[rowIndex].Cells[columnIndex].Selected = true;
        }

        /// <summary>
        /// Clearing first leaves only the target row selected, and the current cell moves to that
        /// row's first column; rowIndex must be a valid row.
        /// </summary>
        public void FocusOnRow(int rowIndex)
        {
            DataGrid.ClearSelection();
            DataGrid.Rows[rowIndex].Selected = true;

            DataGrid.Focus();
            DataGrid.CurrentCell = DataGrid.Rows[rowIndex].Cells[0];
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // DoCustomDispose runs on both paths while DataGrid is still set.
            DoCustomDispose(disposing);
            if (disposing)
            {
                if (DataGrid != null)
                {
                    DataGrid.CellParsing -= DataGrid_CellParsing;
                    DataGrid.DataError -= DataGrid_DataError;
                }
                
                DataGrid = null;
                
                GC.SuppressFinalize(this);
            }
        }

        protected virtual void DoCustomDispose(bool disposing)
        {
        }

        /// <summary>
        /// Rows are cleared before columns, and both steps run between BeginInit and EndInit.
        /// </summary>
        public void ClearAll()
        {
            ((ISupportInitialize)DataGrid).BeginInit();
            DataGrid.Rows.Clear();
            DataGrid.Columns.Clear();
            ((ISupportInitialize)DataGrid).EndInit();
        }
    }
}
