using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.Project.GUI.RowProviderStrategies
{
	/// <summary>
	/// Trusts the dataset to name new items: a new item takes the unique id the dataset makes.
	/// Renaming asks the user for the new name.
	/// </summary>
	public class TrustDatasetItemNameManipulationStrategy<T> : FogItemNameManipulationStrategy<T> where T: class, IFogParameter
	{
		public override T GetNewItemWithValidName(Control parent, IFogUniqueIdRowProviderDataset<T> dataset)
		{
			var newItem = dataset.CreateNewItem();
			ValidateNewItemName(newItem.ID, dataset);
			return newItem;
		}

		/// <summary>
		/// Returns the trimmed name on OK, null when the user cancels.
		/// </summary>
		public override string GetNewNameForExistingItem(Control parent, T existingItem)
		{
			using (var form = new EnterStringValueForm(FOG.Common.Properties.Resources.SPECIFY_NEW_ID, parent))
			{
				form.valueTextBox.Text = existingItem.ID;
				if (form.ShowDialog(parent) == DialogResult.OK)
					return form.valueTextBox.Text.Trim();
			}
			return null;
		}
	}
}
