namespace FOG.Interfaces
{
    /// <summary>
    /// Table layout of time series.
    /// </summary>
    public interface IFogTimeSeriesTableLayout : IFogSpecialObjectTableLayout
    {
        /// <summary>
        /// Converts between seconds and text.
        /// </summary>
        IFogTimeInfoConverter TimeConverter { get; }
    }
}
