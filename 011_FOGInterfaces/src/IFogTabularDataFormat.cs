namespace FOG.Interfaces
{
    /// <summary>
    /// Display units and value formatting of tabular data.
    /// </summary>
    public interface IFogTabularDataFormat : IFogTableBasedSpecialObjectFormat
    {
    }
}
