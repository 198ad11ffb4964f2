/*
 * Sets up a DataGridView combobox editing control so that typed text not yet in its list is added
 * on validation. Handlers are attached when the control opens and removed when it is hidden.
 * Opening the list is passed on through ComboboxDropDownOpened.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FOG.Project.GUI.DataGrid
{
    public abstract class DataGridViewComboBoxEditingControlBasedStrategy
    {
        public void UpdateOpeningComboboxControl(DataGridViewComboBoxEditingControl control)
        {
            // DropDown style lets the user type free text instead of only choosing an item.
            control.DropDownStyle = ComboBoxStyle.DropDown;
            control.VisibleChanged += OnColumnComboboxVisibleChanged;
            control.DropDown += OnColumnComboboxDropDown;
            control.Validating += OnColumnComboboxValidating;
        }

        private void OnColumnComboboxValidating(object sender, CancelEventArgs e)
        {
            SelectNewTextInComboboxList((ComboBox)sender, ((ComboBox)sender).Text);
            // Validation never cancels, so focus can leave the cell once the typed text has been
            // added.
            e.Cancel = false;
        }

        private void OnColumnComboboxVisibleChanged(object sender, EventArgs e)
        {
            // Hiding ends the edit, and removing all three handlers keeps them from stacking up if
            // the same control is shown again.
            if (((ComboBox)sender).Visible) return;

            ((ComboBox)sender).VisibleChanged -= OnColumnComboboxVisibleChanged;
            ((ComboBox) sender).DropDown -= OnColumnComboboxDropDown;
            ((ComboBox)sender).Validating -= OnColumnComboboxValidating;
        }

        private void OnColumnComboboxDropDown(object sender, EventArgs e)
        {
            OnComboboxDropDownOpened((ComboBox) sender);
        }

        public void SelectNewText(ComboBox sender, string text)
        {
            SelectNewTextInComboboxList(sender, text);
            sender.Text = text;
            sender.DroppedDown = false;
        }

        /// <summary>
        /// Text is added and selected only when it is missing; text already in the list leaves the
        /// selection unchanged.
        /// </summary>
        protected virtual void SelectNewTextInComboboxList(ComboBox sender, string text)
        {
            if (!sender.Items.Contains(text))
            {
                int index = sender.Items.Add(text);
                sender.SelectedIndex = index;
            }
        }

        public event EventHandler ComboboxDropDownOpened;

        void OnComboboxDropDownOpened(ComboBox sender)
        {
            if (ComboboxDropDownOpened != null)
            {
                ComboboxDropDownOpened(sender, EventArgs.Empty);
            }
        }
    }
}
