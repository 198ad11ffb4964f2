/*
 * Collects the names of the features selected in an area layer and hands each one to a merge
 * definition constructor.
 */
namespace FOG.Project.Catchment.Construction.Merge {
    using System;
    using Common;
    using Common.ArcGisSystem;
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.esriSystem;
    using ESRI.ArcGIS.Geodatabase;
    using FOG.Interfaces;
    using Interfaces;

    public class SelectedAreaToMergeSelector : IAreaToMergeSelector {
        public IFogStructure Structure { get; set; }

        public SelectedAreaToMergeSelector(IFogStructure structure) {
            if (structure == null) {
                throw new ArgumentNullException(nameof(structure));
            }

            this.Structure = structure;
        }

        public void CollectAllSelectedItemNamesInAreaLayer(FogAreaMergeTaskDefinitionConstructor mergeDefinitionConstructor, IFogRunoffSourceAreaType areaType,
                                                           IQueryFilter selectionFilter) {
            var element = areaType.Element;
            var featureLayer = element.ESRIFeatureLayer;

            // A missing feature layer or an empty selection adds no names.
            if (featureLayer == null || !featureLayer.HasNotEmptySelection()) {
                return;
            }

            // The cursor reads only selected rows that also pass the given filter, and each row
            // becomes a name through the constructor.
            using (var selection = FOGCursor.MakeSearchCursor(featureLayer, selectionFilter, true, CursorOptions.Selected)) {
                foreach (IRow row in selection.Rows) {
                    mergeDefinitionConstructor.AddNameFromRow(areaType, row);
                }
            }

            // The caller's filter is released here once the selection has been read, so the caller
            // must not reuse it afterwards.
            CommonUtils.ReleaseComObject(selectionFilter);
        }
    }
}
