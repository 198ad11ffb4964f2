/*
 * Inserts one connection-point feature. The geometry is projected in place into the
 * connection-point class's spatial reference, and the row is written with the shape, ID and
 * optional sewer type through an insert cursor.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment.Construction;

namespace FOG.Project.DorneTia.Catchment.Construction
{
    class HeSingleConnectionPointConstructor : FogSingleConnectionPointConstructor
    {
        public override void CreateConnectionPoint(IGeometry geometry, string connectionPointID, IFogConnectionPointConstructionParameters parameters)
        {
            HeConnectionPointConstructionParameters heParameters = (HeConnectionPointConstructionParameters)parameters;

            // Null parameters cast to a null heParameters and give an empty type. A non-null
            // argument of another type has already thrown at the cast above.
            HeSewerType? type = parameters == null ? new HeSewerType?() : heParameters.Type;

            IFogElement element = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];

            GeometryUtils.Project(geometry, element.ESRISpatialReference);

            using (FOGCursor cursor = FOGCursor.MakeInsertCursor(element.ESRIFeatureClass))
            {
                IFeatureBuffer row = GdbUtils.CreateFeatureBuffer(element.ESRIFeatureClass);

                row.Shape = geometry;
                element.SetRowValue(row, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID, connectionPointID);
                element.SetRowValue(row, HeStructureConstants.ConnectionPoints.TYPE, type);

                cursor.InsertFeature(row);
            }
        }
    }
}
