/*
 * Presents a checked list of layer validation definitions and writes the user's choices back into
 * the dictionary the caller passed in. The constructor keeps a reference to that dictionary.
 * OnLoad adds one list item per entry, using the entry's CheckState, and OnFormClosed copies the
 * list's states back only when the dialog closed with OK. The split button and its two menu items
 * check all, invert or uncheck items through the shared helper SetCheckStates. Escape routes
 * through the Close button, whose designer result is Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project
{
    /// <summary>
    /// Dialog for choosing the layers to be validated
    /// </summary>
    public partial class FogOldStyleValidationSettingsDialog : StandardApplicationDialog
    {
        #region Nested Classes

        /// <summary>
        /// Class representing item of <see cref="FogOldStyleValidationSettingsDialog"/>
        /// </summary>
        private sealed class CheckedListBoxItem
        {
            #region Constructors

            /// <summary>
            /// Creates instance of <see cref="CheckedListBoxItem"/>
            /// </summary>
            /// <param name="checkingItem"> An instance of checking item </param>
            public CheckedListBoxItem(IFogLayerValidationDefinition checkingItem)
            {
                CheckingItem = checkingItem;
            }

            #endregion

            #region Properties

            [System.Xml.Serialization.XmlIgnore]
            public IFogLayerValidationDefinition CheckingItem { get; private set; }

            #endregion

            #region Overriden methods

            /// <summary>
            /// Returns a string that represents the current object
            /// </summary>
            /// <returns>A string that represents the current object.</returns>
            public override string ToString()
            {
                // The checked list box shows each item by its ToString value, so the layer name is
                // the visible label.
                return CheckingItem.LayerName;
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Creates an instance of <see cref="FogOldStyleValidationSettingsDialog"/>
        /// </summary>
        /// <param name="itemCheckedStates">
        /// A <see cref="IDictionary{TKey,TValue}"/> values with items to be checked
        /// </param>
        public FogOldStyleValidationSettingsDialog(IDictionary<IFogLayerValidationDefinition, CheckState> itemCheckedStates)
        {
            InitializeComponent();

            // The caller's dictionary is held by reference and updated in place when the dialog is
            // accepted.
            m_itemCheckedStates = itemCheckedStates;

            DialogHelpCode = FogHelpCodes.FormValidationSettings;
        }

        #region Overriden methods

        /// <summary>
        /// Called when form loaded
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad( e );

            // With no entries, the list is left as the designer built it and nothing is added.
            if( m_itemCheckedStates == null ||
                m_itemCheckedStates.Count == 0 )
            {
                return;
            }

            clbCheckingItems.BeginUpdate();

            try
            {
                clbCheckingItems.Items.Clear();

                foreach( var item in m_itemCheckedStates )
                {
                    clbCheckingItems.Items.Add( new CheckedListBoxItem( item.Key ) );
                    // Count - 1 is the item just added, so each item receives its own entry's
                    // state, including Indeterminate, in the dictionary's enumeration order.
                    clbCheckingItems.SetItemCheckState( clbCheckingItems.Items.Count - 1, item.Value );
                }
            }
            catch( Exception ex )
            {
                // The exception is shown and swallowed, so EndUpdate below still runs; items added
                // before the failure remain.
                CommonUtils.ShowErrorMessage( this, ex.ToString() );
            }

            clbCheckingItems.EndUpdate();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            // Any other result, such as Cancel from the Close button, leaves the dictionary
            // untouched.
            if (DialogResult != DialogResult.OK )
            {
                return;
            }

            for (int i = 0; i < clbCheckingItems.Items.Count; i++)
            {
                var clbItem = clbCheckingItems.Items[i] as CheckedListBoxItem;

                if (clbItem != null)
                {
                    // Each item wraps an existing key, so this overwrites that entry rather than
                    // adding a new one.
                    m_itemCheckedStates[clbItem.CheckingItem] = clbCheckingItems.GetItemCheckState(i);
                }
            }
        }

        /// <summary>
        /// Called when a key is pressed while the form is active.
        /// </summary>
        /// <param name="e">A <see cref="KeyEventArgs"/> that contains the event data.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.Handled)
            {
                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                // Escape goes through the Close button, so its Cancel result applies and
                // OnFormClosed skips the write-back.
                btnClose.PerformClick();
            }
        }

        #endregion

        private void btnSelectionManager_Click(object sender, EventArgs e)
        {
            // Checks every unchecked item; items that are already checked or indeterminate keep
            // their state.
            SetCheckStates(index => clbCheckingItems.GetItemCheckState(index) == CheckState.Unchecked, index => true);
        }

        private void btnInvertSelection_Click(object sender, EventArgs e)
        {
            // With no filter, every item is touched: unchecked items become checked and all others
            // become unchecked. For example, Checked, Unchecked, Indeterminate becomes Unchecked,
            // Checked, Unchecked.
            SetCheckStates(null, index => clbCheckingItems.GetItemCheckState(index) == CheckState.Unchecked);
        }

        private void btnUnselectAll_Click(object sender, EventArgs e)
        {
            // Unchecks every item that GetItemChecked reports as checked.
            SetCheckStates(index => clbCheckingItems.GetItemChecked(index), index => false);
        }

        /// <summary>
        /// A null filter selects every item, and a null match makes the call do nothing. Touched
        /// items become plainly checked or unchecked, so their indeterminate state is lost.
        /// </summary>
        private void SetCheckStates(Predicate<int> filter, Predicate<int> match)
        {
            if (match == null)
            {
                return;
            }

            clbCheckingItems.BeginUpdate();

            for (int i = 0; i < clbCheckingItems.Items.Count; i++)
            {
                if(filter == null || filter(i))
                {
                    clbCheckingItems.SetItemChecked(i, match(i));
                }
            }

            clbCheckingItems.EndUpdate();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private readonly IDictionary<IFogLayerValidationDefinition, CheckState> m_itemCheckedStates;
    }
}
