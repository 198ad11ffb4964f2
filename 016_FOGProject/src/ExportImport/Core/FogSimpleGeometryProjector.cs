/*
 * Projector that hands the geometry and the target feature class to GeometryUtils.Project and
 * returns its result; FogSimpleRowCopyingStrategy uses it by default.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.ExportImport.Core
{
    public class FogSimpleGeometryProjector : IFogGeometryProjector
    {
        #region IFogGeometryProjector Members

        public IGeometry ProjectToDataset( IGeometry sourceValue, IFeatureClass targetDataset )
        {
            return GeometryUtils.Project( sourceValue, targetDataset );
        }

        #endregion
    }
}
