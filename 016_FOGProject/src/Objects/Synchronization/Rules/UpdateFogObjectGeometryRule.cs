/*
 * Copies a changed feature's shape onto the matching object already requested from the element's
 * object group, so the object's geometry matches the row.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Common;

namespace FOG.Project.Objects.Synchronization.Rules
{
    class UpdateFogObjectGeometryRule : FogDatasetRowUpdateRule
    {
        public override bool IsApplicableTo(IRowBuffer row, IFogElement element)
        {
            if (element.FogObjectGroup == null || ((IFogDataLayerSet)element).ESRIFeatureClass == null)
                return false;

            var changes = row as IFeatureChanges;
            // Only rows whose shape changed qualify; buffers without IFeatureChanges never do.
            return changes != null && changes.ShapeChanged;
        }

        public override void Apply(IRowBuffer row, IFogElement element)
        {
            var fogObjectGroup = element.FogObjectGroup;
            var feature = (IFeature)row;
            
            var fogObject = fogObjectGroup.FindObjectAmongAlreadyRequested(feature.OID);
            // A copy is stored so the object does not share the feature's geometry instance.
            if (fogObject != null)
                fogObject.Geometry = GeometryUtils.CreateCopy(feature.Shape);
        }
    }
}
