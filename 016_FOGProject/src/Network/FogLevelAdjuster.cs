/*
 * Recomputes elevation attributes in the manhole and pipe layers: manhole levels from a terrain
 * raster, from each other plus or minus a height, or from connected pipe ends, and pipe-end levels
 * from manhole bottom levels. Each command walks the layer selection, usually with a query that
 * skips rows whose relevant status is measured, writes values with a calculated status through an
 * update cursor and reports the count on a FogCommandResult. Multi-pass commands carry levels
 * keyed by object id or by manhole id from search passes to the update pass. Exceptions, including
 * user cancellation, become error messages on the result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.ProgressBars;
using FOG.Common.Properties;
using FOG.Common.Terrain;
using FOG.Interfaces;

namespace FOG.Project.Network
{
    /// <summary>
    /// Adjusts manhole and pipe levels
    /// </summary>
    public class FogLevelAdjuster : IAdjustLevels
    {
        /// <summary>
        /// Kept for the Project property, which reaches the project repository through it; the
        /// constructor also reads its Application once.
        /// </summary>
        protected readonly IFogExtension m_extension;
        /// <summary>
        /// Built once in the constructor; the terrain commands read its default map's spatial
        /// reference when they create the raster grid.
        /// </summary>
        protected readonly ApplicationContext m_appContext;

        public FogLevelAdjuster(IFogExtension extension)
        {
            m_extension = extension;
            m_appContext = new ApplicationContext(m_extension.Application);
        }

        /// <summary>
        /// Text carried by the OperationAbortedException that StepIfNotCanceled throws when the
        /// dialog reports a stop; the commands' catch blocks put it on the result as an error.
        /// </summary>
        protected static string Canceled { get { return Resources.CANCELED_BY_USER; } }

        /// <summary>
        /// Read through the repository on every access rather than stored, so each command works on
        /// whichever project is current when it runs.
        /// </summary>
        protected ICalveNia Project
        {
            get { return m_extension.ProjectRepository.CurrentProject; }
        }

        #region IAdjustLevels impl

        /// <summary>
        /// Sets each selected manhole's top level to the terrain height at its point. With no
        /// raster layer it returns an unsuccessful result carrying a warning and opens no progress
        /// bar. Otherwise a search pass samples ground levels, then an update pass writes them,
        /// skipping rows with no shape, no id or an id from CollectExcludedManholeIds. Success is
        /// set only when at least one row was rewritten.
        /// </summary>
        public ICommandResult AdjustManholeTopLevelToGroundLevel(string caption)
        {
            var result = new FogCommandResult() { CommandName = caption };
            var structure = Project.Structure;

            var rasterLayer = structure.RasterLayer;
            if (rasterLayer == null)
            {
                // The warning joins the command's warning text and the missing-terrain reason in
                // the form "command: reason".
                result.AddIfNotReported(string.Format("{0}: {1}",
                                                      Resources.WARNING_COMMAND_TOP_MANHOLE_TO_GROUND_LEVEL,
                                                      Resources.WARNING_NO_TERRAIN_LEVEL_IN_MODEL));
                return result;
            }

            // The using block disposes the progress bar even when a pass throws; its owner is the
            // project window handle converted to a 32-bit integer.
            using (var progressor = new ArcMapProgressDialogProgressBar(Project.OwnerHWnd.Handle.ToInt32()))
            {
                try
                {
                    var manholeTable = structure[StructureConstants.Manholes.ELEMENT_NAME];
                    var manholeFeatureLayer = manholeTable.ESRIFeatureLayer;
                    var idField = manholeTable.Fields.IDField;
                    // Level and status field names come from the structure's network settings
                    // rather than fixed constants.
                    var topLevelField = manholeTable.Fields[structure.Network.ModelTopLevelFieldName];
                    var topStatusField = manholeTable.Fields[structure.Network.ModelTopStatusFieldName];
                    var fieldsToSelect = FOGCursor.MakeFieldsList(manholeTable, true, true,
                                                                  idField.InternalName,
                                                                  topLevelField.InternalName, topStatusField.InternalName);
                    // The D format writes the enum member as its underlying integer, so the clause
                    // has the form field<>n and rows whose top status is measured never reach the
                    // count, the terrain pass or the update pass.
                    var where = string.Format("{0}<>{1:D}",
                                              topStatusField.ESRIName, fogMeasurementTypes.fogMeasured);
                    // One filter drives the progress count, the terrain search pass and the update
                    // pass, so all three see the same rows. The range is three steps per counted
                    // manhole: the search pass and the update pass each step once per row, and the
                    // terrain calculator is handed the same progressor.
                    var queryFilter = FOG.Common.GdbUtils.CreateQueryFilter(fieldsToSelect, where);

                    // prepare progress
                    progressor.Initialize(caption,
                                          3 * GetFeatureCount(manholeFeatureLayer, queryFilter, true));

                    // GridTerrain receives the map's spatial reference;
                    // CalculateManholeTerrainLevels projects each point into the raster's
                    // reference before sampling.
                    var spatialRef = m_appContext.DefaultMapContext.Map.SpatialReference;
                    ITerrainCalculator gridAnalyzer = new GridTerrain(rasterLayer, spatialRef);
                    //First pass - evaluate terrain levels
                    var manholeLevels = CalculateManholeTerrainLevels(queryFilter, true,
                                                                      gridAnalyzer, progressor);


                    //Second pass - write terrain levels back to top levels
                    var excludedManholeIds = CollectExcludedManholeIds();
                    // Reuses the filter and the layer selection, so the rows visited match those
                    // sampled; the excluded set gathered just above is empty in this class, so no
                    // row is skipped on that ground here.
                    using (var fogCursor = FOGCursor.MakeUpdateCursor(manholeFeatureLayer, queryFilter, CursorOptions.UseSelection))
                    {
                        int adjustedCount = 0;
                        foreach (var feature in fogCursor.Features)
                        {
                            progressor.Step();
                            // Rows with no shape were not sampled, so they are passed over; they
                            // still use one progress step because Step runs first.
                            if (FOG.Common.GeometryUtils.IsNullOrEmpty(feature.Shape))
                                continue;

                            // The as cast gives null for a non-string value, which the next test
                            // treats like a missing id.
                            var id = GdbUtils.GetRowValue(feature, idField.ESRIIndex) as string;
                            if (string.IsNullOrEmpty(id) || excludedManholeIds.Contains(id))
                                continue;

                            // double.MaxValue is passed as the second argument; a stored level
                            // that comes back as double.MaxValue cannot equal any sampled ground
                            // level, so such a row is rewritten.
                            var topLevel = FogValuesConverter.ToDouble(GdbUtils.GetRowValue(feature, topLevelField.ESRIIndex),
                                                                       double.MaxValue);
                            var topStatus = FogValuesConverter.ToMeasurementType(GdbUtils.GetRowValue(feature, topStatusField.ESRIIndex));
                            double groundLevel;

                            // Looks up by object id, the key CalculateManholeTerrainLevels used; a
                            // manhole whose sample was NaN has no entry and is left unchanged and
                            // uncounted.
                            if (manholeLevels.TryGetValue(feature.OID, out groundLevel))
                            {
                                // A row is rewritten when the rounded ground level differs exactly
                                // from the stored top, or when the status is not measured even if
                                // the values match. Example: stored 10.50 calculated, ground
                                // 10.50, skipped; stored 10.50 not measured, rewritten to 10.50
                                // with calculated status.
                                if ((topLevel != groundLevel) || (topStatus == fogMeasurementTypes.fogNotMeasured))
                                {
                                    GdbUtils.SetRowValue(feature, topLevelField.ESRIIndex, groundLevel);
                                    GdbUtils.SetRowValue(feature, topStatusField.ESRIIndex, fogMeasurementTypes.fogCalculated);
                                    // Called once after both values are set, so the level and its
                                    // status go through the cursor together for this row.
                                    fogCursor.UpdateCurrent();
                                    adjustedCount++;
                                }
                            }
                        }
                        //Report results
                        result.AddIfNotReported(adjustedCount.ToString(CultureInfo.InvariantCulture) + Resources.ITEMS_WERE_PROCESSED);
                        // With nothing changed the count message is still added, but Success stays
                        // false.
                        if (adjustedCount > 0) result.Success = true;
                    }

                    CommonUtils.ReleaseComObject(queryFilter);
                }
                catch (Exception e)
                {
                    // Any exception, such as a missing field or a cursor failure, is added as a
                    // message with the true flag and the method still returns the result normally.
                    result.AddIfNotReported(e.Message, true);
                }
            }
            return result;
        }

        /// <summary>
        /// Sets each selected manhole's bottom level to the sampled ground level minus height,
        /// using the same two passes as the top-level command but reading and writing through the
        /// element's typed accessors by field name. Unlike that command it does not consult
        /// CollectExcludedManholeIds, and its missing-raster warning carries only the reason text.
        /// </summary>
        public virtual ICommandResult AdjustManholeBottomLevelToGroundLevel
            (string caption, double height)
        {
            var result = new FogCommandResult() { CommandName = caption };
            var structure = Project.Structure;

            var rasterLayer = structure.RasterLayer;
            if (rasterLayer == null)
            {
                result.AddIfNotReported(Resources.WARNING_NO_TERRAIN_LEVEL_IN_MODEL);
                return result;
            }

            using (var progressor = new ArcMapProgressDialogProgressBar(Project.OwnerHWnd.Handle.ToInt32()))
            {
                try
                {
                    var manholeTable = structure[StructureConstants.Manholes.ELEMENT_NAME];
                    var manholeFeatureLayer = manholeTable.ESRIFeatureLayer;
                    var idField = manholeTable.Fields.IDField;
                    var bottomLevelField = manholeTable.Fields[structure.Network.ModelBottomLevelFieldName];
                    var bottomStatusField = manholeTable.Fields[structure.Network.ModelBottomStatusFieldName];
                    // The field list is built with FogQueryConstructor here rather than FOGCursor,
                    // with the same flag values as the top-level command.
                    var fieldsToSelect = FogQueryConstructor.MakeFieldsList(manholeTable, true, true,
                                                        idField.InternalName,
                                                        bottomLevelField.InternalName, bottomStatusField.InternalName);
                    // The filter is on bottom status, so rows with a measured bottom level enter
                    // neither the sampling pass nor the update pass.
                    var where = string.Format("{0}<>{1:D}",
                                              bottomStatusField.ESRIName, fogMeasurementTypes.fogMeasured);
                    var queryFilter = GdbUtils.CreateQueryFilter(fieldsToSelect, where);

                    // prepare progress
                    progressor.Initialize(caption,
                                          3 * GetFeatureCount(manholeFeatureLayer, queryFilter, true));

                    var spatialRef = m_appContext.DefaultMapContext.Map.SpatialReference;
                    ITerrainCalculator gridAnalyzer = new FOG.Common.Terrain.GridTerrain(rasterLayer, spatialRef);
                    //First pass - evaluate terrain levels
                    var manholeLevels = CalculateManholeTerrainLevels(queryFilter, true,
                                                                      gridAnalyzer, progressor);


                    //Second pass - write terrain levels back to bottom levels
                    using (var fogCursor = FOGCursor.MakeUpdateCursor(manholeFeatureLayer, queryFilter,
                                                                      CursorOptions.UseSelection))
                    {
                        int adjustedCount = 0;
                        foreach (var feature in fogCursor.Features)
                        {
                            progressor.Step();
                            // The id is read before the shape test so that both skip conditions
                            // are checked together after the step.
                            var id = manholeTable.GetRowValue<string>(feature, idField.InternalName);
                            if (FOG.Common.GeometryUtils.IsNullOrEmpty(feature.Shape) || string.IsNullOrEmpty(id))
                                continue;

                            // A null bottom level becomes double.MaxValue and a null status
                            // becomes not measured, so either one makes the row qualify for
                            // rewriting below.
                            double bottomLevel = manholeTable.GetNullableRowValue<double>(feature, structure.Network.ModelBottomLevelFieldName) ?? double.MaxValue;
                            var bottomStatus = manholeTable.GetNullableRowValue<fogMeasurementTypes>(
                                feature, structure.Network.ModelBottomStatusFieldName) ?? fogMeasurementTypes.fogNotMeasured;

                            double groundLevel;

                            if (manholeLevels.TryGetValue(feature.OID, out groundLevel))
                            {
                                // The target is ground minus height, not rounded again here.
                                // Example: ground 12.40, height 2.5 gives 9.9; stored 9.9
                                // calculated is skipped; stored 9.7 is set to 9.9 with calculated
                                // status.
                                if ((bottomLevel != groundLevel - height) || (bottomStatus == fogMeasurementTypes.fogNotMeasured))
                                {
                                    manholeTable.SetRowValue(feature, structure.Network.ModelBottomLevelFieldName, groundLevel - height);
                                    manholeTable.SetRowValue(feature, structure.Network.ModelBottomStatusFieldName, fogMeasurementTypes.fogCalculated);
                                    fogCursor.UpdateCurrent();
                                    adjustedCount++;
                                }
                            }
                        }
                        //Report results
                        result.AddIfNotReported(adjustedCount.ToString(CultureInfo.InvariantCulture) + Resources.ITEMS_WERE_PROCESSED);
                        if (adjustedCount > 0) result.Success = true;
                    }

                    CommonUtils.ReleaseComObject(queryFilter);
                }
                catch (Exception e)
                {
                    result.AddIfNotReported(e.Message, true);
                }
            }
            return result;
        }

        /// <summary>
        /// Sets each selected manhole's top level to its bottom level plus height, rounded to the
        /// project's network level precision. A FOGProgressDialogManager shows progress and is
        /// closed in the outer finally on success, error or cancel. The filter keeps out rows whose
        /// top status is measured; rows whose bottom level is missing or not measured are counted
        /// as failures and reported with one message.
        /// </summary>
        public virtual ICommandResult AdjustManholeTopLevelToBottomLevel
            (string caption, double height)
        {
            var result = new FogCommandResult() { CommandName = caption };
            var progressDialogManager = new FOGProgressDialogManager();
            progressDialogManager.Init(Project.OwnerHWnd.Handle.ToInt32(), caption);
            // Shown while fields are resolved and rows counted; replaced by the manhole message
            // once the range is known.
            progressDialogManager.Message = Resources.MESSAGE_PREPARING;
            try
            {
                try
                {
                    var structure = Project.Structure;

                    var manholeTable = structure[StructureConstants.Manholes.ELEMENT_NAME];
                    var manholeFeatureLayer = manholeTable.ESRIFeatureLayer;
                    var idField = manholeTable.Fields.IDField;
                    var bottomLevelField = manholeTable.Fields[structure.Network.ModelBottomLevelFieldName];
                    var bottomStatusField = manholeTable.Fields[structure.Network.ModelBottomStatusFieldName];
                    var measuredTopLevelField = manholeTable.Fields[structure.Network.ModelTopLevelFieldName];
                    var measuredTopStatusField = manholeTable.Fields[structure.Network.ModelTopStatusFieldName];
                    // Both levels and both statuses are listed because the bottom values are read
                    // and the top values written on the same row.
                    var fieldsToSelect = FOGCursor.MakeFieldsList(manholeTable, true, false,
                                                        idField.InternalName, measuredTopLevelField.InternalName,
                                                        measuredTopStatusField.InternalName, bottomLevelField.InternalName,
                                                        bottomStatusField.InternalName);
                    var where = string.Format("{0}<>{1:D}",
                                              measuredTopStatusField.ESRIName, fogMeasurementTypes.fogMeasured);
                    var queryFilter = GdbUtils.CreateQueryFilter(fieldsToSelect, where);

                    // One step per selected row passing the filter, matching one StepIfNotCanceled
                    // call per row in the loop below.
                    progressDialogManager.MaxRange = GetFeatureCount(manholeFeatureLayer, queryFilter, true);
                    progressDialogManager.Message = Resources.MESSAGE_MANHOLE_PROCESSING;
                    var excludedManholeIds = CollectExcludedManholeIds();
                    using (var fogCursor = FOGCursor.MakeUpdateCursor(manholeFeatureLayer, queryFilter,
                                                                      CursorOptions.UseSelection))
                    {
                        int adjustedCount = 0;
                        int failedCount = 0;
                        // Read once for all rows; it is the number of decimals handed to
                        // Math.Round.
                        var precision = structure.Extension.Options.ProjectSettings.NetworkLevelPrecision;
                        foreach (var feature in fogCursor.Features)
                        {
                            // Stepping first means every row, skipped or not, advances the bar; a
                            // cancel throws here, leaves the loop and is reported by the catch.
                            StepIfNotCanceled(progressDialogManager);
                            var id = GdbUtils.GetRowValue(feature, idField.ESRIIndex) as string;
                            if (string.IsNullOrEmpty(id) || excludedManholeIds.Contains(id))
                                continue;

                            // NaN is passed as the second argument so that a missing bottom level
                            // can be detected with IsNaN below.
                            var bottomLevel = FogValuesConverter.ToDouble(
                                GdbUtils.GetRowValue(feature, bottomLevelField.ESRIIndex), double.NaN);
                            var bottomStatus = FogValuesConverter.ToMeasurementType(
                                GdbUtils.GetRowValue(feature, bottomStatusField.ESRIIndex));
                            // Only calculated or measured levels are adjusted
                            if (bottomStatus != fogMeasurementTypes.fogNotMeasured && !double.IsNaN(bottomLevel))
                            {
                                // Example: bottom 8.214, height 2.3, precision 2 gives 10.514,
                                // stored as 10.51. Math.Round with a digit count rounds midpoints
                                // to even by default.
                                var newTopLevel = Math.Round(bottomLevel + height, precision);
                                GdbUtils.SetRowValue(feature, measuredTopLevelField.ESRIIndex, newTopLevel);
                                GdbUtils.SetRowValue(feature, measuredTopStatusField.ESRIIndex, fogMeasurementTypes.fogCalculated);
                                fogCursor.UpdateCurrent();
                                adjustedCount++;
                            }
                            else
                                failedCount++;
                        }
                        // Failures are rows whose bottom level is NaN or whose status is not
                        // measured; rows skipped for a missing or excluded id are not counted. One
                        // message is added however many failed.
                        if (failedCount > 0)
                            result.AddIfNotReported(Resources.SOME_BOTTOM_LEVELS_ARE_NULL);
                        result.AddIfNotReported(adjustedCount.ToString(CultureInfo.InvariantCulture) + Resources.ITEMS_WERE_PROCESSED);
                        if (adjustedCount > 0)
                            result.Success = true;
                    }
                }
                catch (Exception e)
                {
                    result.AddIfNotReported(e.Message, true);
                }
            }
            finally
            {
                // Runs after the inner catch, so the dialog closes whether the loop finished,
                // threw or was cancelled.
                progressDialogManager.Close();
            }
            return result;
        }

        /// <summary>
        /// Mirror of AdjustManholeTopLevelToBottomLevel with the roles swapped: sets the bottom
        /// level to the top level minus height, rounded to the network level precision. The filter
        /// keeps out rows whose bottom status is measured, and a row needs a usable top level and a
        /// top status other than not measured to be adjusted.
        /// </summary>
        public virtual ICommandResult AdjustManholeBottomLevelToTopLevel
            (string caption, double height)
        {
            var result = new FogCommandResult() { CommandName = caption };
            var progressDialogManager = new FOGProgressDialogManager();
            progressDialogManager.Init(Project.OwnerHWnd.Handle.ToInt32(), caption);
            progressDialogManager.Message = Resources.MESSAGE_PREPARING;
            try
            {
                try
                {
                    var structure = Project.Structure;

                    var manholeTable = structure[StructureConstants.Manholes.ELEMENT_NAME];
                    var manholeFeatureLayer = manholeTable.ESRIFeatureLayer;
                    var idField = manholeTable.Fields.IDField;
                    var bottomLevelField = manholeTable.Fields[structure.Network.ModelBottomLevelFieldName];
                    var bottomStatusField = manholeTable.Fields[structure.Network.ModelBottomStatusFieldName];
                    var measuredTopLevelField = manholeTable.Fields[structure.Network.ModelTopLevelFieldName];
                    var measuredTopStatusField = manholeTable.Fields[structure.Network.ModelTopStatusFieldName];
                    var fieldsToSelect = FOGCursor.MakeFieldsList(manholeTable, true, false,
                                                        idField.InternalName, measuredTopLevelField.InternalName,
                                                        measuredTopStatusField.InternalName, bottomLevelField.InternalName,
                                                        bottomStatusField.InternalName);
                    var where = string.Format("{0}<>{1:D}",
                                              bottomStatusField.ESRIName, fogMeasurementTypes.fogMeasured);
                    var queryFilter = GdbUtils.CreateQueryFilter(fieldsToSelect, where);

                    progressDialogManager.MaxRange = GetFeatureCount(manholeFeatureLayer, queryFilter, true);
                    progressDialogManager.Message = Resources.MESSAGE_MANHOLE_PROCESSING;
                    var excludedManholeIds = CollectExcludedManholeIds();
                    using (var fogCursor = FOGCursor.MakeUpdateCursor(manholeFeatureLayer, queryFilter,
                                                                      CursorOptions.UseSelection))
                    {
                        int precision = structure.Extension.Options.ProjectSettings.NetworkLevelPrecision;
                        int adjustedCount = 0;
                        int failedCount = 0;
                        foreach (var feature in fogCursor.Features)
                        {
                            StepIfNotCanceled(progressDialogManager);
                            // A direct cast: a null id passes through and is skipped, while a
                            // non-string value throws InvalidCastException, which the catch
                            // reports.
                            var id = (string)GdbUtils.GetRowValue(feature, idField.ESRIIndex);
                            if (string.IsNullOrEmpty(id) || excludedManholeIds.Contains(id))
                                continue;

                            var topLevel = FogValuesConverter.ToDouble(
                                GdbUtils.GetRowValue(feature, measuredTopLevelField.ESRIIndex), double.NaN);
                            var topStatus = FogValuesConverter.ToMeasurementType(
                                GdbUtils.GetRowValue(feature, measuredTopStatusField.ESRIIndex));
                            // Excluded rows and rows with no id were skipped above, so every
                            // remaining row is either adjusted or counted as a failure.
                            if (topStatus != fogMeasurementTypes.fogNotMeasured && !double.IsNaN(topLevel))
                            {
                                // Example: top 10.51, height 2.3, precision 2 gives 8.21.
                                var newBottomLevel = Math.Round(topLevel - height, precision);
                                GdbUtils.SetRowValue(feature, bottomLevelField.ESRIIndex, newBottomLevel);
                                GdbUtils.SetRowValue(feature, bottomStatusField.ESRIIndex,
                                                fogMeasurementTypes.fogCalculated);
                                fogCursor.UpdateCurrent();
                                adjustedCount++;
                            }
                            else
                                failedCount++;
                        }
                        // One message no matter how many rows lacked a usable top level.
                        if (failedCount > 0)
                            result.AddIfNotReported(Resources.SOME_TOP_LEVELS_ARE_NULL);
                        result.AddIfNotReported(adjustedCount.ToString(CultureInfo.InvariantCulture) + Resources.ITEMS_WERE_PROCESSED);
                        if (adjustedCount > 0) result.Success = true;
                    }
                }
                catch (Exception e)
                {
                    result.AddIfNotReported(e.Message, true);
                }
            }
            finally
            {
                progressDialogManager.Close();
            }
            return result;
        }

        /// <summary>
        /// Fills selected manhole bottom levels with the lowest usable level among pipe ends that
        /// name the manhole. CollectSelectedNotMeasuredManholes seeds selected non-measured
        /// manholes with double.MaxValue, CollectPipeLevelsForSelectedManholes lowers those values
        /// by scanning every pipe, and the update pass writes values still below double.MaxValue.
        /// Ids also in CollectExcludedManholeIds get the same value as top level; that set is empty
        /// in this class, so only an override produces top writes.
        /// </summary>
        public virtual ICommandResult AdjustManholeLevelsToPipeLevels(string caption)
        {
            var result = new FogCommandResult() { CommandName = caption };
            var progressDialogManager = new FOGProgressDialogManager();
            progressDialogManager.Init(Project.OwnerHWnd.Handle.ToInt32(), caption);
            progressDialogManager.Message = Resources.MESSAGE_PREPARING;
            try
            {
                try
                {
                    var structure = Project.Structure;

                    var manholeTable = structure[StructureConstants.Manholes.ELEMENT_NAME];
                    var manholeFeatureLayer = manholeTable.ESRIFeatureLayer;
                    var manholeIdField = manholeTable.Fields.IDField;
                    var manholeBottomLevelField = manholeTable.Fields[structure.Network.ModelBottomLevelFieldName];
                    var manholeBottomStatusField = manholeTable.Fields[structure.Network.ModelBottomStatusFieldName];
                    var manholeTopLevelField = manholeTable.Fields[structure.Network.ModelTopLevelFieldName];
                    var manholeTopStatusField = manholeTable.Fields[structure.Network.ModelTopStatusFieldName];
                    var manholeFieldsToSearch = FOGCursor.MakeFieldsList(manholeTable, true, false,
                                                                              manholeIdField.InternalName,
                                                                              manholeTopLevelField.InternalName,
                                                                              manholeTopStatusField.InternalName,
                                                                              manholeBottomLevelField.InternalName,
                                                                              manholeBottomStatusField.InternalName);
                    var where = string.Format("{0}<>{1:D}",
                                              manholeBottomStatusField.ESRIName, fogMeasurementTypes.fogMeasured);
                    var manholeQueryFilter = GdbUtils.CreateQueryFilter(manholeFieldsToSearch, where);

                    // Range is every pipe in the class, since the pipe scan steps once per pipe
                    // with no selection, plus the filtered selected manholes, since the write loop
                    // steps once per row.
                    progressDialogManager.MaxRange = Project.Structure[StructureConstants.Pipes.ELEMENT_NAME].FeatureCount
                                                     + GetFeatureCount(manholeFeatureLayer, manholeQueryFilter, true);
                    progressDialogManager.Message = Resources.MESSAGE_MANHOLE_PROCESSING;
                    // The set decides which manholes also receive the top level below; it is not
                    // used to skip any row here.
                    var selectedManholeIdsList = CollectExcludedManholeIds();
                    // Keys are ids of selected manholes with a non-measured bottom status; each
                    // value starts at double.MaxValue.
                    var pipeManholeThatNeedsLevelIDs = CollectSelectedNotMeasuredManholes();
                    //Get pipe levels corresponding to manholes
                    progressDialogManager.Message = Resources.MESSAGE_PIPE_PROCESSING;
                    // Updates the dictionary in place, so the update pass reads the minimum pipe
                    // level gathered for each id.
                    CollectPipeLevelsForSelectedManholes(pipeManholeThatNeedsLevelIDs, progressDialogManager);
                    //Write identified pipe levels to the manholes
                    progressDialogManager.Message = Resources.MESSAGE_MANHOLE_PROCESSING;
                    using (var fogCursor = FOGCursor.MakeUpdateCursor(manholeFeatureLayer,
                                                                           manholeQueryFilter,
                                                                           CursorOptions.UseSelection))
                    {
                        int adjustedCount = 0;
                        foreach (var manholeFeature in fogCursor.Features)
                        {
                            var id = (string)GdbUtils.GetRowValue(manholeFeature, manholeIdField.ESRIIndex);
                            double pipeLevel;
                            // double.MaxValue means no pipe end supplied a usable level, so the
                            // manhole is left unchanged and uncounted.
                            if (id != null && pipeManholeThatNeedsLevelIDs.TryGetValue(id, out pipeLevel) && pipeLevel != double.MaxValue)
                            {
                                //Write level
                                GdbUtils.SetRowValue(manholeFeature, manholeBottomLevelField.ESRIIndex, pipeLevel);
                                GdbUtils.SetRowValue(manholeFeature, manholeBottomStatusField.ESRIIndex, fogMeasurementTypes.fogCalculated);

                                // Top level is set to the same pipe level as the bottom, with
                                // calculated status, only for ids in the set returned by
                                // CollectExcludedManholeIds.
                                if (selectedManholeIdsList.Contains(id))
                                {
                                    GdbUtils.SetRowValue(manholeFeature, manholeTopLevelField.ESRIIndex, pipeLevel);
                                    GdbUtils.SetRowValue(manholeFeature, manholeTopStatusField.ESRIIndex, fogMeasurementTypes.fogCalculated);
                                }

                                fogCursor.UpdateCurrent();
                                adjustedCount++;
                            }
                            // Step comes after the write here, so when a cancel is detected the
                            // current row's UpdateCurrent has already run.
                            StepIfNotCanceled(progressDialogManager);
                        }
                        result.AddIfNotReported(adjustedCount.ToString(CultureInfo.InvariantCulture) + Resources.ITEMS_WERE_PROCESSED);
                        if (adjustedCount > 0) result.Success = true;
                    }
                }
                catch (Exception e)
                {
                    result.AddIfNotReported(e.Message, true);
                }
            }
            finally
            {
                progressDialogManager.Close();
            }
            return result;
        }

        /// <summary>
        /// Copies manhole bottom levels onto the from and to levels of selected pipes in three
        /// passes. Pass one gathers the ids at both ends of selected pipes, each mapped to NaN.
        /// Pass two scans every manhole in the feature class and stores the bottom level for those
        /// ids when usable. Pass three updates each pipe end whose status is not measured. Its
        /// filters carry no where clause, so the measured check is made per end inside the loop.
        /// </summary>
        public virtual ICommandResult AdjustPipeLevelsToManholeLevels(string caption)
        {
            var result = new FogCommandResult() { CommandName = caption };
            var progressDialogManager = new FOGProgressDialogManager();
            progressDialogManager.Init(Project.OwnerHWnd.Handle.ToInt32(), caption);
            progressDialogManager.Message = Resources.MESSAGE_PREPARING;
            try
            {
                try
                {
                    // prepare progress dialog by calculating the number of objects to be processed
                    var project = Project;
                    var structure = project.Structure;
                    var pipeTable = structure[StructureConstants.Pipes.ELEMENT_NAME];
                    var pipeFeatureLayer = pipeTable.ESRIFeatureLayer;
                    var pipeFromIdField = pipeTable.Fields[StructureConstants.Pipes.FROM_MANHOLE_ID];
                    var pipeToIdField = pipeTable.Fields[StructureConstants.Pipes.TO_MANHOLE_ID];
                    var pipeFieldsToUpdate = FOGCursor.MakeFieldsList(pipeTable, true, false,
                                                                           pipeFromIdField.InternalName, pipeToIdField.InternalName);
                    var pipeQueryFilter = GdbUtils.CreateQueryFilter(pipeFieldsToUpdate, string.Empty);
                    var manholeTable = project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                    var manholeIdField = manholeTable.Fields.IDField;
                    var manholeLevelField = manholeTable.Fields[structure.Network.ModelBottomLevelFieldName];
                    var manholeStatusField = manholeTable.Fields[structure.Network.ModelBottomStatusFieldName];
                    var manholeFieldsToSearch = FOGCursor.MakeFieldsList(manholeTable, true, false,
                                                                             manholeIdField.InternalName,
                                                                             manholeLevelField.InternalName,
                                                                             manholeStatusField.InternalName);
                    var manholeQueryFilter = GdbUtils.CreateQueryFilter(manholeFieldsToSearch, string.Empty);

                    // Pass two steps once per manhole in the class and passes one and three once
                    // per selected pipe. With an empty where clause GetFeatureCount returns the
                    // selected count directly.
                    progressDialogManager.MaxRange = manholeTable.FeatureCount + 2 * GetFeatureCount(pipeFeatureLayer, pipeQueryFilter, true);
                    progressDialogManager.Message = Resources.MESSAGE_PIPE_PROCESSING;
                    //First pass - collect ids of manholes for which the level needs to be calculated
                    var manholesWithNoLevels = new Dictionary<string, double>();
                    // Keys are the string ids found at either pipe end; NaN marks that no level
                    // has been found yet.
                    using (var cursor = FOGCursor.MakeSearchCursor(pipeFeatureLayer,
                                                                        pipeQueryFilter,
                                                                        true,
                                                                        CursorOptions.UseSelection))
                    {
                        foreach (var pipeFeature in cursor.Features)
                        {
                            var fromManholeId = (string)GdbUtils.GetRowValue(pipeFeature, pipeFromIdField.ESRIIndex);
                            var toManholeId = (string)GdbUtils.GetRowValue(pipeFeature, pipeToIdField.ESRIIndex);
                            // Pipes share manholes, so the ContainsKey check keeps Dictionary.Add
                            // from throwing on a repeated id.
                            if (fromManholeId != null && !manholesWithNoLevels.ContainsKey(fromManholeId))
                                manholesWithNoLevels.Add(fromManholeId, double.NaN);
                            if (toManholeId != null && !manholesWithNoLevels.ContainsKey(toManholeId))
                                manholesWithNoLevels.Add(toManholeId, double.NaN);
                            StepIfNotCanceled(progressDialogManager);
                        }
                    }
                    CommonUtils.ReleaseComObject(pipeQueryFilter);

                    //Second pass - get manholes' levels corresponding to pipes
                    progressDialogManager.Message = Resources.MESSAGE_MANHOLE_PROCESSING;
                    // Reads the feature class with no selection option, so a pipe's end manhole is
                    // found even when the manhole itself is not selected.
                    using (var cursor = FOGCursor.MakeSearchCursor(manholeTable.ESRIFeatureClass,
                                                                                    manholeQueryFilter,
                                                                                    true))
                    {
                        foreach (var manholeFeature in cursor.Features)
                        {
                            var id = (string)GdbUtils.GetRowValue(manholeFeature, manholeIdField.ESRIIndex);
                            // Only manholes named by selected pipes are examined; every other
                            // manhole just advances the bar.
                            if (id != null && manholesWithNoLevels.ContainsKey(id))
                            {
                                var status = FogValuesConverter.ToMeasurementType(
                                    GdbUtils.GetRowValue(manholeFeature, manholeStatusField.ESRIIndex));
                                // The level is stored only when the status is not not-measured and
                                // the converted value is not double.MinValue; otherwise the entry
                                // stays NaN.
                                var level = FogValuesConverter.ToDouble(
                                    GdbUtils.GetRowValue(manholeFeature, manholeLevelField.ESRIIndex));
                                if (status != fogMeasurementTypes.fogNotMeasured && level != double.MinValue)
                                    manholesWithNoLevels[id] = level;
                            }
                            StepIfNotCanceled(progressDialogManager);
                        }
                    }
                    CommonUtils.ReleaseComObject(manholeQueryFilter);
                    //Third pass - write identified manhole bottom levels to the pipe levels
                    progressDialogManager.Message = Resources.MESSAGE_PIPE_PROCESSING;
                    var pipeFromLevelField = pipeTable.Fields[StructureConstants.Pipes.FROM_LEVEL];
                    var pipeToLevelField = pipeTable.Fields[StructureConstants.Pipes.TO_LEVEL];
                    var pipeFromLevelStatusField = pipeTable.Fields[StructureConstants.Pipes.FROM_STATUS];
                    var pipeToLevelStatusField = pipeTable.Fields[StructureConstants.Pipes.TO_STATUS];
                    // The second field list adds the four level and status fields needed for
                    // writing; a new filter is built because the first was released after pass
                    // one.
                    pipeFieldsToUpdate = FOGCursor.MakeFieldsList(pipeTable, true, false,
                                                                     pipeFromIdField.InternalName, pipeToIdField.InternalName,
                                                                     pipeFromLevelField.InternalName, pipeToLevelField.InternalName,
                                                                     pipeFromLevelStatusField.InternalName, pipeToLevelStatusField.InternalName);
                    int adjustedCount = 0;
                    pipeQueryFilter = GdbUtils.CreateQueryFilter(pipeFieldsToUpdate, string.Empty);
                    using (var cursor = FOGCursor.MakeUpdateCursor(pipeFeatureLayer
                                                                        ,
                                                                        pipeQueryFilter,
                                                                        CursorOptions.UseSelection))
                    {
                        foreach (var pipeFeature in cursor.Features)
                        {
                            var fromManholeId = (string)GdbUtils.GetRowValue(pipeFeature, pipeFromIdField.ESRIIndex);
                            var toManholeId = (string)GdbUtils.GetRowValue(pipeFeature, pipeToIdField.ESRIIndex);
                            //Write from level
                            bool update = false;
                            // An end whose status is measured is left untouched.
                            if (FogValuesConverter.ToMeasurementType(
                                   GdbUtils.GetRowValue(pipeFeature, pipeFromLevelStatusField.ESRIIndex)) != fogMeasurementTypes.fogMeasured)
                            {
                                double fromLevel;
                                // The level is written only when a number was found. Example: from
                                // manhole with bottom 7.85 calculated, so the from level becomes
                                // 7.85 with calculated status; when the id is null, unknown or
                                // still NaN, only the status is set to not measured and the stored
                                // level remains.
                                if (fromManholeId != null && manholesWithNoLevels.TryGetValue(fromManholeId, out fromLevel) && !Double.IsNaN(fromLevel))
                                {
                                    GdbUtils.SetRowValue(pipeFeature, pipeFromLevelField.ESRIIndex, fromLevel);
                                    GdbUtils.SetRowValue(pipeFeature, pipeFromLevelStatusField.ESRIIndex,
                                                   fogMeasurementTypes.fogCalculated);
                                }
                                else
                                {
                                    GdbUtils.SetRowValue(pipeFeature, pipeFromLevelStatusField.ESRIIndex,
                                                   fogMeasurementTypes.fogNotMeasured);
                                }
                                // Set for any end that is not measured, even when only its status
                                // was reset, so the count includes pipes whose end manholes had no
                                // usable level.
                                update = true;
                            }
                            //Write to level
                            if (FogValuesConverter.ToMeasurementType(
                                   GdbUtils.GetRowValue(pipeFeature, pipeToLevelStatusField.ESRIIndex)) != fogMeasurementTypes.fogMeasured)
                            {
                                double toLevel;
                                if (toManholeId != null && manholesWithNoLevels.TryGetValue(toManholeId, out toLevel) && !Double.IsNaN(toLevel))
                                {
                                    GdbUtils.SetRowValue(pipeFeature, pipeToLevelField.ESRIIndex, toLevel);
                                    GdbUtils.SetRowValue(pipeFeature, pipeToLevelStatusField.ESRIIndex,
                                                   fogMeasurementTypes.fogCalculated);
                                }
                                else
                                {
                                    GdbUtils.SetRowValue(pipeFeature, pipeToLevelStatusField.ESRIIndex,
                                                   fogMeasurementTypes.fogNotMeasured);
                                }
                                update = true;
                            }
                            if (update)
                            {
                                adjustedCount++;
                                // One UpdateCurrent per pipe covers changes at both ends.
                                cursor.UpdateCurrent();
                            }

                            StepIfNotCanceled(progressDialogManager);
                        }
                    }
                    CommonUtils.ReleaseComObject(pipeQueryFilter);
                    result.AddIfNotReported(adjustedCount.ToString(CultureInfo.InvariantCulture) + Resources.ITEMS_WERE_PROCESSED);
                    if (adjustedCount > 0) result.Success = true;
                }
                catch (Exception e)
                {
                    result.AddIfNotReported(e.Message, true);
                }
            }
            finally
            {
                progressDialogManager.Close();
            }
            return result;
        }

        #endregion

        #region IAdjustLevels helpers

        /// <summary>
        /// Hook returning manhole ids that some commands skip and AdjustManholeLevelsToPipeLevels
        /// gives a top level. Here it returns a new empty set on each call, so nothing is skipped
        /// and no top writes happen; overrides may return ids. Callers only test Contains, so
        /// duplicates and order do not matter.
        /// </summary>
        protected virtual HashSet<string> CollectExcludedManholeIds()
        {
            return new HashSet<string>();
        }

        /// <summary>
        /// Samples ground levels at the manholes the filter returns and maps each object id to its
        /// level rounded to the network level precision. The first loop projects a copy of each
        /// point shape into the raster's spatial reference and records the object id at the same
        /// index; the calculator then evaluates all points in one call. The progressor steps once
        /// per row, including rows with no shape.
        /// </summary>
        protected Dictionary<int, double> CalculateManholeTerrainLevels(IQueryFilter queryFilter, bool useSelection,
                                                                        ITerrainCalculator gridAnalyzer, IFogProgressBar progressor)
        {
            var structure = Project.Structure;

            var manholeTable = structure[StructureConstants.Manholes.ELEMENT_NAME];
            var manholeFeatureLayer = manholeTable.ESRIFeatureLayer;
            var idList = new List<int>();
            var manholes = new List<IPoint>();
            using (var fogCursor = FOGCursor.MakeSearchCursor(manholeFeatureLayer, queryFilter, true,
                                                              useSelection ? CursorOptions.UseSelection : CursorOptions.None))
            {
                foreach (var feature in fogCursor.Features)
                {
                    if (!FOG.Common.GeometryUtils.IsNullOrEmpty(feature.Shape))
                    {
                        // ShapeCopy gives a separate geometry, so projecting it into the raster's
                        // reference leaves the feature's own shape as it is.
                        var manhole = (feature.ShapeCopy as IPoint);
                        manhole = FOG.Common.GeometryUtils.Project(manhole, gridAnalyzer.RasterSpatialReference);
                        manholes.Add(manhole);
                        idList.Add(feature.OID);
                    }
                    progressor.Step();
                }
            }
            //Second pass - evaluate terrain levels at manhole points
            var result = new Dictionary<int, double>();
            var precision = Project.Structure.Extension.Options.ProjectSettings.NetworkLevelPrecision;
            // The loop pairs the i-th level with the i-th id, so the calculator's output has to
            // follow the input order, one value per point; the bound is the number of levels
            // returned.
            var groundLevels = gridAnalyzer.CalculateTerrainLevelsAtPoints(manholes, progressor).ToList();
            for (int i = 0; i < groundLevels.Count; i++)
            {
                // NaN levels get no entry, which callers read as leave this manhole alone.
                // Example: 12.3467 with precision 2 is stored as 12.35.
                if (!double.IsNaN(groundLevels[i]))
                    result[idList[i]] = Math.Round(groundLevels[i], precision);
            }
            return result;
        }

        /// <summary>
        /// Lists selected manholes with a non-null id and a non-measured bottom status, each mapped
        /// to double.MaxValue so that the first Math.Min with a pipe level replaces it.
        /// Dictionary.Add throws ArgumentException if two selected rows share an id, and the
        /// caller's catch reports it.
        /// </summary>
        protected Dictionary<string, double> CollectSelectedNotMeasuredManholes()
        {
            var result = new Dictionary<string, double>();
            IFogElement manholeTable = Project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            var manholeIdField = manholeTable.Fields.IDField;
            var manholeStatusField = manholeTable.Fields[manholeTable.Structure.Network.ModelBottomStatusFieldName];
            var manholeFieldsToSearch = FOGCursor.MakeFieldsList(manholeTable, true, false,
                                                                      manholeIdField.InternalName,
                                                                      manholeStatusField.InternalName);
            // Lower-case d formats the enum member as its integer just as D does elsewhere.
            var whereClause = string.Format("({0} IS NOT NULL) AND ({1}<>{2:d})",
                                            manholeIdField.ESRIName, manholeStatusField.ESRIName, fogMeasurementTypes.fogMeasured);
            var manholeQueryFilter = FOG.Common.GdbUtils.CreateQueryFilter(manholeFieldsToSearch, whereClause);
            using (var cursor = FOGCursor.MakeSearchCursor(manholeTable.ESRIFeatureLayer,
                                                                manholeQueryFilter,
                                                                true,
                                                                CursorOptions.UseSelection))
            {
                // Rows rather than features are read because only attribute values are needed.
                foreach (var manholeRow in cursor.Rows)
                {
                    result.Add((string)GdbUtils.GetRowValue(manholeRow, manholeIdField.ESRIIndex), double.MaxValue);
                }
            }
            CommonUtils.ReleaseComObject(manholeQueryFilter);
            return result;
        }

        /// <summary>
        /// Scans every pipe in the feature class, not only the selection, and lowers the entry for
        /// its from or to manhole to that end's level when the level is non-null and its status is
        /// not not-measured. Example: M1 starts at double.MaxValue; a pipe from M1 at 12.4 gives
        /// 12.4; a pipe to M1 at 11.9 gives 11.9; a pipe from M1 not measured leaves 11.9. Manholes
        /// with no usable end keep double.MaxValue. Steps once per pipe; the finally releases the
        /// filter even on cancel.
        /// </summary>
        protected void CollectPipeLevelsForSelectedManholes
            (Dictionary<string, double> selectedManholes, IFOGProgressDialogManager progressor)
        {
            var project = Project;
            var pipeTable = project.Structure[StructureConstants.Pipes.ELEMENT_NAME];
            var pipeFromIdField = pipeTable.Fields[StructureConstants.Pipes.FROM_MANHOLE_ID];
            var pipeToIdField = pipeTable.Fields[StructureConstants.Pipes.TO_MANHOLE_ID];
            var pipeFromLevelField = pipeTable.Fields[StructureConstants.Pipes.FROM_LEVEL];
            var pipeToLevelField = pipeTable.Fields[StructureConstants.Pipes.TO_LEVEL];
            var pipeFromStatusField = pipeTable.Fields[StructureConstants.Pipes.FROM_STATUS];
            var pipeToStatusField = pipeTable.Fields[StructureConstants.Pipes.TO_STATUS];
            // This variable holds the field list, built from the constant field names, and becomes
            // the filter's subfields below.
            var pipeQueryFilter = FOGCursor.MakeFieldsList(pipeTable, true, false,
                                                                StructureConstants.Pipes.FROM_MANHOLE_ID,
                                                                StructureConstants.Pipes.TO_MANHOLE_ID,
                                                                StructureConstants.Pipes.FROM_LEVEL, StructureConstants.Pipes.TO_LEVEL,
                                                                StructureConstants.Pipes.FROM_STATUS, StructureConstants.Pipes.TO_STATUS);
            // No where clause, so every pipe is read and the per-end checks do all the filtering.
            var whereClause = string.Empty;
            var queryFilter = GdbUtils.CreateQueryFilter(pipeQueryFilter, whereClause);
            try
            {
                using (var cursor = FOGCursor.MakeSearchCursor(pipeTable.ESRIFeatureClass,
                                                                    queryFilter,
                                                                    true))
                {
                    foreach (var pipeFeature in cursor.Features)
                    {
                        string pipeFromId = (string)GdbUtils.GetRowValue(pipeFeature, pipeFromIdField.ESRIIndex);
                        string pipeToId = (string)GdbUtils.GetRowValue(pipeFeature, pipeToIdField.ESRIIndex);
                        double value;
                        if (pipeFromId != null && selectedManholes.TryGetValue(pipeFromId, out value))
                        {
                            object levelObject = GdbUtils.GetRowValue(pipeFeature, pipeFromLevelField.ESRIIndex);
                            // A null level is skipped before conversion, and an end whose status
                            // is not measured cannot lower the value.
                            if (levelObject != null
                                && FogValuesConverter.ToMeasurementType(
                                                      GdbUtils.GetRowValue(pipeFeature, pipeFromStatusField.ESRIIndex))
                                != fogMeasurementTypes.fogNotMeasured)
                            {
                                selectedManholes[pipeFromId] = Math.Min(value,
                                                    FogValuesConverter.ToDouble(levelObject));
                            }
                        }
                        if (pipeToId != null && selectedManholes.TryGetValue(pipeToId, out value))
                        {
                            object levelObject = GdbUtils.GetRowValue(pipeFeature, pipeToLevelField.ESRIIndex);
                            if (levelObject != null
                                && FogValuesConverter.ToMeasurementType(
                                                      GdbUtils.GetRowValue(pipeFeature, pipeToStatusField.ESRIIndex))
                                != fogMeasurementTypes.fogNotMeasured)
                            {
                                selectedManholes[pipeToId] = Math.Min(value,
                                                    FogValuesConverter.ToDouble(levelObject));
                            }
                        }
                        StepIfNotCanceled(progressor);
                    }
                }
            }
            finally
            {
                CommonUtils.ReleaseComObject(queryFilter);
            }
        }

        /// <summary>
        /// Asks the dialog whether to continue before stepping; on a stop it throws
        /// OperationAbortedException with the Canceled text, so the calling loop ends at a row
        /// boundary and the command's catch reports it.
        /// </summary>
        protected static void StepIfNotCanceled(IFOGProgressDialogManager progressDialogManager)
        {
            if (!progressDialogManager.CheckContinued())
                throw new OperationAbortedException(Canceled);
            progressDialogManager.Step();
        }

        /// <summary>
        /// Counts features for a progress range, returning 0 when the layer is null, invalid or not
        /// selectable. A null or empty where clause returns the layer's selected count regardless
        /// of justSelected; otherwise each row of a search cursor is counted, over the selection
        /// when justSelected is true. Example: 40 selected manholes, 10 of them with measured top
        /// status, count 30 under the top-status filter.
        /// </summary>
        protected static int GetFeatureCount(IFeatureLayer featureLayer, IQueryFilter queryFilter, bool justSelected)
        {
            int result = 0;
            if (featureLayer != null && featureLayer.Valid && featureLayer.Selectable)
            {
                // The null test comes first so that a null filter never reaches WhereClause.
                if (queryFilter == null || queryFilter.WhereClause.Length == 0)
                    result = CartoUtils.GetSelectedFeatureCount(featureLayer);
                else
                {
                    using (var cursor = FOGCursor.MakeSearchCursor(featureLayer, queryFilter, true,
                                                                   justSelected
                                                                       ? CursorOptions.UseSelection
                                                                       : CursorOptions.None))
                    {
                        // Each successful GetNext adds one, so the count costs a full pass over
                        // the matching rows.
                        while (cursor.GetNext())
                            result++;
                    }
                }
            }
            return result;
        }

        #endregion
    }
}
