/*
 * Ties a HystemExtran 7 project to results computed outside it. He7Simulation refuses to start
 * runs, opens the result manager for import and exports the project as a native database.
 * He7ResultManager copies imported result databases into a folder of the computation directory and
 * loads the current one into m_results. It drives the timer and the dynamic layers, fills the
 * manhole and pipe result tables, and feeds the time series viewer. Any reader treats a null
 * m_results as meaning there is no result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia;
using FOG.Project.Results;
using DorneTiaResources = FOG.Project.DorneTia.Properties.Resources;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// The simulation side of a HystemExtran 7 project. The simulation itself runs in the
    /// HystemExtran program; the project keeps its results.
    /// </summary>
    public sealed class He7Simulation : FogSimulation
    {
        public He7Simulation(ICalveNia project)
            : base(project)
        {
            // Import casts this back to He7ResultManager, so it must stay of that type.
            ResultManager = new He7ResultManager(project);
        }

        /// <summary>
        /// HystemExtran 7 models are computed by the HystemExtran program, not from the map.
        /// </summary>
        public override void StartSimulation(ICalveNia project, int simulationType)
        {
            // This always throws, so no run can be started from this project.
            throw new NotApplicableDataException(FOG.Project.DorneTia.Properties.Resources.HYSTEM_EXTRAN_APPLICATION_IS_NOT_INSTALLED);
        }

        public override void Import(ICalveNia project)
        {
            ((He7ResultManager)ResultManager).ShowManagerDialog();
        }

        /// <summary>
        /// The project is written as a native HystemExtran database to the file the user names.
        /// </summary>
        public override void Export(ICalveNia project)
        {
            // Cancelling the dialog throws OperationAbortedException instead of returning, so
            // callers see the export as aborted. The project must be a HystemExtran7Project, or
            // the cast throws.
            using (var dialog = new System.Windows.Forms.SaveFileDialog { Filter = FOG.Project.HystemExtran7.Properties.Resources.NATIVE_DATABASE_FILTER })
            {
                if (dialog.ShowDialog(project.OwnerHWnd) != System.Windows.Forms.DialogResult.OK)
                {
                    throw new OperationAbortedException();
                }
                ((HystemExtran7Project)project).ExportNativeDatabase(dialog.FileName);
            }
        }
    }

    /// <summary>
    /// The results of a HystemExtran 7 project, kept in a folder of the computation directory:
    /// Extran result databases (see He7ExtranResults).
    /// </summary>
    public sealed class He7ResultManager : FogSimpleResultManager
    {
        /// <summary>
        /// The folder under the computation path that holds one subfolder per imported result, each
        /// named by the result's GUID.
        /// </summary>
        private const string RESULT_DIRECTORY_NAME = "HystemExtranResult";

        /// <summary>
        /// Holds the loaded result database of Current, or null. It is set only in
        /// UpdateCurrentResultValueByCurrentResultItem and cleared in UnloadResults.
        /// </summary>
        private He7ExtranResults m_results;

        public He7ResultManager(ICalveNia project)
            : base(project)
        {
            IsImportedResultCurrentByDefault = true;
            ResultLayerManager = new He7ResultLayersManager(project);
        }

        public override string ResultFileExtension
        {
            get { return "idbf"; }
        }

        public override bool SimulationResultExists
        {
            get { return m_results != null; }
        }

        /// <summary>
        /// The current result; null when none is loaded.
        /// </summary>
        internal He7ExtranResults Results
        {
            get { return m_results; }
        }

        /// <summary>
        /// The dynamic result layers of the map show the reported time nearest to the current time.
        /// </summary>
        protected override void SetCurrentStepResultValues()
        {
            // Every dynamic result layer of the default map gets the same time, and other layers
            // are ignored.
            long time = SimulationTimer.GetNearestReportedTime(SimulationTimer.CurrentTimeStep);
            foreach (IDynamicResultLayer layer in m_appContext.DefaultMapContext.GetLayers(ArcMapLayerType.All).OfType<IDynamicResultLayer>())
            {
                layer.CurrentDataTimeStep = time;
            }
        }

        /// <summary>
        /// The database is copied into a folder of its own in the result folder; one imported
        /// before is made current again.
        /// </summary>
        protected override ResultsImportOperationSummary ImportResultFromFile(IFogExternalResultName externalResultName)
        {
            var summary = new ResultsImportOperationSummary();
            // Without a valid computation path there is no repository folder, so the import fails
            // without a message.
            if (!ValidateComputationPath())
            {
                summary.RegisterSilentFailure();
                return summary;
            }
            // A file already imported is not copied again; its earlier result becomes the outcome
            // of this import.
            IFogResultName existing = FindExistingResultNameByFilePath(externalResultName.FilePath);
            if (existing != null)
            {
                return AssignExistingResultAsImportOperation(existing);
            }
            // The file is read here only to check that it loads. The parsed result is dropped and
            // read again when it becomes current.
            if (He7ExtranResults.Read(externalResultName.FilePath) == null)
            {
                summary.RegisterFailure(DorneTiaResources.CANT_LOAD_RESULT_FILE);
                return summary;
            }
            IFogResultName resultName = CreateImportingResultName(externalResultName);
            // A file already inside the repository stays where it is. Any other file is copied
            // into a new folder named by the result's GUID, overwriting a file of the same name
            // there.
            if (!IsRepositoryItem(externalResultName))
            {
                string folder = Path.Combine(ResultRepositoryPath, resultName.GUID);
                Directory.CreateDirectory(folder);
                resultName.ResultFile = Path.Combine(folder, Path.GetFileName(externalResultName.FilePath));
                File.Copy(externalResultName.FilePath, resultName.ResultFile, true);
            }
            // The name shown is the file name without its extension, for example run1 for
            // run1.idbf.
            resultName.Name = Path.GetFileNameWithoutExtension(externalResultName.FilePath);
            summary.ResultName = resultName;
            summary.RegisterSuccess();
            return summary;
        }

        /// <summary>
        /// The series of the clicked manhole or pipe joins those the time series viewer shows.
        /// </summary>
        public override void ShowTimeSeries(IFogTimeSeriesDescription timeSeriesDescription, string id, ESRI.ArcGIS.Geometry.IPoint sourcePoint)
        {
            // An empty ID gets an info message, and no series is shown.
            if (string.IsNullOrEmpty(id))
            {
                m_appContext.ShowInfoMessage(FOG.Common.Properties.Resources.ERROR_CANT_FIND_ELEMENT_OF_RESULT);
                return;
            }
            // Level series come from the manhole water levels and flow series from the pipe flows.
            // Any other type, a missing result or an unknown ID ends silently.
            Dictionary<string, IDictionary<long, float>> series =
                m_results == null ? null :
                timeSeriesDescription.DetailedType == (int)HeTypeTimeSeries.tsLevel ? m_results.ManholeWaterLevels :
                timeSeriesDescription.DetailedType == (int)HeTypeTimeSeries.tsFlow ? m_results.PipeFlows : null;
            IDictionary<long, float> values;
            if (series == null || !series.TryGetValue(id, out values))
            {
                return;
            }
            // The name joins the alias and the ID; for example, alias W and ID S7 give "W (S7)".
            var timeSeries = new FOGHystemExtranTimeSeries { Type = (short)timeSeriesDescription.DetailedType, OID = 1 };
            timeSeries.ID = timeSeriesDescription.ShortAliasName + " (" + id + ")";
            timeSeries.Description = timeSeries.ID;
            // a new series starts with a row of its own
            timeSeries.Table.Clear();
            // Values are added in ascending time order, whatever order they are stored in.
            foreach (KeyValuePair<long, float> value in values.OrderBy(pair => pair.Key))
            {
                timeSeries.Table.Add(value.Key, value.Value);
            }

            IFogSimulation simulation = m_project.Structure.Simulation;
            // If a viewer window is open, the series joins the set it shows; otherwise a new set
            // is started.
            IFOGTimeSeriesSet viewerTimeSeriesSet = simulation.TimeSeriesViewerWindows.IsEmpty ? null : simulation.TimeSeriesViewer.CurrentData;
            viewerTimeSeriesSet = viewerTimeSeriesSet ?? new FOGHystemExtranTimeSeriesSet(m_project);
            viewerTimeSeriesSet.Add(timeSeries);
            simulation.TimeSeriesViewer.LoadData(viewerTimeSeriesSet);
            simulation.TimeSeriesViewerWindows.ShowCurrentWindow();
        }

        protected override void UnloadResults()
        {
            // Clearing m_results makes SimulationResultExists false and Results null.
            m_results = null;
            base.UnloadResults();
        }

        public override void UpdateLoadedResults()
        {
        }

        public override string ResultRepositoryPath
        {
            // This is null when the computation path is invalid, and IsRepositoryItem and the
            // import then treat it as having no repository.
            get { return IsComputationPathValid ? Path.Combine(ComputationPath, RESULT_DIRECTORY_NAME) : null; }
        }

        protected override bool IsRepositoryItem(IFogResultName resultName)
        {
            // A prefix test that ignores case, so any result file under the repository path
            // counts, including files in nested folders.
            return !string.IsNullOrEmpty(ResultRepositoryPath) && resultName.ResultFile != null &&
                   resultName.ResultFile.StartsWith(ResultRepositoryPath, StringComparison.CurrentCultureIgnoreCase);
        }

        protected override void UpdateCurrentResultValueByCurrentResultItem()
        {
            // A current result whose file is gone leaves m_results null instead of failing.
            m_results = Current != null && File.Exists(Current.ResultFile) ? He7ExtranResults.Read(Current.ResultFile) : null;
            if (m_results != null)
            {
                // The timer is set from the timing data only when a result has loaded; otherwise
                // it is not set again.
                SimulationTimer.Init(m_results.TimingData, false);
            }
        }

        /// <summary>
        /// A result whose file is gone is removed from the list.
        /// </summary>
        protected override bool MustRemoveInvalidResult()
        {
            return Current != null && (string.IsNullOrEmpty(Current.ResultFile) || !File.Exists(Current.ResultFile));
        }

        /// <summary>
        /// The highest water levels of the manholes and flows of the pipes go to the result tables,
        /// with the levels against the manhole bottoms and tops.
        /// </summary>
        protected override void UpdateTableValues()
        {
            // The tables are cleared first, so no rows of an earlier result remain, even when
            // nothing is loaded now.
            ClearSimulationResultTables();
            if (m_results == null)
            {
                return;
            }
            IFogStructure structure = m_project.Structure;
            IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
            // Maps a manhole ID to its bottom and top level, either of which may be null. A null
            // ID becomes the empty key, and a repeated ID keeps the last manhole read.
            var levels = new Dictionary<string, double?[]>();
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(manholes.ESRIFeatureClass, null, true))
            {
                foreach (IFeature manhole in cursor.Features)
                {
                    levels[manholes.GetRowValue<string>(manhole, StructureConstants.Manholes.MANHOLE_ID) ?? string.Empty] = new[]
                    {
                        FogValuesConverter.ToNullableDouble(manholes.GetRowValue(manhole, StructureConstants.Manholes.BOTTOM_LEVEL)),
                        FogValuesConverter.ToNullableDouble(manholes.GetRowValue(manhole, StructureConstants.Manholes.TOP_LEVEL))
                    };
                }
            }

            IFogElement manholeResults = structure[StructureConstants.ManholeResults.ELEMENT_NAME];
            using (FOGCursor insert = FOGCursor.MakeInsertCursor(manholeResults.ESRITable, true))
            {
                // There is one row per manhole in the result, even for a manhole missing from the
                // manholes layer, which then gets no relative levels.
                foreach (KeyValuePair<string, double> max in m_results.MaxManholeWaterLevels)
                {
                    IRowBuffer row = GdbUtils.CreateRowBuffer(manholeResults.ESRITable);
                    manholeResults.SetRowValue(row, StructureConstants.ManholeResults.MANHOLE_ID, max.Key);
                    manholeResults.SetRowValue(row, HeStructureConstants.ManholeResults.MAX_WATER_LEVEL, max.Value);
                    SetRelativeLevels(manholeResults, row, levels, max.Key, max.Value,
                                      HeStructureConstants.ManholeResults.RELATIVE_MAX_WATER_LEVEL_BOTTOM,
                                      HeStructureConstants.ManholeResults.RELATIVE_MAX_WATER_LEVEL_TOP);
                    insert.InsertRow(row);
                }
            }

            IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
            IFogElement pipeResults = structure[StructureConstants.PipeResults.ELEMENT_NAME];
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(pipes.ESRIFeatureClass, null, true))
            using (FOGCursor insert = FOGCursor.MakeInsertCursor(pipeResults.ESRITable, true))
            {
                foreach (IFeature pipe in cursor.Features)
                {
                    string id = pipes.GetRowValue<string>(pipe, StructureConstants.Pipes.PIPE_ID);
                    double flow;
                    // Pipes without an ID or without a result flow get no row.
                    if (string.IsNullOrEmpty(id) || !m_results.MaxPipeFlows.TryGetValue(id, out flow))
                    {
                        continue;
                    }
                    IRowBuffer row = GdbUtils.CreateRowBuffer(pipeResults.ESRITable);
                    pipeResults.SetRowValue(row, StructureConstants.PipeResults.PIPE_ID, id);
                    // the database holds l/s, the table m3/s
                    pipeResults.SetRowValue(row, HeStructureConstants.PipeResults.MAX_FLOW, flow / 1000.0);
                    // Each end manhole adds its maximum level and relative levels when the result
                    // has that manhole.
                    SetManholeLevels(pipeResults, row, levels, pipes.GetRowValue<string>(pipe, StructureConstants.Pipes.FROM_MANHOLE_ID),
                                     HeStructureConstants.PipeResults.FROM_MANHOLE_MAX_WATER_LEVEL,
                                     HeStructureConstants.PipeResults.FROM_MANHOLE_MAX_WATER_LEVEL_ABOVE_BOTTOM,
                                     HeStructureConstants.PipeResults.FROM_MANHOLE_MAX_WATER_LEVEL_BELOW_SURFACE);
                    SetManholeLevels(pipeResults, row, levels, pipes.GetRowValue<string>(pipe, StructureConstants.Pipes.TO_MANHOLE_ID),
                                     HeStructureConstants.PipeResults.TO_MANHOLE_MAX_WATER_LEVEL,
                                     HeStructureConstants.PipeResults.TO_MANHOLE_MAX_WATER_LEVEL_ABOVE_BOTTOM,
                                     HeStructureConstants.PipeResults.TO_MANHOLE_MAX_WATER_LEVEL_BELOW_SURFACE);
                    insert.InsertRow(row);
                }
            }
        }

        private void SetManholeLevels(IFogElement pipeResults, IRowBuffer row, Dictionary<string, double?[]> levels, string manholeId,
                                      string levelField, string aboveBottomField, string belowTopField)
        {
            double max;
            // A null ID, or one without a result, leaves the level and both relative fields unset.
            if (manholeId == null || !m_results.MaxManholeWaterLevels.TryGetValue(manholeId, out max))
            {
                return;
            }
            pipeResults.SetRowValue(row, levelField, max);
            SetRelativeLevels(pipeResults, row, levels, manholeId, max, aboveBottomField, belowTopField);
        }

        /// <summary>
        /// The level above the manhole bottom and below its top, where the manhole has them.
        /// </summary>
        private static void SetRelativeLevels(IFogElement results, IRowBuffer row, Dictionary<string, double?[]> levels, string manholeId,
                                              double waterLevel, string aboveBottomField, string belowTopField)
        {
            double?[] level;
            // level[0] is the bottom and level[1] the top, as built in UpdateTableValues. For
            // example, bottom 100.0, top 103.5 and water 102.0 give 2.0 above the bottom and 1.5
            // below the top, while water at 104.0 gives -0.5 below the top.
            if (!levels.TryGetValue(manholeId, out level))
            {
                return;
            }
            if (level[0].HasValue)
            {
                results.SetRowValue(row, aboveBottomField, waterLevel - level[0].Value);
            }
            if (level[1].HasValue)
            {
                results.SetRowValue(row, belowTopField, level[1].Value - waterLevel);
            }
        }
    }
}
