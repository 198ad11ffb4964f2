/*
 * Turns a map selection into a single feature of the named group and sets that feature's key as
 * the target value. It projects a copy of the selection into the element's spatial reference and
 * searches for features that intersect it. A target is set only when exactly one feature matches.
 * For pipes, only rows whose TYPE is null or 1 are searched, and a lone pipe with demand not
 * allowed produces a message instead of a target. Both the filter and the projected geometry are
 * released before the result is returned.
 */
using FOG.Common.ArcGisSystem;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Properties;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Project.Objects;

namespace FOG.Project.FOG4Epanet.Catchment.Consumers
{
    internal class EpanetConsumerMapSelectionProcessor : FogObjectMapSelectionProcessor
    {
        protected override IFogObjectMapSelectionProcessorResult DoProcessMapSelection(
            IFogObjectMapSelectionDefinition selectionDefinition)
        {
            var result = new FogObjectMapSelectionProcessorResult();
            var consumerElement = Structure[selectionDefinition.GroupName];
            var pipeFeatureClass = consumerElement.ESRIFeatureClass;
            // The selection is copied before projecting, so the caller's geometry keeps its own
            // spatial reference.
            var selection = GeometryUtils.Project(
                GeometryUtils.CreateCopy(selectionDefinition.Selection),
                consumerElement.ESRISpatialReference);
            var spatialfilter = GdbUtils.CreateSpatialFilter(
                string.Empty,
                string.Empty,
                selection,
                pipeFeatureClass.ShapeFieldName,
                esriSpatialRelEnum.esriSpatialRelIntersects);
            var isPipe = selectionDefinition.GroupName == StructureConstants.Pipes.ELEMENT_NAME;
            if (isPipe)
            {
                // Pipes are limited to rows whose TYPE is null or 1; other groups use no where
                // clause.
                spatialfilter.WhereClause = FogQueryConstructor.FieldIsNullOrEquals(
                    consumerElement,
                    StructureConstants.Pipes.TYPE,
                    1);
            }
            using (var cursor = FOGCursor.MakeSearchCursor(
                       pipeFeatureClass,
                       spatialfilter,
                       true))
            {
                // Zero matches leave the result empty, with neither a target nor a message.
                if (cursor.GetNext())
                {
                    var group = Structure.ObjectGroupFactory.GetGroup(selectionDefinition.GroupName);
                    // The group's key field is used when the factory knows the group; otherwise
                    // the element's face ID field is used.
                    var fieldName = group != null ? group.KeyField : consumerElement.Fields.FaceIDFieldName;
                    var faceID = consumerElement.GetRowValue<string>(cursor.CurrentFeature, fieldName);
                    bool? demandAllowed = null;
                    if (isPipe)
                    {
                        demandAllowed = consumerElement.GetNullableRowValue<bool>(
                            cursor.CurrentFeature,
                            EpanetStructureConstants.Pipes.DEMAND_ALLOWED);
                    }
                    // A second match means the selection is ambiguous, so no target is set.
                    if (!cursor.GetNext())
                    {
                        // A null flag, which covers every non-pipe group and pipes with an empty
                        // field, counts as allowed; only an explicit false blocks the pipe.
                        if (demandAllowed != null &&
                            !demandAllowed.Value)
                        {
                            result.Message = string.Format(
                                Resources.PIPE_IS_NOT_DEMAND_ALLOWED_TEMPLATE,
                                faceID);
                        }
                        else
                        {
                            SetTargetValue(faceID);
                        }
                    }
                }
            }
            CommonUtils.ReleaseComObjects(spatialfilter, selection);
            return result;
        }
    }
}
