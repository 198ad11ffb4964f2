/*
 * Adds deletion of connection rows that match a where-clause string.
 */
namespace FOG.Interfaces
{
    public interface IFogConnectionRowDataset2
    {
        void DeleteConnectionsByQueryInvariant(string whereClause);
    }
}
