/*
 * Adds a write-only SortFieldFogName to the ID-grouped row collection.
 */
namespace FOG.Interfaces
{
    public interface IFogRowIdSortedListCollection : IFogRowIdListCollection
    {
        string SortFieldFogName { set; }
    }
}
