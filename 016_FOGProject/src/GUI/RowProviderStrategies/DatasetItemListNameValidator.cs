/*
 * Abstract base that leaves both checks for a new item name and for renaming an item to
 * subclasses.
 */
using FOG.Interfaces;

namespace FOG.Project.GUI.RowProviderStrategies
{
    public abstract class DatasetItemListNameValidator<T> : IDatasetItemListNameValidator<T>
        where T : class, IFogParameter
    {
        public abstract void ValidateNewName(string newItemName);

        public abstract void ValidateRenaming(T item, string newItemName);
    }
}
