/*
 * Collects time-series descriptions, indexed by position, and keeps a settable current index
 * alongside a read-only selected description.
 */
namespace FOG.Interfaces
{
    /// <summary>
    /// Interface gathers the simulations time series type descriptions
    /// </summary>
    public interface IFogTimeSeriesDescriptions
    {
        /// <summary>
        /// The overloads take the general type as an enum or as an int, or take a whole existing
        /// description; each returns a description.
        /// </summary>
        IFogTimeSeriesDescription AddDescription(int detailedType, BaseTimeSeriesType generalType, string objectClassName, string longAliasName, string shortAliasName);
        IFogTimeSeriesDescription AddDescription(int detailedType, int generalType, string objectClassName, string longAliasName, string shortAliasName);
        IFogTimeSeriesDescription AddDescription(IFogTimeSeriesDescription description);

        int Count { get; }

        IFogTimeSeriesDescription this[int index] { get; }
        /// <summary>
        /// The current index is settable, while SelectedDescription is read-only.
        /// </summary>
        int CurrentIndex { get; set; }

        IFogTimeSeriesDescription SelectedDescription { get; }
    }
}
