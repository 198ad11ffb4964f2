namespace FOG.Project.DorneTia.Catchment.Assign {
    using ESRI.ArcGIS.Geometry;

    using FOG.Interfaces;

    /// <summary>
    ///     Simplified container of connection data on basis of shape and type. 
    /// </summary>
    public class HeSimplifiedConnectionForAssignment : IHeSimplifiedConnectionForAssignment {
        /// <summary>
        /// initialize values for shape inlet
        /// </summary>
        /// <param name="id">inlet Id</param>
        public HeSimplifiedConnectionForAssignment(string id) {
            // The sewer type and shape stay at their defaults until they are set.
            this.Id = id;
        }

        /// <summary>
        /// Gets or sets the identifier of inlet.
        /// </summary>
        /// <value>The identifier.</value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the type of the inlet.
        /// </summary>
        /// <value>The type.</value>
        public HeSewerType SewerType { get; set; }

        /// <summary>
        /// Gets or sets the shape of the inlet.
        /// </summary>
        /// <value>The shape.</value>
        public IGeometry Shape { get; set; }
    }
}
