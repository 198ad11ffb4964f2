using FOG.Project;
using FOG.Project.FOG4Epanet;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Like INewEpanetPipeParameters, but for a network path. An InnerDiameter of 0 is later
    /// flagged by the pipe dimension check.
    /// </summary>
    internal interface INewEpanetNetworkPathParameters : INewNetworkPathParameters
    {
        /// <summary>
        ///   Gets or sets the pipe catchment id.
        /// </summary>
        /// <value> The catchment id. </value>
        string CatchmentId { get; set; }

        /// <summary>
        ///   Gets or sets the inner diameter of the epanet network path.
        /// </summary>
        /// <value> The inner diameter value. </value>
        double InnerDiameter { get; set; }
        
        /// <summary>
        ///   Gets or sets the roughness coefficient of the epanet network path.
        /// </summary>
        /// <value> The roughness coefficient. </value>
        double RoughnessCoefficient { get; set; }
    }
}
