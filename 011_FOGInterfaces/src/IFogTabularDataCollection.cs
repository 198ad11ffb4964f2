namespace FOG.Interfaces
{
    /// <summary>
    /// Collection of the tabular data objects of a project; also the key of its editor window.
    /// </summary>
    public interface IFogTabularDataCollection : IFOGSpecificObjectsCollection
    {
    }
}
