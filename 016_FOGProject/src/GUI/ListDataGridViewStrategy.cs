using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using FOG.Interfaces;
using System.Linq.Expressions;
using FOG.Common;
using System.Linq;
using System;
using FOG.Project.GUI.DataGrid;

namespace FOG.Project.GUI
{
    /// <summary>
    /// Grid strategy that keeps a visual list in sync with a target list
    /// </summary>
    /// <typeparam name="T">type of element</typeparam>
    public abstract class ListDataGridViewStrategy<T> : DataGridViewStrategy<T>, IListDataGridViewStrategy<T>
    {
        /// <summary>
        /// The visual list is the grid's data source. Its ListChanged events are copied onto
        /// OriginalValuesList so that both lists keep the same order and indices.
        /// </summary>
        protected ListDataGridViewStrategy()
        {
            this.VisualValuesList = new BindingList<T>
            {
                // spec
                AllowNew = true,
                AllowRemove = true,
                AllowEdit = true
            };

            // subscribe

            this.VisualValuesList.AddingNew += VisualValuesList_AddingNew;
            this.VisualValuesList.ListChanged += VisualValuesList_ListChanged;
        }
        /// <summary>
        /// Helps to construct new elements
        /// </summary>
        public IObjectConstructorFactory<T> ConstructorFactory { get; set; }
        /// <summary>
        /// Target list, changes of it will be forwarded to sources list and vise versa
        /// </summary>
        protected abstract IList<T> OriginalValuesList { get; }
        protected BindingList<T> VisualValuesList { get; private set; }
        
        public void UpdateValues()
        {
            // The data source is detached first so the grid does not react to the list while it is
            // being rebuilt.
            base.DataGrid.DataSource = null;

            // clear visual
            this.VisualValuesList.ListChanged -= this.VisualValuesList_ListChanged;
            // The handler is unsubscribed during the rebuild, otherwise clearing would empty the
            // original list and each add would insert a duplicate into it.
            this.VisualValuesList.Clear();

            // update visual 
            if (this.OriginalValuesList == null)
            {
                // With a null original list, this returns with the handler still unsubscribed and
                // the grid left without a data source.
                return;
            }

            foreach (T item in this.OriginalValuesList)
            {
                this.VisualValuesList.Add(item);
            }
            this.VisualValuesList.ListChanged += this.VisualValuesList_ListChanged;

            // The handler is subscribed again before this hook runs, so any edits the hook makes
            // to the visual list are copied to the original list.
            this.OnBeforeDataSourceUpdated();
            base.DataGrid.DataSource = VisualValuesList;
        }

        /// <summary>
        /// Method that gives chance to change visual collection that is going to be set as data source
        /// </summary>
        protected virtual void OnBeforeDataSourceUpdated()
        {
        }
        
        #region changes handling

        /// <summary>
        /// Facilitates row creation for the list
        /// </summary>
        private void VisualValuesList_AddingNew(object sender, AddingNewEventArgs e)
        {
            // ConstructorFactory must be set before the grid can create new rows.
            e.NewObject = this.ConstructorFactory.CreateNewItem();
        }

        /// <summary>
        /// Reflects list changes to the target list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VisualValuesList_ListChanged(object sender, ListChangedEventArgs e)
        {
            try
            {
                switch (e.ListChangedType)
                {
                    case ListChangedType.ItemDeleted:
                        // The original list is indexed the same as the visual list, so it can
                        // remove at the same index.
                        this.OriginalValuesList.RemoveAt(e.NewIndex);
                        break;
                    case ListChangedType.ItemAdded:
                        T newItem = this.VisualValuesList[e.NewIndex];
                        // The item is read from the visual list because the event carries only its
                        // index.
                        this.OriginalValuesList.Insert(e.NewIndex, newItem);
                        break;
                    case ListChangedType.Reset:
                        // After a reset, the original list is rebuilt in full from the visual
                        // list.
                        this.OriginalValuesList.Clear();
                        foreach (T value in VisualValuesList)
                        {
                            this.OriginalValuesList.Add(value);
                        }
                        break;
                    default:
                        break;
                }
                
                OnListChanged();
            }
            catch (Exception ex)
            {
                // Errors are reported to the user and not rethrown, so a failing sync can leave
                // the two lists out of step.
                CommonUtils.ShowErrorMessage((IWin32Window)null, ex.ToString());
            }
        }

        /// <summary>
        /// Occurs when the list has been changed
        /// </summary>
        public event EventHandler ListChanged;
        /// <summary>
        /// Method can be overriden to give an opportunity to handle correct on list changed
        /// </summary>
        protected virtual void OnListChanged()
        {
            if (ListChanged != null)
            {
                ListChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        /// <summary>
        /// Adds a row
        /// </summary>
        /// <param name="item"></param>
        public void Add(T item)
        {
            this.VisualValuesList.Add(item);
        }
        /// <summary>
        /// Inserts a row
        /// </summary>
        /// <param name="item"></param>
        /// <param name="position"></param>
        public void Insert(T item, int position)
        {
            this.VisualValuesList.Insert(position, item);
        }
        /// <summary>
        /// Adds range of rows
        /// </summary>
        /// <param name="items"></param>
        public void AddItems(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                this.Add(item);
            }
        }
        /// <summary>
        /// Removes certaing row
        /// </summary>
        /// <param name="item"></param>
        public void Remove(T item)
        {
            this.VisualValuesList.Remove(item);
        }
        /// <summary>
        /// Removes a row
        /// </summary>
        /// <param name="position"></param>
        public void RemoveAt(int position)
        {
            this.VisualValuesList.RemoveAt(position);
        }
        /// <summary>
        /// Removes rows
        /// </summary>
        public void Remove(IEnumerable<int> indices)
        {
            // The indices are turned into items before anything is removed, because each removal
            // shifts the positions of later rows. Removing by index directly would hit the wrong
            // rows.
            foreach (T item in indices.Select(index => this.VisualValuesList[index]).ToList())
            {
                this.Remove(item);
            }
        }
        /// <summary>
        /// Data-bind to a column with special behavior
        /// </summary>
        /// <typeparam name="PropertyT"></typeparam>
        /// <param name="propertyExpression"></param>
        /// <param name="column"></param>
        public void BindToColumn<PropertyT>(DataGridViewColumn column, Expression<System.Func<T, PropertyT>> propertyExpression
            , IFogSpecialObjectTableColumn columnBehavior)
        {
            // The column must belong to this strategy's grid.
            if (column.DataGridView != base.DataGrid)
            {
                throw new InvalidOperationException("Can't bind to column outside the table");
            }

            column.DataPropertyName = CommonUtils.GetPropertyName(propertyExpression);
            // keep the special behavior with the column
            column.Tag = columnBehavior;
        }
    }
}
