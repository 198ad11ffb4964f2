/*
 * Base for strategies that make names for new and renamed items. It holds a maximum id length,
 * which Validate requires to be nonzero, and an optional extra name validator. ValidateNewItemName
 * rejects a name the dataset already holds before asking that validator.
 */
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.GUI.RowProviderStrategies
{
    public abstract class FogItemNameManipulationStrategy<T> : IFogItemNameManipulationStrategy<T>
        where T : class, IFogParameter
    {
        public int MaxIdLength { get; set; }

        public IDatasetItemListNameValidator<T> NameValidator { get; set; }

        public abstract T GetNewItemWithValidName(Control parent, IFogUniqueIdRowProviderDataset<T> dataset);

        public abstract string GetNewNameForExistingItem(Control parent, T existingItem);

        public virtual void Validate()
        {
            if (MaxIdLength == 0)
            {
                throw new System.InvalidOperationException("MaxIdLength is not specified");
            }
        }

        /// <summary>
        /// Throws FogValidationException with the ITEM_EXISTS resource text when the dataset
        /// already has the name; otherwise any further rules come from NameValidator, which may be
        /// null.
        /// </summary>
        protected void ValidateNewItemName(string newItemName, IFogUniqueIdRowProviderDataset<T> dataset)
        {
            // Name should be unique
            if (dataset.Exists(newItemName))
            {
                throw new FogValidationException(Resources.ITEM_EXISTS);
            }

            if (NameValidator != null)
            {
                NameValidator.ValidateNewName(newItemName);
            }
        }
    }
}
