/*
 * Checks names for new and renamed items, contravariant in the item type.
 */
namespace FOG.Interfaces
{
    public interface IDatasetItemListNameValidator<in T>
    {
        void ValidateNewName(string newItemName);

        void ValidateRenaming(T item, string newItemName);
    }
}
