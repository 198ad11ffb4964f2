/*
 * Indexer returning the ITableAssociations for a given fog table name.
 */
namespace FOG.Interfaces
{
    public interface IAssociationsFactory
    {
        ITableAssociations this[string fogTableName]{get;}
    }
}
