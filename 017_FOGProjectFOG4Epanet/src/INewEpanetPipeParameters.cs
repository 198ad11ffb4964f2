namespace FOG.Project.FOG4Epanet
{
    
    /// <summary>
    /// An InnerDiameter left at 0 makes the created pipe match the filter in
    /// EpanetPipeWithoutDimensionValidator.
    /// </summary>
    public interface INewEpanetPipeParameters : INewPipeParameters
    {
        /// <summary>
        ///   Gets or sets the inner diameter of the pipe.
        /// </summary>
        /// <value> The inner diameter. </value>
        double InnerDiameter { get; set; }

        /// <summary>
        ///   Gets or sets the roughness coefficient of the pipe.
        /// </summary>
        /// <value> The roughness coefficient. </value>
        double RoughnessCoefficient { get; set; }

        /// <summary>
        ///   Gets or sets the pipe catchment id.
        /// </summary>
        /// <value> The catchment id. </value>
        string CatchmentId { get; set; }
    }
}
