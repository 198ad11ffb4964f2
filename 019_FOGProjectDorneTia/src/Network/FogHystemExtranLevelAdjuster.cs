/*
 * Copies manhole bottom levels onto the ends of the selected pipes in three passes. Pass one reads
 * the selected pipes and collects every from- and to-manhole id into a dictionary, with NaN as a
 * placeholder. Pass two scans all manholes and fills in levels for the collected ids. Pass three
 * rewrites each selected pipe end that is not measured and recalculates the slope. One progress
 * dialog spans all passes and is closed in the finally block. The command result reports how many
 * pipes were rewritten.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.Network;

namespace FOG.Project.DorneTia.Network
{
    /// <summary>
    /// Sealed adjuster that overrides only the pipe-to-manhole level adjustment of
    /// FogLevelAdjuster.
    /// </summary>
    internal sealed class FogHystemExtranLevelAdjuster : FogLevelAdjuster
    {
        public FogHystemExtranLevelAdjuster(IFogExtension extension) : base(extension)
        {
        }

        /// <summary>
        /// Exceptions are caught and added to the result as messages rather than thrown. Success is
        /// set only when at least one pipe row was rewritten.
        /// </summary>
        public override ICommandResult AdjustPipeLevelsToManholeLevels(string caption)
        {
            var result = new FogCommandResult() { CommandName = caption };

            var progress = new FOGProgressDialogManager();
            progress.Init(Project.OwnerHWnd.Handle.ToInt32(), caption);
            progress.Message = Resources.MESSAGE_PREPARING;
            try
            {
                var structure = Project.Structure;

                // NOTE: this query provider is going to be used for search cursor by pipes:
                var pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                var pipesLayer = pipes.ESRIFeatureLayer;
                var pipeIdField = pipes.Fields.IDField;
                // And these two fields are also used later:
                var pipeManholeIdFrom = pipes.Fields[StructureConstants.Pipes.FROM_MANHOLE_ID];
                var pipeManholeIdTo = pipes.Fields[StructureConstants.Pipes.TO_MANHOLE_ID];
                string queryFields = FOGCursor.MakeFieldsList(pipes, true, false, pipeManholeIdFrom.InternalName, pipeManholeIdTo.InternalName);
                IQueryFilter pipesQueryFilter = GdbUtils.CreateQueryFilter(queryFields, string.Empty);

                // NOTE: this query provider is going to be used for search cursor by manholes:
                var manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                var manholeIdField = manholes.Fields.IDField;
                // And these two fields are also used later:
                var manholeLevelField = manholes.Fields[structure.Network.ModelBottomLevelFieldName];
                var manholeInvertStatusField = manholes.Fields[structure.Network.ModelBottomStatusFieldName];
                string manholesQueryFields = FOGCursor.MakeFieldsList(manholes, true, false, manholeIdField.InternalName, manholeLevelField.InternalName, manholeInvertStatusField.InternalName);
                IQueryFilter manholesQueryFilter = GdbUtils.CreateQueryFilter(manholesQueryFields, string.Empty);

                // Each manhole is one step of pass two, and each selected pipe is a step in both
                // pass one and pass three. For example, 500 manholes and 40 selected pipes give a
                // range of 580.
                progress.MaxRange = manholes.FeatureCount + 2 * GetFeatureCount(pipesLayer, pipesQueryFilter, true);

                // Step 1. Create table of level values for manholes
                progress.Message = Resources.MESSAGE_PIPE_PROCESSING;
                // NOTE: this dictionary store values from end point of pipes (i.e. from and to)
                var allManholesUnderExistingPipes = new System.Collections.Generic.Dictionary<string, double>();
                using (var cursor = FOGCursor.MakeSearchCursor(pipesLayer, pipesQueryFilter, true, CursorOptions.UseSelection))
                {
                    foreach (var feature in cursor.Features)
                    {
                        string fromId = (string)feature.GetRowValue(pipeManholeIdFrom.ESRIIndex);
                        string toId = (string)feature.GetRowValue(pipeManholeIdTo.ESRIIndex);
                        // Several pipes can share a manhole, and Dictionary.Add throws on a
                        // repeated key, so ids already present are skipped. Null ids are skipped
                        // because they cannot be dictionary keys.
                        if (fromId != null && !allManholesUnderExistingPipes.ContainsKey(fromId))
                        {
                            allManholesUnderExistingPipes.Add(fromId, double.NaN);
                        }

                        if (toId != null && !allManholesUnderExistingPipes.ContainsKey(toId))
                        {
                            allManholesUnderExistingPipes.Add(toId, double.NaN);
                        }

                        StepIfNotCanceled(progress);
                    }
                }

                // Released as soon as pass one ends, because the variable is reassigned to a new
                // filter for pass three.
                CommonUtils.ReleaseComObject(pipesQueryFilter);

                // Step 2. Scan and fill values for manholes
                progress.Message = Resources.MESSAGE_MANHOLE_PROCESSING;
                // Unlike the pipe passes, this cursor does not use the selection, so every manhole
                // is visited. Only ids gathered in pass one are looked up.
                using (var cursor = FOGCursor.MakeSearchCursor(manholes.ESRIFeatureClass, manholesQueryFilter, true))
                {
                    foreach (var feature in cursor.Features)
                    {
                        string id = (string)feature.GetRowValue(manholeIdField.ESRIIndex);
                        if (id != null && allManholesUnderExistingPipes.ContainsKey(id))
                        {
                            var status = FogValuesConverter.ToMeasurementType(feature.GetRowValue(manholeInvertStatusField.ESRIIndex));
                            double value = FogValuesConverter.ToDouble(feature.GetRowValue(manholeLevelField.ESRIIndex));
                            // A level is accepted only when its status is set and the converted
                            // value is not double.MinValue. Otherwise the entry keeps its NaN.
                            if (status != fogMeasurementTypes.fogNotSet && value != double.MinValue)
                            {
                                allManholesUnderExistingPipes[id] = value;
                            }
                        }
                        StepIfNotCanceled(progress);
                    }
                }

                CommonUtils.ReleaseComObject(manholesQueryFilter);

                // Step 3. Update pipes from manholes' levels dictionary
                progress.Message = Resources.MESSAGE_PIPE_PROCESSING;
                var fromLevels = pipes.Fields[StructureConstants.Pipes.FROM_LEVEL];
                var toLevels = pipes.Fields[StructureConstants.Pipes.TO_LEVEL];
                var fromLevelStatus = pipes.Fields[StructureConstants.Pipes.FROM_STATUS];
                var toLevelStatus = pipes.Fields[StructureConstants.Pipes.TO_STATUS];
                var slopes = pipes.Fields[StructureConstants.Pipes.SLOPE];
                var lengths = pipes.Fields[StructureConstants.Pipes.LENGTH];
                // The update cursor also fetches the end levels, the statuses, the slope and the
                // length, because every one of them is read or written below.
                queryFields = FOGCursor.MakeFieldsList(pipes, true, false, pipeManholeIdFrom.InternalName, pipeManholeIdTo.InternalName, fromLevels.InternalName, toLevels.InternalName, fromLevelStatus.InternalName, toLevelStatus.InternalName, slopes.InternalName, lengths.InternalName);
                int updatedPipes = 0;
                pipesQueryFilter = GdbUtils.CreateQueryFilter(queryFields, string.Empty);
                using (var cursor = FOGCursor.MakeUpdateCursor(pipesLayer, pipesQueryFilter, CursorOptions.UseSelection))
                {
                    foreach (var feature in cursor.Features)
                    {
                        string fromId = (string)feature.GetRowValue(pipeManholeIdFrom.ESRIIndex);
                        string toId = (string)feature.GetRowValue(pipeManholeIdTo.ESRIIndex);
                        bool changed = false;
                        var fromLevelSt = FogValuesConverter.ToMeasurementType(feature.GetRowValue(fromLevelStatus.ESRIIndex));

                        // Measured ends are never overwritten. Any other end either gets the
                        // manhole level with an interpolated status, or gets status not set when
                        // no level is known; in that case the stored level value itself is left as
                        // it was.
                        if (fromLevelSt != fogMeasurementTypes.fogMeasured)
                        {
                            if (fromId != null && allManholesUnderExistingPipes.TryGetValue(fromId, out var val) && !double.IsNaN(val))
                            {
                                feature.SetRowValue(fromLevels.ESRIIndex, val);
                                feature.SetRowValue(fromLevelStatus.ESRIIndex, fogMeasurementTypes.fogInterpolated);
                            }
                            else
                            {
                                feature.SetRowValue(fromLevelStatus.ESRIIndex, fogMeasurementTypes.fogNotSet);
                            }
                            // Set for every end that is not measured, even when only its status
                            // was reset, so the slope is recalculated and the row is saved.
                            changed = true;
                        }

                        var toLevelSt = FogValuesConverter.ToMeasurementType(feature.GetRowValue(toLevelStatus.ESRIIndex));

                        if (toLevelSt != fogMeasurementTypes.fogMeasured)
                        {
                            if (toId != null && allManholesUnderExistingPipes.TryGetValue(toId, out var val) && !double.IsNaN(val))
                            {
                                feature.SetRowValue(toLevels.ESRIIndex, val);
                                feature.SetRowValue(toLevelStatus.ESRIIndex, fogMeasurementTypes.fogInterpolated);
                            }
                            else
                            {
                                feature.SetRowValue(toLevelStatus.ESRIIndex, fogMeasurementTypes.fogNotSet);
                            }
                            changed = true;
                        }

                        if (changed)
                        {
                            // Empty level or length values convert to 0. For example, a pipe whose
                            // to level is unset is given a to level of 0 in the slope calculation.
                            double wl = FogValuesConverter.ToDouble(feature.GetRowValue(fromLevels.ESRIIndex), 0);
                            double wtl = FogValuesConverter.ToDouble(feature.GetRowValue(toLevels.ESRIIndex), 0);
                            double length = FogValuesConverter.ToDouble(feature.GetRowValue(lengths.ESRIIndex), 0);

                            double slope = pipes.Structure.Network.CalculateSlopeInFormattedUnits(wl, wtl, length);

                            feature.SetRowValue(slopes.ESRIIndex, slope);

                            updatedPipes++;

                            // Rows are written and counted only when an end changed. A pipe with
                            // both ends measured keeps its stored slope and is not included in
                            // updatedPipes.
                            cursor.UpdateCurrent();
                        }

                        StepIfNotCanceled(progress);
                    }
                }
                CommonUtils.ReleaseComObject(pipesQueryFilter);

                // The count is concatenated in front of the resource text. For example, 12
                // rewritten pipes produce a message that starts with "12".
                result.AddIfNotReported(updatedPipes + Resources.ITEMS_WERE_PROCESSED, false);

                // With zero rewritten pipes, Success is left as the result was constructed.
                if (updatedPipes > 0)
                {
                    result.Success = true;
                }
            }
            catch (System.Exception e)
            {
                result.AddIfNotReported(e.Message, true);
            }
            finally
            {
                // Closing the dialog in finally keeps it from staying open when any pass throws.
                progress.Close();
            }

            return result;
        }
    }
}
