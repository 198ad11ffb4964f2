namespace FOG.Interfaces
{
    /// <summary>
    /// Names and geometry type of a database set as the structure defines it.
    /// </summary>
    public interface IFogPublicDbSetDefinition
    {
        string InternalName { get; }

        string DBName { get; }

        string LayerName { get; }

        GeometryType GeometryType { get; }
    }
}
