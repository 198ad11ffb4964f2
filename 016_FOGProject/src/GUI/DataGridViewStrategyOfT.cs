/*
 * Gives typed access to a grid's selected rows and ties grid columns to properties of T. Both item
 * properties rebuild their list on each read: they sort the rows of DataGrid.SelectedRows by row
 * index and cast each row's DataBoundItem to T. The copy variant also passes each item through
 * CreateCopy, which derived classes supply. SelectedIndices skips the sorting, and BindToColumn
 * fills in a column's binding metadata from a lambda over T.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.GUI
{
    public abstract class DataGridViewStrategy<T> : DataGridViewStrategy
    {
        #region Public properties
        /// <summary>
        /// Gets copy of selected items
        /// </summary>
        public  ReadOnlyCollection<T> SelectedItemsCopy
        {
            get
            {
                // Keyed by row index so that the result comes out in ascending row order, whatever
                // order SelectedRows lists the rows in. For example, if rows 5, 2 and 7 are
                // selected, the items come back in the order 2, 5, 7.
                SortedList<int, DataGridViewRow> selectedRows = new SortedList<int, DataGridViewRow>();
                foreach (DataGridViewRow selectedRow in DataGrid.SelectedRows)
                {
                    selectedRows.Add(selectedRow.Index, selectedRow);
                }
                var list = selectedRows.Values.Cast<DataGridViewRow>().Select(selectedRow =>
                    {
                        // A row whose DataBoundItem is not a T makes this cast throw.
                        T item = (T)selectedRow.DataBoundItem;
                        // Each item is a fresh result of CreateCopy, so edits to it do not reach
                        // the bound objects shown in the grid.
                        return this.CreateCopy(item);
                    }).ToList();

                // The list is built in full before it is wrapped, so the copies do not change if
                // the selection changes later.
                return new ReadOnlyCollection<T>(list);
            }
        }

        /// <summary>
        /// Gets list of selected items
        /// </summary>
        /// <value>The selected items.</value>
        public  IEnumerable<T> SelectedItems
        {
            get
            {
                // Uses the same index-ordered collection as SelectedItemsCopy, but yields the
                // bound objects themselves, so changes to them show up in the grid's data source.
                SortedList<int, DataGridViewRow> selectedRows = new SortedList<int, DataGridViewRow>();
                foreach (DataGridViewRow selectedRow in DataGrid.SelectedRows)
                {
                    selectedRows.Add(selectedRow.Index, selectedRow);
                }
                var list = selectedRows.Values.Cast<DataGridViewRow>().Select(selectedRow =>
                    (T) selectedRow.DataBoundItem
                                                                              ).ToList();

                return new ReadOnlyCollection<T>(list);
            }
        }

        /// <summary>
        /// Gets list of indices of selected items in DataGrid
        /// </summary>
        /// <value>The selected items.</value>
        public  IEnumerable<int> SelectedIndices
        {
            get
            {
                // Not sorted and not copied into a list. The query runs only when it is
                // enumerated, so it reflects the selection at that moment, in SelectedRows order.
                return DataGrid.SelectedRows.Cast<DataGridViewRow>().Select(selectedRow => selectedRow.Index);
            }
        }

        #endregion

        #region Strategy implementation

        /// <summary>
        /// Creates item copy
        /// </summary>
        /// <param name="item">item</param>
        /// <returns>copy if item</returns>
        protected abstract T CreateCopy(T item); 
        #endregion
        #region Columns binding

        /// <summary>
        /// Binds specified property to specified property
        /// </summary>
        /// <typeparam name="TProperty">Type of property</typeparam>
        /// <param name="column"><see cref="DataGridViewColumn"/></param>
        /// <param name="propertyExpression">Property expression</param>
        /// <param name="columnBehavior"><see cref="IFogSpecialObjectTableColumn"/></param>
        public void BindToColumn<TProperty>(DataGridViewColumn column, System.Linq.Expressions.Expression<Func<T, TProperty>> propertyExpression, IFogSpecialObjectTableColumn columnBehavior)
        {
            // The column binds to the property name that CommonUtils.GetPropertyName takes from
            // the expression, for example x => x.Name.
            column.DataPropertyName = CommonUtils.GetPropertyName(propertyExpression);
            column.ValueType = typeof (TProperty);
            // The behavior object is kept in Tag, and any code that handles the column finds it
            // there.
            column.Tag = columnBehavior;
        }
        #endregion
    }
}
