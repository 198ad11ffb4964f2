using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
    
    public interface IEpanetManholeLevels : IManholeLevels
    {
        double? Elevation { get; set; }
        fogMeasurementTypes ElevationStatus { get; set; }

        /// <summary>
        /// Unlike the method below, this may also take the elevation status into account.
        /// </summary>
        bool IsElevationDefined();

        /// <summary>
        /// Checks if elevation is available, regardless of its quality assurance status (ie. if elevation is null, returns false, else returns true).
        /// </summary>
        bool IsElevationDefinedIgnoreStatus();
    }
}
