namespace FOG.Interfaces
{
    /// <summary>
    /// Collection of specific objects (cross sections, tabular data) of a structure.
    /// </summary>
    public interface IFOGSpecificObjectsCollection : IFOGSpecificObjectTypedCollection<IFOGSpecificObject>
    {
    }
}
