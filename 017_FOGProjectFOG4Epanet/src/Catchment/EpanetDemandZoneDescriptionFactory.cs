using ESRI.ArcGIS.Geometry;
using FOG.Project.Catchment;

namespace FOG.Project.FOG4Epanet.Catchment
{
    /// <summary>
    /// Factory class for Catchment derived class descriptor
    /// </summary>
    internal sealed class EpanetDemandZoneDescriptionFactory : FogRunoffAreaDescriptionFactory<EpanetDemandZoneDescription>
    {
        /// <summary>
        /// Interface implementation
        /// </summary>
        protected override EpanetDemandZoneDescription CreateArea(int oid, string id, IGeometry shape)
        {
            // The shape is passed on as the geometry for the zone's connection point.
            return new EpanetDemandZoneDescription(oid, id, shape);
        }
    }
}
