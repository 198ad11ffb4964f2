/*
 * Adds extra points to the boundaries of catchments of an area type along a geometry, leaving out
 * one feature given by OID.
 */
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    public interface IFogCatchmentShapeDensifier
    {
        IFogStructure Structure { get; set; }

        void AddExtraPointsToBoundaryCatchments(IFogRunoffSourceAreaType areaType, IGeometry geometry, int excludingFeatureOid);
    }
}
