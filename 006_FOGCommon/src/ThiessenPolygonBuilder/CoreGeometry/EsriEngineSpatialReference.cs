/*
 * Holds an ArcObjects ISpatialReference so engine code can pass it as an EngineSpatialReference.
 */
namespace FOG.Common.ThiessenPolygonBuilder.CoreGeometry
{
    using ESRI.ArcGIS.Geometry;

    using Thiessen.CoreGeometry;

    public class EsriEngineSpatialReference : EngineSpatialReference
    {
        public ISpatialReference InternalSpatialReference { get; set; }
    }
}
