using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

using FOG.Common;
using FOG.Common.Controls;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.GUI.RowProviderStrategies
{
    /// <summary>
    /// Handles responsibilities of mediator between list of dataset items (eq. ListBox, ComboBox) and its item buttons (Add, Delete)
    /// Reinitialization is available 
    /// </summary>
    /// <typeparam name="T">Type of dataset item</typeparam>
    public abstract partial class DatasetItemListControlMediator<T> where T : class,IFogParameter
    {
        /// <summary>
        /// Flag of updating current item
        /// </summary>
        private bool m_isUpdatingCurrentItem;
        
        /// <summary>
        /// Selected item or null if no item is selected
        /// </summary>
        private T m_currentItem;

        #region events
        
        /// <summary>
        /// Occurs when current item is changed
        /// </summary>
        public event EventHandler ItemChanged;
        
        /// <summary>
        /// Occurs when property of current item is changed
        /// </summary>
        public event EventHandler ItemPropertyChanged;
        #endregion

        #region Strategies
        
        /// <summary>
        /// Should subscribe list control events
        /// </summary>
        protected abstract void SubscribeListControlEvents();
        
        /// <summary>
        /// Should unsubscribe list control events
        /// </summary>
        protected abstract void UnsubscribeListControlEvents();

        /// <summary>
        /// Handler of List control's SelectedIndexChanged event
        /// </summary>
        /// <param name="sender">Sender of event</param>
        /// <param name="e">Empty event parameters</param>
        protected abstract void OnSelectedIndexChanged(object sender, EventArgs e);
        
        /// <summary>
        /// List of selected item
        /// </summary>
        protected abstract IEnumerable<T> SelectedItems { get; }

        /// <summary>
        /// Selects item which was defined in <see cref="DefaultItemId" />
        /// </summary>
        protected abstract void SelectDefaultItem();
        #endregion

        #region Public properties
        /// <summary>
        /// Collection of dataset's items
        /// </summary>
        public virtual ListControl ItemsList
        {
            get;
            set;
        }

        /// <summary>
        /// ID of item selected by default
        /// </summary>
        public string DefaultItemId
        {
            get;
            set;
        }

        /// <summary>
        /// Button, which adds new item to list
        /// </summary>
        public Button AddButton
        {
            get;
            set;
        }

        /// <summary>
        /// Button, which renames selected item to new name
        /// </summary>
        public Button RenameButton
        {
            get;
            set;
        }

        /// <summary>
        /// Button, which remove selected items from list
        /// </summary>
        public Button DeleteButton
        {
            get;
            set;
        }

        /// <summary>
        /// Button, which creates a copied item from selected with maked ID
        /// </summary>
        public Button CopyButton
        {
            get;
            set;
        }

        /// <summary>
        /// Dataset that current items belongs to
        /// </summary>
        public IFogUniqueIdRowProviderDataset<T> Dataset
        {
            get;
            private set;
        }
       
        /// <summary>
        /// List of dataset items
        /// </summary>
        protected IFogRowUniqueIdProviderCollection<T> Items
        {
            get 
            {
                return Dataset.Items;
            }
        }
        
        /// <summary>
        /// Gets or sets maximum length of item ID
        /// </summary>
        /// <remarks>Proxy for NameManipulationStrategy</remarks>
        public int MaxIdLength
        {
            get
            {
                return NameManipulationStrategy.MaxIdLength;
            }
            set
            {
                NameManipulationStrategy.MaxIdLength = value;
            }
        }

        /// <summary>
        /// Gets or sets name validator for item changing in list
        /// </summary>
        public IDatasetItemListNameValidator<T> NameValidator
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets strategy which contains all logic of item name changes which contain 
        /// ID generation, message showing and other
        /// </summary>
        public IFogItemNameManipulationStrategy<T> NameManipulationStrategy
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Sets links between dataset and list controls, resubscribs events if it is necessary
        /// </summary>
        /// <param name="dataset">Dataset, which items whill be shown in <see cref="ItemsList" /></param>
        /// <exception cref="ArgumentNullException">Arguments is null</exception>
        /// <exception cref="InvalidOperationException">Not all necessary parameters initialized</exception>
        public void Initialize(IFogUniqueIdRowProviderDataset<T> dataset)
        {
            if (dataset == null)
                throw new ArgumentNullException("dataset");

            // Rename and Copy buttons are optional; the list, Add, Delete and the name strategy
            // are required because the handlers use them unconditionally.
            if ((ItemsList == null ||
                AddButton == null ||
                DeleteButton == null ||
                NameManipulationStrategy == null))
            {
                throw new InvalidOperationException("Can't initialize without all necessary parameters initialized");
            }

            // The strategy is checked before anything is bound, so a misconfigured strategy fails
            // before any events are attached.
            NameManipulationStrategy.Validate();
            NameManipulationStrategy.NameValidator = this.NameValidator;

            // A non-null DataSource means an earlier Initialize is still bound; unbinding first
            // stops the button handlers being attached twice.
            if (ItemsList.DataSource != null)
                Uninitialize();

            ReinitializeDataBinding(dataset); 
            
            // Events are subscribed only after the data binding is set up, so binding the data
            // source does not trigger the selection handler.
            SubscribeListControlEvents();

            AddButton.Click += AddButtonClick;
            DeleteButton.Click += DeleteButtonClick;

            if (RenameButton != null)
                RenameButton.Click += RenameButtonClick;

            if (CopyButton != null)
            {
                CopyButton.Click += CopyButtonClick;
            }

        }

        /// <summary>
        /// Sets <see cref="Dataset"/> and attaches items to list
        /// </summary>
        /// <param name="newDataset">New dataset</param>
        public void ReinitializeDataBinding(IFogUniqueIdRowProviderDataset<T> newDataset)
        {
            Dataset = newDataset;
            // Replacing the DataSource resets the list selection, so the default item is selected
            // again afterwards.
            ItemsList.DataSource = Items.DataSource;
            if (DefaultItemId != null)
                SelectDefaultItem();
            // The handler is called directly so that the button states and CurrentItem match the
            // new list even when no selection event fired.
            OnSelectedIndexChanged(ItemsList, EventArgs.Empty);
            // ItemChanged is raised even when CurrentItem did not change, so listeners always
            // refresh after a rebinding.
            OnItemChanged();
        }

        /// <summary>
        /// Clusterizes all actions of initialization in custom methods for reiniting
        /// </summary>
        public void Uninitialize()
        {
            // Exceptions are swallowed so that teardown goes on when a control is already disposed
            // or an event was never subscribed; later steps are skipped in that case.
            try
            {
                ItemsList.DataSource = null;
                AddButton.Click -= this.AddButtonClick;
                DeleteButton.Click -= DeleteButtonClick;

                if (RenameButton != null)
                    RenameButton.Click -= RenameButtonClick;

                if (CopyButton != null)
                    CopyButton.Click -= CopyButtonClick;

                UnsubscribeListControlEvents();
               
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Validate new item name
        /// </summary>
        /// <exception cref="FogValidationException">Item with <param ref="newItemName"/> exists in dialog</exception>
        private void ValidateRenaming(T selectedItem, string newItemName)
        {
            if (Dataset.Exists(newItemName))
                throw new FogValidationException(Resources.ITEM_EXISTS);

            if(NameValidator!=null)
                NameValidator.ValidateRenaming(selectedItem, newItemName);
        }

        /// <summary>
        /// Handles event when DeleteButton clicked
        /// </summary>
        /// <param name="sender">click sender</param>
        /// <param name="e">click args</param>
        private void DeleteButtonClick(object sender, EventArgs e)
        {
            var selectedItems = this.SelectedItems.ToList();
            if (selectedItems.Count == 0)
                return;
            // When every item is selected, a single RemoveAll is used instead of removing the
            // items one by one.
            if (selectedItems.Count == Items.Count)
            {
                Items.RemoveAll();
                return;
            }
            // Duplicates are dropped so that an item selected twice is removed only once.
            var uniqueList = new HashSet<T>(selectedItems);
            foreach (var item in uniqueList)
            {
                Items.Remove(item);
            }
        }

        /// <summary>
        /// Sets selection of the item with given id
        /// </summary>
        /// <param name="id">Id of item</param>
        public void SelectItemById(string id)
        {
            // The id is stored as the default, so later rebindings select this item again.
            DefaultItemId = id;            
            SelectDefaultItem();
        }

        #region current Item changing
        /// <summary>
        /// Selected item or null if no item is selected
        /// </summary>
        public T CurrentItem
        {
            get { return m_currentItem; }
            set
            {
                // Assigning the same item again does nothing, so no duplicate ItemChanged is
                // raised and the handler is not attached twice.
                if (m_currentItem == value)
                    return;
                // While the item is being switched, property notifications from either item are
                // ignored so listeners only see the item change.
                m_isUpdatingCurrentItem = true;
                try
                {
                    if (m_currentItem != null)
                        m_currentItem.PropertyChanged -= OnCurrentItemPropertyChanged;
                   
                    m_currentItem = value;
                    if (m_currentItem != null)
                        m_currentItem.PropertyChanged += OnCurrentItemPropertyChanged;
                
                    // send notification to the form about current item was changed
                    OnItemChanged();
                }
                finally
                {
                    m_isUpdatingCurrentItem = false;
                }
            }
        }

        private void OnCurrentItemPropertyChanged(object sender, EventArgs e)
        {
            if (m_isUpdatingCurrentItem) return;
            OnItemPropertyChanged();
        }
        #endregion

        #region current Item actions events
        /// <summary>
        /// Raise current item changed event
        /// </summary>
        protected void OnItemChanged()
        {
            // A failing handler is shown as an error on the list control instead of propagating
            // into the selection event that triggered it.
            try
            {
                var handler = this.ItemChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(ItemsList, ex.ToString());
            }
        }

        /// <summary>
        /// Raise current item property changed event
        /// </summary>
        protected void OnItemPropertyChanged()
        {
            try
            {
                var handler = this.ItemPropertyChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
            catch(Exception ex)
            {
                CommonUtils.ShowErrorMessage(ItemsList, ex.ToString());
            }
        }
        #endregion
    }

    /// <summary>
    /// Provides mediation between comboboxs and dataset items
    /// </summary>
    /// <typeparam name="T">Type of item in dataset</typeparam>
    public class DatasetItemComboboxMediator<T> : DatasetItemListControlMediator<T> where T : class,IFogParameter
    {
        #region DatasetItemListControlMediator strategies implementation
        public new ComboBox ItemsList
        {
            get
            {
                return base.ItemsList as ComboBox;
            }
            set
            {
                base.ItemsList = value;
            }
        }

        /// <summary>
        /// Selects item which was defined in <see cref="DefaultItemId" />
        /// </summary>
        protected override void SelectDefaultItem()
        {
            var defaultItem = Items.GetById(DefaultItemId);
            // When the default item is already selected, no selection event will fire, so the
            // handler is called directly to refresh the buttons and the current item.
            if (SelectedListItem == defaultItem)
                OnSelectedIndexChanged(ItemsList, EventArgs.Empty);
            else
                ItemsList.SelectedItem = defaultItem;
            // The selection is checked again and set if it still differs from the default item.
            if (this.SelectedListItem != defaultItem)
                this.ItemsList.SelectedItem = defaultItem;
        }

        /// <summary>
        /// Subscribes list control events.
        /// </summary>
        protected override void SubscribeListControlEvents()
        {
            this.ItemsList.SelectedIndexChanged += this.OnSelectedIndexChanged;
        }

        /// <summary>
        /// Handler of List control's SelectedIndexChanged event
        /// </summary>
        /// <param name="sender">Sender of event</param>
        /// <param name="e">Empty event parameters</param>
        protected override void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            T selected = this.SelectedListItem;

            // Delete, Rename and Copy act on one item, so all three are enabled only while an item
            // is selected.
            this.DeleteButton.Enabled = (selected == null ? false : true);
            if (this.RenameButton != null)
                this.RenameButton.Enabled = (selected == null ? false : true);
            if (this.CopyButton != null)
                this.CopyButton.Enabled = (selected == null ? false : true);

            this.CurrentItem = selected;
        }

        /// <summary>
        /// List of selected item
        /// </summary>
        protected override IEnumerable<T> SelectedItems
        {
            get 
            {
                T selected = this.SelectedListItem;
                if (selected == null)
                    return Enumerable.Empty<T>();
                return new T[] { selected };
            }
        }

        /// <summary>
        /// Unsubscribes list control events.
        /// </summary>
        protected override void UnsubscribeListControlEvents()
        {
            this.ItemsList.SelectedIndexChanged -= this.OnSelectedIndexChanged;
        }
        #endregion

        /// <summary>
        /// Gets selected item converted to correct type in list
        /// </summary>
        /// <value>Current selected item</value>
        private T SelectedListItem
        {
            get
            {
                return this.ItemsList.SelectedItem as T;
            }
        }
    }

    /// <summary>
    /// Provides interaction between a listbox combined with dataset items and mediator to item's controls
    /// </summary>
    /// <typeparam name="T">Type of item in dataset</typeparam>
    public class DatasetItemListMediator<T> : DatasetItemListControlMediator<T> where T : class,IFogParameter
    {
        #region DatasetItemListControlMediator strategies implementation
        /// <summary>
        /// List control which items mediates
        /// </summary>
        public new ListBox ItemsList
        {
            get
            {
                return base.ItemsList as ListBox;
            }
            set
            {
                base.ItemsList = value;
            }
        }

        /// <summary>
        /// Selects item which was defined in <see cref="DefaultItemId" />
        /// </summary>
        protected override void SelectDefaultItem()
        {
            this.ItemsList.ClearSelected();
            // Without a default id, the first item whose Id is null is selected.
            this.ItemsList.SelectedItem = this.DefaultItemId == null ? 
                Items.FirstOrDefault(item => item.ID == null) : 
                Items.GetById(this.DefaultItemId);
        }

        /// <summary>
        /// Subscribes list control events.
        /// </summary>
        protected override void SubscribeListControlEvents()
        {
            this.ItemsList.SelectedIndexChanged += this.OnSelectedIndexChanged;
            
        }
    
        /// <summary>
        /// Unsubscribes list control events.
        /// </summary>
        protected override void UnsubscribeListControlEvents()
        {
            this.ItemsList.SelectedIndexChanged -= this.OnSelectedIndexChanged;
        }

        /// <summary>
        /// Handler of List control's SelectedIndexChanged event
        /// </summary>
        /// <param name="sender">Sender of event</param>
        /// <param name="e">Empty event parameters</param>
        protected override void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Delete accepts several selected items; Rename and CurrentItem need exactly one, so a
            // multi-selection leaves CurrentItem null.
            this.DeleteButton.Enabled = !(this.ItemsList.SelectedIndices.Count == 0);

            if (this.RenameButton != null)
                this.RenameButton.Enabled = (this.ItemsList.SelectedIndices.Count == 1);

            T selected = null;
            if (this.ItemsList.SelectedIndices.Count == 1)
                selected = this.ItemsList.SelectedItems[0] as T;
            this.CurrentItem = selected;
        }

        /// <summary>
        /// List of selected item
        /// </summary>
        protected override IEnumerable<T> SelectedItems
        {
            get
            {
                return ItemsList.SelectedItems.OfType<T>();
            }
        }
        #endregion
    }
}
