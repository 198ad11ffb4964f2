/*
 * Projector that keeps the coordinates as they are and only stamps the target feature class's
 * spatial reference on the geometry. It changes the passed object in place and returns that same
 * object; a null geometry comes back as null.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.ExportImport.Core
{
    public class FogKeepGeometryCoordinatesProjector : IFogGeometryProjector
    {
        public IGeometry ProjectToDataset( IGeometry sourceValue, IFeatureClass targetDataset )
        {
            if( sourceValue == null )
                return null;
            var spatialReference = GdbUtils.GetSpatialReference( targetDataset );
            sourceValue.SpatialReference = spatialReference;
            return sourceValue;
        }
    }
}
