namespace FOG.Interfaces
{
    public interface IStructureArray : IFOGNetworkPathStructureArray
    {
        /// <summary>
        /// Vertical range of the elements.
        /// </summary>
        IDomain1D GetElementVerticalExtent();
    }
}
