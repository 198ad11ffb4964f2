namespace FOG.Interfaces
{
    /// <summary>
    /// Fields of a structure element.
    /// </summary>
    public interface IFogFields : IDbSetFields<IFogField>
    {
    }
}
