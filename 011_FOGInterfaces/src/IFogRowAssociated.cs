/*
 * Widens the read-only Row of IFogRowProvider with a setter, so the bound row can be replaced.
 */
namespace FOG.Interfaces
{
    public interface IFogRowAssociated : IFogRowProvider
    {
        IFogRow Row { get; set; }
    }
}
