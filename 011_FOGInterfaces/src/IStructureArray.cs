/*
 * Path structure array that also reports the vertical extent of its elements.
 */
namespace FOG.Interfaces
{
    public interface IStructureArray : IFogNetworkPathStructureArray
    {
        IDomain1D GetElementVerticalExtent();
    }
}
