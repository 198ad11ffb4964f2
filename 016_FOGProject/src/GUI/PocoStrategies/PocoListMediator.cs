/*
 * Specialises the list mediator for a ListBox, which may allow several selected rows. Delete is
 * enabled for any selection, while Rename and CurrentItem apply only when exactly one item is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.Project.GUI.PocoStrategies
{
    public class PocoListMediator<T> : PocoListControlMediator<T>
        where T : class, IPocoParameter, new()
    {
        public new ListBox ItemsList
        {
            // Returns null when the base property holds a ListControl that is not a ListBox.
            get { return base.ItemsList as ListBox; }
            set { base.ItemsList = value; }
        }

        protected override void SelectDefaultItem()
        {
            ItemsList.ClearSelected();
            // An id with no match selects nothing; a null id selects the first item, or nothing on
            // an empty list.
            ItemsList.SelectedItem = DefaultItemId != null
                ? Items.FirstOrDefault(i => i.ID == DefaultItemId)
                : Items.FirstOrDefault();
        }

        protected override void SubscribeListControlEvents()
        {
            var listBox = ItemsList;
            listBox.SelectedIndexChanged += OnSelectedIndexChanged;
        }

        protected override void UnsubscribeListControlEvents()
        {
            ItemsList.SelectedIndexChanged -= OnSelectedIndexChanged;
        }

        protected override void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            DeleteButton.Enabled = ItemsList.SelectedIndices.Count != 0;
            if (RenameButton != null)
                RenameButton.Enabled = ItemsList.SelectedIndices.Count == 1;

            T selectedItem = null;
            // With several rows selected, CurrentItem becomes null. Three selected rows enable
            // Delete, disable Rename and clear the current item.
            if (ItemsList.SelectedIndices.Count == 1)
                selectedItem = ItemsList.SelectedItems[0] as T;

            CurrentItem = selectedItem;
        }

        protected override IEnumerable<T> SelectedItems
        {
            get { return ItemsList.SelectedItems.OfType<T>(); }
        }
    }
}
