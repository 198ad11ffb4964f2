/*
 * Adds Add and Delete buttons to a grid managed by an inner SimpleRowProvidersGridStrategy, with
 * each new item coming from a derived CreateNewItemWithValidName. Initialize initialises the inner
 * strategy, follows the grid's SelectionChanged to enable Delete only while a row is selected, and
 * hooks both buttons; Uninitialize removes the button and selection handlers. Adding goes through
 * the inner strategy and then focuses the last row. Deleting removes each selected item through
 * the inner strategy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Interfaces;

namespace FOG.Project.GUI.RowProviderStrategies
{
    public abstract class ExternallyEditedGridStrategy<T> where T : class, IFogRowProvider
    {
        public SimpleRowProvidersGridStrategy<T> InnerGridStrategy { get; set; }
        public Button AddButton { get; set; }
        public Button DeleteButton { get; set; }

        public void Initialize()
        {
            if (InnerGridStrategy == null ||
                AddButton == null ||
                DeleteButton == null)
                throw new InvalidOperationException("Can't initialize without all necessary parameters initialized");

            // A repeated Initialize first removes the handlers attached earlier, so each click is
            // handled once.
            if (m_isInitialized)
                Uninitialize();

            InnerGridStrategy.Initialize();

            SubscribeListControlEvents();

            AddButton.Click += AddButtonClick;
            DeleteButton.Click += DeleteButtonClick;

            // Sets Delete's initial enabled state, since no SelectionChanged may fire before the
            // user selects something.
            OnGridSelectionChanged();

            m_isInitialized = true;
        }

        public void Uninitialize()
        {
            try
            {
                AddButton.Click -= AddButtonClick;
                DeleteButton.Click -= DeleteButtonClick;

                UnsubscribeListControlEvents();
            }
            catch (Exception)
            {
            }
        }

        private void SubscribeListControlEvents()
        {
            InnerGridStrategy.DataGrid.SelectionChanged += OnGridSelectionChanged;
        }

        private void OnGridSelectionChanged(object sender, EventArgs eventArgs)
        {
            OnGridSelectionChanged();
        }

        private void OnGridSelectionChanged()
        {
            // A SelectedRowIndex below zero means no row is selected.
            DeleteButton.Enabled = InnerGridStrategy.SelectedRowIndex >= 0;
        }

        private void UnsubscribeListControlEvents()
        {
            InnerGridStrategy.DataGrid.SelectionChanged -= OnGridSelectionChanged;
        }

        private void DeleteButtonClick(object sender, EventArgs e)
        {
            // The selection is copied to a list before any removal so that deleting rows does not
            // change the sequence being read; the set then removes each item once.
            var selectedItems = InnerGridStrategy.SelectedItems.ToList();

            if (selectedItems.Count == 0)
                return;

            var itemsToRemove = new HashSet<T>(selectedItems);
            foreach (var item in itemsToRemove)
                InnerGridStrategy.Remove(item);
        }

        private void AddButtonClick(object sender, EventArgs e)
        {
            try
            {
                var newItemWithValidName = CreateNewItemWithValidName(AddButton);
                // A null result adds nothing and leaves the grid unchanged.
                if (newItemWithValidName == null)
                    return;

                InnerGridStrategy.Add(newItemWithValidName);
                InnerGridStrategy.FocusOnRow(InnerGridStrategy.AllRowCount - 1);
            }
            catch (FogValidationException ex)
            {
                // Validation failures are shown as an information message on the button's form;
                // other exceptions propagate.
                CommonUtils.ShowInfoMessage(AddButton.FindForm(), ex.Message);
            }
        }

        protected abstract T CreateNewItemWithValidName(Control parent);
        private bool m_isInitialized;
    }
}
