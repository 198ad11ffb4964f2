/*
 * Keeps a grid's editable list of row providers in step with a uniqueness checker: Add, Insert and
 * AddItems first ask the checker and silently skip an item it rejects, then record the item in
 * both the list and the checker. Removals drop the item from both as well. Subclasses supply the
 * list, a factory for new items and value refresh, and may replace the default checker, which
 * accepts everything. The grid shows the list's binding data source, and combo-box columns can be
 * filled from a lookup through a supplied provider.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.GUI
{
    public abstract class SimpleRowProvidersGridStrategy<T> : DataGridViewStrategy<T>, IListDataGridViewStrategy<T>
        where T: IFogRowProvider
    {
        protected SimpleRowProvidersGridStrategy()
        {
            // Default that accepts every item, so Add and Insert never skip anything until a
            // subclass sets a real checker.
            UniquenessChecker = new DummyUniquenessChecker();
        }

        protected abstract IFogRowProviderCollection<T> EditableItems { get; }
        protected abstract T CreateNewItem();
        public abstract void UpdateValues();

        protected INewItemUniquenessChecker<T> UniquenessChecker { get; set; }

        private IBindingList VisibleEditableItems
        {
            get { return EditableItems.DataSource; }
        }
        public void Add(T item)
        {
            // A rejected item is dropped without an error, so callers cannot tell a skipped item
            // from an added one.
            if (IsNotUnique(item))
            {
                return;
            }

            EditableItems.Add(item);
            UniquenessChecker.Add(item);
        }

        private bool IsNotUnique(T item)
        {
            // A null checker counts as "unique", so nothing is skipped when no checker is set.
            return UniquenessChecker != null && !UniquenessChecker.IsUnique(item);
        }

        /// <summary>
        /// Wraps the batch in BeginInit/EndInit on the data source; the finally block makes sure
        /// EndInit runs even if an Add throws part way. The data source must implement
        /// ISupportInitialize or the cast throws before any item is added.
        /// </summary>
        public void AddItems(IEnumerable<T> items)
        {
            ((ISupportInitialize)EditableItems.DataSource).BeginInit();
            try
            {
                foreach (T item in items)
                {
                    Add(item);
                }
            }
            finally
            {
                ((ISupportInitialize)EditableItems.DataSource).EndInit();
            }
        }

        public void Insert(T item, int position)
        {
            if (IsNotUnique(item))
            {
                return;
            }

            EditableItems.Insert(position, item);
            UniquenessChecker.Add(item);
        }

        public void Remove(T item)
        {
            EditableItems.Remove(item);
            UniquenessChecker.Remove(item);
        }

        public void Remove(IEnumerable<int> indices)
        {
            // All objects are picked up by index before any removal, because removing one at a
            // time would shift the later indices and hit the wrong rows.
            List<object> objectsForRemoval = indices.Select(index => VisibleEditableItems[index]).ToList();
            foreach (T element in objectsForRemoval)
            {
                Remove(element);
            }
        }

        public void RemoveAt(int position)
        {
            Remove((T)VisibleEditableItems[position]);
        }

        /// <summary>
        /// Binds the grid to the same binding list the strategy edits, so list changes show up in
        /// the grid.
        /// </summary>
        protected void AssignNewDataSource()
        {
            DataGrid.DataSource = VisibleEditableItems;
        }

        /// <summary>
        /// Only combo-box columns whose definition has a non-null Lookup are filled. Others are
        /// left as they are.
        /// </summary>
        protected void UpdateDropDownContent(System.Func<IFogSpecialObjectTableColumnWithLookup,IList<string>> lookupIdsProvider)
        {
            foreach (DataGridViewColumn column in DataGrid.Columns)
            {
                if (column is DataGridViewComboBoxColumn)
                {
                    IFogSpecialObjectTableColumn columnDefinition = GetColumnDefinition(column);
                    if (columnDefinition != null)
                    {
                        if (columnDefinition is IFogSpecialObjectTableColumnWithLookup)
                        {
                            var withLookup = (IFogSpecialObjectTableColumnWithLookup)columnDefinition;
                            if (withLookup.Lookup != null)
                            {
                                var source = lookupIdsProvider.Invoke(withLookup);

                                // Changes the list the provider returned: the null text is put
                                // first so the user can pick "no value".
                                source.Insert(0, Resources.NULL_TEXT);
                                ((DataGridViewComboBoxColumn)column).DataSource = source;
                                // Choosing the null text writes null back to the data source, and
                                // null cells show the null text.
                                column.DefaultCellStyle.DataSourceNullValue = null;
                                column.DefaultCellStyle.NullValue = Resources.NULL_TEXT;
                                column.CellTemplate.Style.NullValue = Resources.NULL_TEXT;
                            }
                        }
                    }
                }
            }
        }

        private class DummyUniquenessChecker : INewItemUniquenessChecker<T>
        {
            public bool IsUnique(T item)
            {
                return true;
            }
            public void Add(T item)
            {
            }
            public void Remove(T item)
            {
            }
        }
    }
}
