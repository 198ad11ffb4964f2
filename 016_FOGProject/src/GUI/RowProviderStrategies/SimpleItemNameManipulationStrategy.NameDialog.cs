using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.Project.GUI.RowProviderStrategies
{
    /// <summary>
    /// Asks the user for the name, with NewNameDialogText as the prompt.
    /// </summary>
    public partial class SimpleItemNameManipulationStrategy<T>
    {
        /// <summary>
        /// Returns null when the user cancels. The name must be new in the dataset and pass the
        /// validator, otherwise FogValidationException is thrown.
        /// </summary>
        public override T GetNewItemWithValidName(Control parent, IFogUniqueIdRowProviderDataset<T> dataset)
        {
            var newName = RequestName(parent, string.Empty);
            if (newName == null)
                return null;

            ValidateNewItemName(newName, dataset);
            var newItem = dataset.CreateNewItem();
            newItem.AssignId(newName);
            return newItem;
        }

        /// <summary>
        /// The dialog starts with the current name. Returns null when the user cancels.
        /// </summary>
        public override string GetNewNameForExistingItem(Control parent, T existingItem)
        {
            return RequestName(parent, existingItem.ID);
        }

        /// <summary>
        /// Returns the trimmed text on OK, null otherwise.
        /// </summary>
        private string RequestName(Control parent, string initialName)
        {
            using (var form = new EnterStringValueForm(NewNameDialogText, parent))
            {
                form.valueTextBox.Text = initialName;
                if (form.ShowDialog(parent) == DialogResult.OK)
                    return form.valueTextBox.Text.Trim();
            }
            return null;
        }
    }
}
