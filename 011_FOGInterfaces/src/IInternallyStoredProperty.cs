namespace FOG.Interfaces
{
    /// <summary>
    /// Object property stored in a field of the object's own table.
    /// </summary>
    public interface IInternallyStoredProperty : IObjectProperty
    {
    }
}
