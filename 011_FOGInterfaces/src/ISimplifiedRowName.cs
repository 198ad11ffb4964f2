/*
 * Identifies a row by an integer Oid and a string Id.
 */
namespace FOG.Interfaces
{
    public interface ISimplifiedRowName
    {
        int Oid { get; }
        string Id { get; }        
    }
}
