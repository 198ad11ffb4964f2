namespace FOG.Interfaces
{
    /// <summary>
    /// Table layout of tabular data.
    /// </summary>
    public interface IFogTabularDataTableLayout : IFogSpecialObjectTableLayout
    {
    }
}
