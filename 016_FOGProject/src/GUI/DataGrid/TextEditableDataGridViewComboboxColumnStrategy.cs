using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FOG.Project.GUI.DataGrid
{

    /// <summary>
    /// 
    /// </summary>
    /// <typeparam name="TValue">
    /// Current strategy is useful when we have a column that represents entities with string code
    /// This type represents the type of entity
    /// </typeparam>
    public class TextEditableDataGridViewComboboxColumnStrategy<TValue> : DataGridViewComboBoxEditingControlBasedStrategy
    {
        public DataGridViewComboBoxColumn GridColumn { get; set; }

        /// <summary>
        /// The column's drop-down list is rebuilt from scratch, with each distinct value kept in
        /// the order it first appears.
        /// </summary>
        public void UpdateListWithExistingItems<T>(IEnumerable<T> items, Func<T, TValue> selector)
        {
            this.GridColumn.Items.Clear();
            HashSet<TValue> selectedValues = new HashSet<TValue>();

            // add some values

            TValue value;
            foreach (T item in items)
            {
                value = selector.Invoke(item);

                // do not add double value
                if (selectedValues.Contains(value))
                {
                    // Values already seen are skipped, so for example codes A, B, A give the list
                    // A, B.
                    continue;
                }

                // add values into grid
                this.GridColumn.Items.Add(value);
                selectedValues.Add(value);
            }
        }
    }
}
