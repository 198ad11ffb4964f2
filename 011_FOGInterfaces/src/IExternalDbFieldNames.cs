/*
 * Returns an associations factory for a database type given as an integer code.
 */
namespace FOG.Interfaces
{
    public interface IExternalDbFieldNames
    {
        IAssociationsFactory GetDatabaseAssociations(int databaseType);
    }
}
