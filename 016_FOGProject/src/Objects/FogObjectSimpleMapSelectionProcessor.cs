/*
 * Fills the target field from a map selection when exactly one feature of the named group matches
 * it. The selection is projected into the group's spatial reference, turned into a spatial filter
 * on the group's feature class, and searched. If exactly one feature is found, its key value is
 * written to the target field. Zero or several matches leave the field unchanged. In every case
 * the returned result has no message.
 */
namespace FOG.Project.Objects
{
    using FOG.Common;
    using FOG.Interfaces;
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;

    public class FogObjectSimpleMapSelectionProcessor : FogObjectMapSelectionProcessor
    {
        protected override IFogObjectMapSelectionProcessorResult DoProcessMapSelection(IFogObjectMapSelectionDefinition selectionDefinition)
        {
            var selectedObjectId = FindSelectedObjectId(selectionDefinition);

            if (selectedObjectId != null)
            {
                SetTargetValue(selectedObjectId);
            }

            return new FogObjectMapSelectionProcessorResult();
        }

        protected virtual string FindSelectedObjectId(IFogObjectMapSelectionDefinition selectionDefinition)
        {
            return FindSingleSelectedObjectId(selectionDefinition.Selection, selectionDefinition.GroupName);
        }

        private string FindSingleSelectedObjectId(IGeometry selection, string targetGroup)
        {
            string singleSelectedId = null;

            var element = Structure[targetGroup];
            var objectGroup = element.FogObjectGroup;
            // Groups without an object group fall back to the element's face ID field as the key.
            var keyFieldName = objectGroup != null
                                   ? objectGroup.KeyField
                                   : element.Fields.FaceIDFieldName;

            var filter = GdbUtils.CreateSpatialFilter(
                GeometryUtils.Project(selection, element.ESRISpatialReference), element.ESRIFeatureClass);
            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, filter, true))
            {
                if (cursor.GetNext())
                {
                    singleSelectedId = element.GetRowValue<string>(cursor.CurrentFeature, keyFieldName);
                    // A second row makes the selection ambiguous, so the id found first is
                    // dropped.
                    if (cursor.GetNext())
                    {
                        singleSelectedId = null;
                    }
                }
            }
            // The filter is released only after the cursor has been disposed.
            filter.ReleaseComObject();

            return singleSelectedId;
        }
    }
}
