/*
 * Sets the map selection of the structure's element layers from groups of feature ids. Each public
 * method copies AllElementNames into a set and selects each group's ids on its element's layer,
 * matching on the face id field. Elements are found by database name or by internal name, and each
 * selected element's internal name is struck from the set. Layers whose names remain in the set
 * get their selection cleared. Afterwards every element layer in AllElementNames is refreshed in
 * the geo-selection phase. Map, Structure and AllElementNames must be set before any call.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Network.Selection
{
    public sealed class MapFeaturesSelector
    {
        public MapContext Map { get; set; }
        public IFogStructure Structure { get; set; }

        public IEnumerable<string> AllElementNames { get; set; }

        public void SelectMapFeaturesByDatasetName(IEnumerable<IGrouping<string, string>> groupedItemIds)
        {
            // A fresh copy per call, so names struck off here leave AllElementNames itself
            // untouched.
            var allElementNamesHash = new HashSet<string>(AllElementNames);

            foreach (var idGroup in groupedItemIds)
            {
                var element = Structure.GetElementByDatabaseName(idGroup.Key);
                UpdateSelection(allElementNamesHash, element, idGroup);
            }

            ClearSelections(allElementNamesHash);
            RefreshAllSelections();
        }

        public void SelectMapFeaturesByElementNames(FogNamedHashsets<string> groupedItemIds)
        {
            var allElementNamesHash = new HashSet<string>(AllElementNames);

            foreach (var name in groupedItemIds.Names)
            {
                var element = Structure[name];
                UpdateSelection(allElementNamesHash, element, groupedItemIds[name]);
            }

            ClearSelections(allElementNamesHash);

            RefreshAllSelections();
        }

        public void SelectMapFeaturesByElementNames(IEnumerable<IGrouping<string, string>> groupedItemIds)
        {
            var allElementNamesHash = new HashSet<string>(AllElementNames);

            foreach (var idGroup in groupedItemIds)
            {
                var element = Structure[idGroup.Key];
                // Empty groups are skipped, so their layer is cleared instead: with names {A,B,C}
                // and groups A:{1,2}, B:{}, A selects 1 and 2 while B and C are cleared.
                if (idGroup.Any())
                    UpdateSelection(allElementNamesHash, element, idGroup);
            }

            ClearSelections(allElementNamesHash);

            RefreshAllSelections();
        }

        private void UpdateSelection(HashSet<string> allElementNamesHash, IFogElement element, IEnumerable<string> itemIds)
        {
            // Striking the name is what keeps this layer out of the later ClearSelections pass.
            allElementNamesHash.Remove(element.InternalName);
            Map.SelectFeatures(element.ESRIFeatureLayer, element.Fields.FaceIDField.ESRIName, itemIds, false);
        }

        private void RefreshAllSelections()
        {
            foreach (var name in AllElementNames)
            {
                var element = Structure[name];
                Map.Refresh(element.ESRIFeatureLayer, esriViewDrawPhase.esriViewGeoSelection);
            }
        }

        private void ClearSelections(HashSet<string> allElementNamesHash)
        {
            foreach (var name in allElementNamesHash)
            {
                var element = Structure[name];
                Map.ClearSelection(element.ESRIFeatureLayer);
            }
        }
    }
}
