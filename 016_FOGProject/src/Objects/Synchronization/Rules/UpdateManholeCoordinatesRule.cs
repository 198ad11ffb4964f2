/*
 * Keeps the X and Y coordinate fields of manhole features, and of a matching object already
 * requested, equal to the point's location projected into the structure's calculation spatial
 * reference.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using ESRI.ArcGIS.Geometry;

namespace FOG.Project.Objects.Synchronization.Rules
{
    public class UpdateManholeCoordinatesRule : FogDatasetRowUpdateRule
    {
        public override bool IsApplicableTo(IRowBuffer row, IFogElement element)
        {
            if (((IFogDataLayerSet)element).ESRIFeatureClass == null || ((IFogDataLayerSet)element).InternalName != StructureConstants.Manholes.ELEMENT_NAME)
                return false;

            if (!(row is IFeatureBuffer))
                return false;

            // Existing features (OID zero or more) are skipped unless their shape changed; buffers
            // that are not features, or have a negative OID, always qualify.
            if ((row is IFeature) && ((IFeature)row).OID >= 0 && !((IFeatureChanges)row).ShapeChanged)
                return false;

            return true;
        }

        public override void Apply(IRowBuffer row, IFogElement element)
        {
            var structure = element;

            IFogObject fogObject = null;
            if (row is IFeature && ((IFeature)row).HasOID)
                fogObject = structure.FogObjectGroup.FindObjectAmongAlreadyRequested(((IFeature)row).OID);

            IGeometry shape = ((IFeatureBuffer)row).Shape;

            // The cast requires a point shape; projecting a copy leaves the feature's own shape in
            // its original reference.
            IPoint projectedPoint = GeometryUtils.CopyAndProject((IPoint)shape, element.Structure.CalculationSpatialReference);

            if (fogObject != null)
            {
                ((IFOGDynamicObject)fogObject).SetValue(StructureConstants.Manholes.X_COORD, projectedPoint.X);
                ((IFOGDynamicObject)fogObject).SetValue(StructureConstants.Manholes.Y_COORD, projectedPoint.Y);
            }
            ((IFogDataLayerSet)structure).SetRowValue(row, StructureConstants.Manholes.X_COORD, projectedPoint.X);
            ((IFogDataLayerSet)structure).SetRowValue(row, StructureConstants.Manholes.Y_COORD, projectedPoint.Y);

            // The projected copy is a COM object created here, so it is released once both
            // coordinates are written.
            CommonUtils.ReleaseComObject(projectedPoint);
        }
    }
}
