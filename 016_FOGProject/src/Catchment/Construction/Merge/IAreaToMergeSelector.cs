/*
 * Declares one call that takes a merge definition constructor, an area type and a query filter, to
 * collect the names of selected items in an area layer.
 */
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.Catchment.Construction.Merge
{
    public interface IAreaToMergeSelector
    {
        void CollectAllSelectedItemNamesInAreaLayer( FogAreaMergeTaskDefinitionConstructor mergeDefinitionConstructor, IFogRunoffSourceAreaType areaType, IQueryFilter selectionFilter );
    }
}
