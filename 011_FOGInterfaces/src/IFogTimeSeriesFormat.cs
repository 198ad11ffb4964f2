namespace FOG.Interfaces
{
    /// <summary>
    /// Interface to display units and value formatting of time series
    /// </summary>
    public interface IFogTimeSeriesFormat : IFogTableBasedSpecialObjectFormat
    {
        /// <summary>
        /// Converts between seconds and text.
        /// </summary>
        IFogTimeInfoConverter TimeConverter { get; }
    }
}
