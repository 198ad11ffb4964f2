/*
 * Fills the kept component's parameters with all attributes of one feature: the one whose area
 * type is the same instance as the target type and whose OID matches the kept component.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Construction.Merge
{
    public class FogCatchmentMergeTaskDefinitionConstructor : FogAreaMergeTaskDefinitionConstructor
    {
        protected override void AppendParametersFromFeature(IFogRunoffSourceAreaType areaType, IFeature feature)
        {
            if (ReferenceEquals(areaType, Definition.TargetAreaType) &&
                feature.OID == Definition.ComponentToKeep.Name.OID)
            {
                Definition.ComponentToKeep.Parameters = CollectAllAttributesAsAreaParameters(areaType, (IFeatureBuffer)feature);
            }
        }
    }
}
