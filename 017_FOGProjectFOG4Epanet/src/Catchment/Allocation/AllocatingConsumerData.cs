using ESRI.ArcGIS.Geometry;

namespace FOG.Project.FOG4Epanet.Catchment.Allocation
{
    /// <summary>
    /// One consumer as the allocation sees it: its demand node, pattern and location, and what is to
    /// be done with its row of the demand node table.
    /// </summary>
    internal sealed class AllocatingConsumerData
    {
        /// <summary>
        /// What the allocation does with the consumer's row of the demand node table.
        /// </summary>
        public enum ActionType
        {
            None,
            Insert,
            Update,
            Delete
        }

        public string ConsumerID { get; set; }
        public string TypeID { get; set; }
        public ActionType Action { get; set; }
        public string DemandNodeID { get; set; }
        public string PatternID { get; set; }
        public IGeometry Geometry { get; set; }
    }
}
