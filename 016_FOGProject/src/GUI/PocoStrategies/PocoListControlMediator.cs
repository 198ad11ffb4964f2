/*
 * Binds an ExtendedBindingList of items to a list control and keeps the Add, Delete and optional
 * Rename buttons, the current item and two events in step with the user's selection. Initialize
 * binds the list, hooks the selection events a derived class supplies, applies the initial
 * selection and then hooks the buttons; Uninitialize undoes this wiring. Selection changes flow
 * through the derived OnSelectedIndexChanged into CurrentItem. Its setter moves the
 * PropertyChanged subscription to the new item and raises ItemChanged, while property edits on
 * that item raise ItemPropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.GUI.PocoStrategies
{
    public abstract partial class PocoListControlMediator<T> where T : class, IPocoParameter, new()
    {
        public virtual ListControl ItemsList { get; set; }
        public string DefaultItemId { get; set; }
        public Button AddButton { get; set; }
        public Button RenameButton { get; set; }
        public Button DeleteButton { get; set; }
        public ExtendedBindingList<T> Items { get; set; }
        public IPocoNameManipulationStrategy<T> NameManipulationStrategy { get; set; }

        /// <summary>
        /// Throws unless ItemsList, AddButton, DeleteButton and NameManipulationStrategy are set;
        /// RenameButton and DefaultItemId are optional.
        /// </summary>
        public void Initialize()
        {
            if (ItemsList == null || AddButton == null || DeleteButton == null || NameManipulationStrategy == null)
                throw new InvalidOperationException("Can't initialize without all necessary parameters initialized");

            NameManipulationStrategy.Validate();

            // A bound DataSource is taken as a sign of an earlier Initialize, so its handlers are
            // removed first and a repeated call does not attach them twice.
            if (ItemsList.DataSource != null)
                Uninitialize();

            ItemsList.DataSource = Items;

            // Selection handlers are hooked after binding but before the initial selection, so the
            // selection change made by SelectDefaultItem reaches OnSelectedIndexChanged and
            // updates the buttons and CurrentItem.
            SubscribeListControlEvents();

            if (DefaultItemId != null)
                SelectDefaultItem();
            else
            {
                // With no default id, the current selection state is applied by hand. ItemChanged
                // is raised explicitly because the CurrentItem setter returns early when the item
                // does not change, for example null to null on an empty list.
                OnSelectedIndexChanged(ItemsList, EventArgs.Empty);
                OnItemChanged();
            }

            AddButton.Click += AddButtonClick;
            DeleteButton.Click += DeleteButtonClick;
            if (RenameButton != null)
                RenameButton.Click += RenameButtonClick;
        }

        public void Uninitialize()
        {
            // Exceptions from unbinding are swallowed, so Uninitialize never throws to Initialize
            // or other callers, even when some controls were never set.
            try
            {
                ItemsList.DataSource = null;

                AddButton.Click -= AddButtonClick;
                DeleteButton.Click -= DeleteButtonClick;
                if (RenameButton != null)
                    RenameButton.Click -= RenameButtonClick;

                UnsubscribeListControlEvents();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Names are compared through ToString and the item being renamed is skipped, so keeping
        /// its own name passes. With items A and B, renaming A to A is allowed, while renaming A to
        /// B throws FogValidationException.
        /// </summary>
        private void ValidateRenaming(T selectedItem, string newItemName)
        {
            var anotherExists = Items.Any(item => item != selectedItem && item.ToString() == newItemName);

            if (anotherExists)
                throw new FogValidationException(Resources.ITEM_EXISTS);
        }

        private void DeleteButtonClick(object sender, EventArgs e)
        {
            // The selection is copied first because removing items from the bound list changes the
            // control's selection, which SelectedItems may read lazily.
            var selectedItems = SelectedItems.ToList();

            if (selectedItems.Count == 0)
                return;

            // When every item is selected, the list is cleared in one call instead of removing the
            // items one by one.
            if (selectedItems.Count == Items.Count)
            {
                Items.Clear();
                return;
            }

            // The set drops duplicate references, so each item is removed once.
            var itemsToRemove = new HashSet<T>(selectedItems);
            foreach (var item in itemsToRemove)
                Items.Remove(item);
        }

        public void SelectItemById(string id)
        {
            DefaultItemId = id;
            SelectDefaultItem();
        }

        public T CurrentItem
        {
            get { return m_currentItem; }
            // Reference equality decides whether anything changed; assigning the same item raises
            // nothing.
            set
            {
                if (m_currentItem == value)
                    return;

                // Stays set while the subscription moves and ItemChanged runs, so property changes
                // fired during the switch are not reported as ItemPropertyChanged.
                m_isUpdatingCurrentItem = true;

                try
                {
                    if (m_currentItem != null)
                        m_currentItem.PropertyChanged -= OnCurrentItemPropertyChanged;

                    m_currentItem = value;

                    if (m_currentItem != null)
                        m_currentItem.PropertyChanged += OnCurrentItemPropertyChanged;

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
            if (m_isUpdatingCurrentItem)
                return;

            OnItemPropertyChanged();
        }

        public event EventHandler ItemChanged;
        public event EventHandler ItemPropertyChanged;

        protected void OnItemChanged()
        {
            // An exception from a handler is shown in an error message owned by ItemsList rather
            // than propagated into the WinForms event that triggered it.
            try
            {
                var ch = ItemChanged;
                if (ch != null)
                    ch(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(ItemsList, ex.ToString());
            }
        }

        protected void OnItemPropertyChanged()
        {
            try
            {
                var ch = ItemPropertyChanged;
                if (ch != null)
                    ch(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(ItemsList, ex.ToString());
            }
        }

        protected abstract void SubscribeListControlEvents();
        protected abstract void UnsubscribeListControlEvents();
        protected abstract void OnSelectedIndexChanged(object sender, EventArgs e);
        protected abstract IEnumerable<T> SelectedItems { get; }
        protected abstract void SelectDefaultItem();

        private bool m_isUpdatingCurrentItem;
        private T m_currentItem;
    }
}
