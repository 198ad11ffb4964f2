namespace FOG.Project.DorneTia.Catchment.Assign {
    using FOG.Interfaces;

    using ESRI.ArcGIS.Geometry;

    /// <summary>
    /// Simplified container of connection data on basis of distance to a geometry. 
    /// </summary>
    public class HeSimplifiedConnectionPointDistance : IHeSimplifiedConnectionPointDistance {
        /// <summary>
        /// initialization by an inlet id
        /// </summary>
        /// <param name="id">inlet id</param>
        public HeSimplifiedConnectionPointDistance(string id) {
            // Distance stays 0 until it is set, so an item that was never measured looks like the
            // nearest one.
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
        /// Gets or sets the distance to the original feature.
        /// </summary>
        /// <value>The distance.</value>
        public double Distance { get; set; }

        /// <summary>
        /// a geometry that have to be anchor for geometrical basis line of a catchment
        /// </summary>
        public IGeometry AnchorOnConnectionPoint { get; set; }
    }
}
