namespace FOG.Interfaces
{
    /// <summary>
    /// Object property whose value is taken from a property of another object group.
    /// </summary>
    public interface IExternalProperty : IObjectProperty
    {
    }
}
