using System;
using FOG.Common;
using FOG.Common.Controls;

namespace FOG.Project.GUI.PocoStrategies
{
    /// <summary>
    /// Button handlers: the name strategy supplies the names, a validation failure is shown as a
    /// warning and any other failure as an error.
    /// </summary>
    public abstract partial class PocoListControlMediator<T>
    {
        /// <summary>
        /// Adds a new item named by the strategy and selects it; nothing happens when the user
        /// cancels.
        /// </summary>
        private void AddButtonClick(object sender, EventArgs e)
        {
            RunButtonAction(() =>
                {
                    var newItem = NameManipulationStrategy.GetNewItemWithValidName(ItemsList, Items);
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
                    selectedItem.AssignId(newName);
                    SelectItemById(newName);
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
