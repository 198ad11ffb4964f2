/*
 * Writes changed rows from group editing content back to the element's table. Save collects the
 * OIDs of changed objects and returns at once if there are none. When the feature layer has a
 * non-empty selection that contains every changed OID, the update cursor walks only that
 * selection; otherwise it walks the whole feature class. For each changed row it copies the edited
 * values in, notifies the dataset rows updater, and commits with UpdateCurrent.
 */
namespace FOG.Project.Objects.GroupEditing
{
    using System.Collections.Generic;
    using System.Linq;
    using FOG.Common;
    using FOG.Interfaces;

    /// <summary>
    /// Performs group editing saving
    /// </summary>
    internal sealed class FogElementGroupEditingSaver
    {
        public IFogElement Element { get; set; }
        private FogElementGroupEditingContent m_content;

        public void Save(FogElementGroupEditingContent content)
        {
            // Kept in a field so UpdateSavedValues can look up each row's edited values by OID.
            m_content = content;
            var changedOids = new HashSet<int>(m_content.Objects.Where(o => o.Changed).Select(o => o.OID));
            if (changedOids.Count == 0)
            {
                return;
            }

            var areChangedItemsAmongSelectedFeatures = AreAllChangesInSelectionOnly(changedOids);

            UpdateSavedValues(changedOids, areChangedItemsAmongSelectedFeatures);
        }

        private bool AreAllChangesInSelectionOnly(HashSet<int> changedOids)
        {
            var areChangedItemsAmongSelectedFeatures = false;
            var layer = Element.ESRIFeatureLayer;
            if (layer != null 
                && layer.HasNotEmptySelection())
            {
                var selection = new HashSet<int>(layer.GetSelectedOids());
                // A single changed OID outside the selection is enough to fall back to the whole
                // feature class.
                areChangedItemsAmongSelectedFeatures = changedOids.All(selection.Contains);
            }
            return areChangedItemsAmongSelectedFeatures;
        }

        private void UpdateSavedValues(HashSet<int> changedOids, bool areChangedItemsAmongSelectedFeatures)
        {
            var layer = Element.ESRIFeatureLayer;
            using (var cursor = areChangedItemsAmongSelectedFeatures 
                    ? FOGCursor.MakeUpdateCursor(layer, null, CursorOptions.UseSelectionOnly)
                    : FOGCursor.MakeUpdateCursor(Element.ESRIFeatureClass, null))
            {
                foreach (var row in cursor.Rows)
                {
                    // Rows that were not changed are passed over without an update.
                    if (changedOids.Contains(row.OID))
                    {
                        m_content[row.OID].SetValuesTo(row);
                        // Runs after the values are set and before UpdateCurrent, so the updater
                        // sees the edited row before it is written.
                        Element.Structure.ObjectGroupFactory.DatasetRowsUpdater.OnChangingRow(row);
                        cursor.UpdateCurrent();
                    }
                }
            }
        }
    }
}
