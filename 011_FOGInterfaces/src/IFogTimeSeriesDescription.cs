namespace FOG.Interfaces
{
    /// <summary>
    /// Each simulation may define own time series input and result types
    /// and may use custom time information converters (e.g. as a storage-date
    /// for seconds index offset)
    /// </summary>
    public interface IFogTimeSeriesDescription
    {
        /// <summary>
        /// Specific type within GeneralType.
        /// </summary>
        int DetailedType { get; set; }
        int GeneralType { get; set; }
        string LongAliasName { get; set; }
        string ObjectClassName { get; set; }
        string ShortAliasName { get; set; }
        /// <summary>
        /// If true the type is offered in the time series viewer.
        /// </summary>
        bool UseForTimeSeriesViewer { get; set; }
    }
}
