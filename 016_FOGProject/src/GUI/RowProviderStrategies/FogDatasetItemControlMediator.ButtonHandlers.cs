using System;
using FOG.Common;
using FOG.Common.Controls;

namespace FOG.Project.GUI.RowProviderStrategies
{
    /// <summary>
    /// Button handlers: the name strategy supplies the names, a validation failure is shown as a
    /// warning and any other failure as an error.
    /// </summary>
    public abstract partial class DatasetItemListControlMediator<T>
    {
        /// <summary>
        /// Adds a new item named by the strategy and selects it; nothing happens when the user
        /// cancels.
        /// </summary>
        private void AddButtonClick(object sender, EventArgs e)
        {
            RunButtonAction(() =>
                {
                    var newItem = NameManipulationStrategy.GetNewItemWithValidName(ItemsList, Dataset);
                    if (newItem == null)
                        return;
                    Items.Add(newItem);
                    SelectItemById(newItem.ID);
                });
        }

        /// <summary>
        /// Renames the current item; an unchanged or empty name does nothing.
        /// </summary>
        private void RenameButtonClick(object sender, EventArgs e)
        {
            RunButtonAction(() =>
                {
                    var selectedItem = CurrentItem;
                    if (selectedItem == null)
                        return;
                    var newName = NameManipulationStrategy.GetNewNameForExistingItem(ItemsList, selectedItem);
                    if (string.IsNullOrEmpty(newName) || newName == selectedItem.ID)
                        return;
                    ValidateRenaming(selectedItem, newName);
                    Items.Rename(selectedItem.ID, newName);
                    SelectItemById(newName);
                });
        }

        /// <summary>
        /// Adds a copy of the current item's values under the new id the dataset makes, and
        /// selects it.
        /// </summary>
        private void CopyButtonClick(object sender, EventArgs e)
        {
            RunButtonAction(() =>
                {
                    var selectedItem = CurrentItem;
                    if (selectedItem == null)
                        return;
                    var copy = Dataset.CreateNewItem();
                    var newId = copy.ID;
                    copy.Row.UpdateValuesByOtherFogRow(selectedItem.Row);
                    copy.AssignId(newId);
                    Items.Add(copy);
                    SelectItemById(newId);
                });
        }

        private void RunButtonAction(Action action)
        {
            try
            {
                action();
            }
            catch (FogValidationException vex)
            {
                CommonUtils.ShowWarningMessage(ItemsList, vex.Message);
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(ItemsList, ex.ToString());
            }
        }
    }
}
