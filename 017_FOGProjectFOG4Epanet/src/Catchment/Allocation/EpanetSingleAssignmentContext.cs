using ESRI.ArcGIS.Geometry;
using FOG.Common.Utilities;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.Catchment.Allocation
{
    /// <summary>
    /// What the allocation of one consumer class works with, shared by the class assigner and the
    /// demand allocator.
    /// </summary>
    internal sealed class EpanetSingleAssignmentContext
    {
        public IFogElement ConsumerElement { get; set; }
        public IFogElement PipeElement { get; set; }
        public IFogElement DemandNodeElement { get; set; }
        public string ConsumerTypeName { get; set; }

        /// <summary>
        /// The method and radius for every consumer, or null to use each consumer's own.
        /// </summary>
        public DirectAllocationParameters GlobalSettings { get; set; }

        public ISpatialReference DistanceSpatialReference { get; set; }
        public FogSpatialIndexQuery DemandNodeIndexQuery { get; set; }
        public FogSpatialIndexQuery PipeIndexQuery { get; set; }

        /// <summary>
        /// Snapping radius of a consumer whose own radius is empty.
        /// </summary>
        public double DefaultSnappingRadius { get; set; }

        /// <summary>
        /// Metres per unit of the distance spatial reference.
        /// </summary>
        public double UnitToMeterRatio { get; set; }
    }
}
