using ESRI.ArcGIS.Geometry;

namespace FOG.Project.FOG4Epanet.Catchment.Allocation
{
    /// <summary>
    /// A demand node consumers were allocated to: its location and the demand zone holding it.
    /// </summary>
    internal sealed class AllocatingDemandNodeData
    {
        public AllocatingDemandNodeData(string demandNodeID)
        {
            DemandNodeID = demandNodeID;
        }

        public string DemandNodeID { get; private set; }
        public IGeometry Geometry { get; set; }
        public string ContainingDemandZoneID { get; set; }
    }
}
