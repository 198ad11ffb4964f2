/*
 * Network path structure that also reports its element's vertical extent.
 */
namespace FOG.Interfaces
{
    public interface IStructureObject : IFogNetworkPathStructure, INetworkIdentifiable
    {
        IDomain1D GetElementVerticalExtent();
    }
}
