/*
 * Row collection indexed by ID string that yields one row per ID, with a check for whether a valid
 * row exists.
 */
namespace FOG.Interfaces
{
    public interface IFogRowUniqueIdCollection : IFogRowCollection
    {
        IFogRow this[string id] { get; }
        bool ValidRowExists(string id);
    }
}
