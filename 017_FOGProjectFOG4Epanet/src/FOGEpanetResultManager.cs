/*
 * Manages EPANET simulation results for a project: it imports result files into a per-result
 * folder under the computation path, loads the current result onto the project's simulation, and
 * writes its values into the manhole and pipe result tables. Importing copies the chosen output
 * file, with its report or fire-flow companion files, into <computation path>\EpanetResult\<GUID>,
 * then reads it once to fill the entry's description and version. When an entry becomes current,
 * its output file is found in that folder and loaded with its report, and its timing data
 * initialises the simulation timer. Filling the tables inserts one row per node and link with
 * statistics and current-step values. Later time steps only rewrite the current-value columns
 * through update cursors and move dynamic map layers to the nearest reported time. The loaded
 * results are stored on the project's EpanetSimulation, so unloading or clearing resets them
 * there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.ExportImport.ResultsManager.ResultReports;
using FOG.Project.FOG4Epanet.Properties;
using FOG.Project.FOG4Epanet.Results;
using FOG.Project.Results;

namespace FOG.Project.FOG4Epanet
{
	/// <summary>
	/// Result manager specialised for EPANET output (.out binary files and .frb/.xml fire-flow
	/// pairs), building on FogSimpleResultManager's list of result entries and current-entry
	/// handling.
	/// </summary>
	internal sealed class FOGEpanetResultManager : FogSimpleResultManager
	{
		/// <summary>
		/// Folder name appended to the computation path to form the result repository; each
		/// imported result then gets its own subfolder named by its GUID.
		/// </summary>
		private const string EPANET_RESULT_DIRECTORY_NAME = "EpanetResult";

		/// <summary>
		/// Builds time series for ShowTimeSeries; its SimulationResults is reassigned in
		/// OnCurrentObjectChanged so it follows whichever entry is current.
		/// </summary>
		private readonly EpanetResultTimeSeriesConstructor m_resultTimeSeriesConstructor;

		/// <summary>
		/// Serves both profile loads below; it receives the project's Structure once, here, and
		/// keeps that reference.
		/// </summary>
		private readonly EpanetResultCurveConstructor m_resultCurveConstructor;

		public FOGEpanetResultManager(ICalveNia project)
			: base(project)
		{
			// Flag read by the base manager, set so an imported result is treated as current by
			// default.
			IsImportedResultCurrentByDefault = true;
			ResultLayerManager = (IFOGResultLayerManager)new EpanetResultLayerManager(project, this);
			// Sets the base timer's animation update interval to 0.7 seconds.
			base.SimulationTimer.AnimationTimerUpdateInterval = TimeSpan.FromSeconds(0.7);
			ResultReportsManager = (IFOGResultReportsManager)new EpanetResultReportsManager(project);
			m_resultTimeSeriesConstructor = new EpanetResultTimeSeriesConstructor(m_project, m_appContext);
			m_resultCurveConstructor = new EpanetResultCurveConstructor
			{
				Structure = m_project.Structure
			};
		}

		/// <summary>
		/// Supplies the nested importer, which adds no behaviour over the base importer.
		/// </summary>
		protected override FogResultManager.BaseResultsImporter InstantiateResultsImporter()
		{
			return new EpanetResultsImporter(this, m_project);
		}

		public override string ResultRepositoryPath
		{
			get
			{
				// With an invalid computation path there is no repository, so this returns null;
				// callers check for null or empty before combining paths with it.
				if (!base.IsComputationPathValid)
				{
					return null;
				}
				// Example: a computation path of C:\P gives C:\P\EpanetResult.
				return Path.Combine(base.ComputationPath, EPANET_RESULT_DIRECTORY_NAME);
			}
		}

		protected override bool IsRepositoryItem(IFogResultName resultName)
		{
			// Without a repository path, no file can be inside it.
			if (string.IsNullOrEmpty(ResultRepositoryPath))
			{
				return false;
			}
			// Case-insensitive prefix test using the current culture, so
			// C:\p\epanetresult\abc\net.out counts as inside C:\P\EpanetResult.
			return ((IFogResultNameLight)resultName).ResultFile.StartsWith(ResultRepositoryPath, StringComparison.CurrentCultureIgnoreCase);
		}

		public override string ResultFileExtension => "out";

		/// <summary>
		/// The fire-flow pair: ImportResultFromFile copies both the .xml and the .frb, and the .frb
		/// is the file that gets loaded.
		/// </summary>
		public override string[] AlternativeResultFileExtensions => new string[2] { "frb", "xml" };

		/// <summary>
		/// Backed by the project's simulation object, cast to EpanetSimulation, rather than by a
		/// field here, so the loaded results are shared with any code that reads
		/// Structure.Simulation, and assigning null releases them there too.
		/// </summary>
		private EpanetSimulationResults SimulationResults
		{
			get
			{
				return ((EpanetSimulation)(object)m_project.Structure.Simulation).Results;
			}
			set
			{
				((EpanetSimulation)(object)m_project.Structure.Simulation).Results = value;
			}
		}

		protected override void UnloadResults()
		{
			// Drops the loaded results before the base unload runs, so SimulationResultExists is
			// already false at that point.
			SimulationResults = null;
			base.UnloadResults();
		}

		protected override void UpdateCurrentResultValueByCurrentResultItem()
		{
			// Reloads from disk each time the current entry changes; a null result (invalid path,
			// missing file or failed load) clears the loaded results and leaves the timer as it
			// was.
			SimulationResults = CreateSimulationResultForCurrentName();
			if (SimulationResults != null)
			{
				base.SimulationTimer.Init(SimulationResults.TimingData, false);
			}
		}

		/// <summary>
		/// Returns null at each failure point: invalid computation path, no recognised result file
		/// in the current entry's folder, or LoadOutputFile returning false. The report file is
		/// loaded as well when it exists.
		/// </summary>
		private EpanetSimulationResults CreateSimulationResultForCurrentName()
		{
			if (!base.IsComputationPathValid)
			{
				return null;
			}
			string currentResultOutputFilePath = GetCurrentResultOutputFilePath();
			if (string.IsNullOrEmpty(currentResultOutputFilePath) || !File.Exists(currentResultOutputFilePath))
			{
				return null;
			}
			EpanetSimulationResults epanetSimulationResults = new EpanetSimulationResults(m_project);
			if (!epanetSimulationResults.LoadOutputFile(currentResultOutputFilePath, loadRptFileIfExists: true))
			{
				return null;
			}
			return epanetSimulationResults;
		}

		protected override bool MustRemoveInvalidResult()
		{
			// Asks the user only when an entry is current but its results could not be loaded; the
			// method returns true only for a Yes answer.
			if (base.Current != null && SimulationResults == null)
			{
				return DialogResult.Yes == m_appContext.ShowMessage(Common.Properties.Resources.QUESTION_DO_YOU_WANT_TO_REMOVE_RESULT, Common.Properties.Resources.QUESTION_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			}
			return false;
		}

		protected override void UpdateTableValues()
		{
			// A null SimulationResults is ignored inside CopyResultsToTables, so nothing is
			// cleared or written.
			CopyResultsToTables(SimulationResults);
		}

		/// <summary>
		/// Failure cases: a file not recognised as EPANET output fails with a message, and an
		/// invalid computation path fails silently. Otherwise the file is registered where it is
		/// when it already lies in the repository, or copied into a new repository folder and
		/// loaded from there.
		/// </summary>
		protected override ResultsImportOperationSummary ImportResultFromFile(IFogExternalResultName externalResultName)
		{
			string filePath = externalResultName.FilePath;
			ResultsImportOperationSummary resultsImportOperationSummary = new ResultsImportOperationSummary();
			if (!EpanetSimulationResults.IsEpanetResultFile(filePath))
			{
				resultsImportOperationSummary.RegisterFailure(Resources.NOT_EPANET_RESULT_FILE);
				return resultsImportOperationSummary;
			}
			if (!ValidateComputationPath())
			{
				resultsImportOperationSummary.RegisterSilentFailure();
				return resultsImportOperationSummary;
			}
			bool isRepositoryFile = false;
			// A file already inside the repository keeps its folder name as its GUID, so importing
			// it again maps back to the existing entry instead of making a second copy.
			if (IsRepositoryItem((IFogResultName)(object)externalResultName))
			{
				externalResultName.GUID = DeriveSimulationGuidFromPath(filePath);
				// Only a non-empty folder name marks it as a repository file; otherwise the file
				// is copied like an external one.
				if (externalResultName.GUID.Length > 0)
				{
					isRepositoryFile = true;
					IFogResultName existingResult = FindExistingResult(externalResultName);
					if (existingResult != null)
					{
						return AssignExistingResultAsImportOperation(existingResult);
					}
				}
			}
			// The new entry, with its own GUID, is stored on the summary before any copying, so
			// the failure returned at the end still names it.
			IFogResultName resultName = resultsImportOperationSummary.ResultName = CreateImportingResultName(externalResultName);
			if (isRepositoryFile)
			{
				// Repository files are loaded in place without copying.
				return ImportNewRepositoryFile(filePath, resultName);
			}
			// Destination folder named by the new entry's GUID; CopyFileToDirectory creates it on
			// the first copy.
			string resultDirectory = Path.Combine(ResultRepositoryPath, ((IFogResultNameLight)resultName).GUID);
			string copiedResultFile = string.Empty;
			if (EpanetSimulationResults.IsBinaryResultFile(filePath))
			{
				// The .out file beside the chosen file is copied, whatever the chosen file's own
				// extension; copiedResultFile is null if that copy fails.
				string outputFile = Path.ChangeExtension(filePath, "out");
				copiedResultFile = CopyFileToDirectory(outputFile, resultDirectory);
				string inputFile = Path.ChangeExtension(filePath, "inp");
				string directoryName = Path.GetDirectoryName(filePath);
				// Report files are copied only when the matching .inp exists, and only those
				// written at or after it. For example, with the .inp written at 10:00, a.rpt from
				// 10:05 is copied and b.rpt from 09:55 is skipped.
				if (File.Exists(inputFile))
				{
					DateTime lastWriteTime = new FileInfo(inputFile).LastWriteTime;
					// Every .rpt in the source folder is considered, not only one named after the
					// result.
					string[] files = Directory.GetFiles(directoryName, "*.rpt");
					foreach (string reportFile in files)
					{
						FileInfo fileInfo = new FileInfo(reportFile);
						if (!(fileInfo.LastWriteTime < lastWriteTime))
						{
							CopyFileToDirectory(reportFile, resultDirectory);
						}
					}
				}
			}
			else if (EpanetSimulationResults.IsFireFlowResultFile(filePath))
			{
				// Fire-flow results come as an .xml and .frb pair. Both are copied, but only the
				// .frb copy decides whether the import goes on.
				string xmlFileName = Path.ChangeExtension(filePath, "xml");
				string binaryFileName = Path.ChangeExtension(filePath, "frb");
				CopyFileToDirectory(xmlFileName, resultDirectory);
				copiedResultFile = CopyFileToDirectory(binaryFileName, resultDirectory);
			}
			// copiedResultFile is still empty when neither format matched, or null when the main
			// copy failed; in both cases the import fails below.
			if (!string.IsNullOrEmpty(copiedResultFile))
			{
				return ImportNewRepositoryFile(copiedResultFile, resultName);
			}
			resultsImportOperationSummary.RegisterFailure(Resources.CANT_COPY_RESULTS_TO_REPOSITORY);
			return resultsImportOperationSummary;
		}

		/// <summary>
		/// Returns the path segment right after the repository path. With repository
		/// C:\P\EpanetResult (17 characters), startIndex is 18; for C:\P\EpanetResult\abc\net.out
		/// the next backslash is at 21, so the length is 3 and the result is abc.
		/// </summary>
		private string DeriveSimulationGuidFromPath(string resultFileName)
		{
			// "\\".Length is 1, which skips the separator that follows the repository path.
			int startIndex = ResultRepositoryPath.Length + "\\".Length;
			return resultFileName.Substring(startIndex, resultFileName.IndexOf("\\", startIndex + 1) - startIndex);
		}

		/// <summary>
		/// Loads without the report file, since only the description and version are read here.
		/// </summary>
		private ResultsImportOperationSummary ImportNewRepositoryFile(string resultFileName, IFogResultName resultObject)
		{
			ResultsImportOperationSummary resultsImportOperationSummary = new ResultsImportOperationSummary
			{
				ResultName = resultObject
			};
			EpanetSimulationResults simulationResults = new EpanetSimulationResults(m_project);
			if (simulationResults.LoadOutputFile(resultFileName, loadRptFileIfExists: false))
			{
				// The entry's properties are set only after a successful load; on failure the
				// entry is returned unchanged with a failure message.
				InitializeResultManagerEntryMainProperties(resultObject, resultFileName, simulationResults);
				resultsImportOperationSummary.RegisterSuccess();
			}
			else
			{
				resultsImportOperationSummary.RegisterFailure(Resources.CANT_LOAD_RESULT_FILE);
			}
			return resultsImportOperationSummary;
		}

		/// <summary>
		/// Copies header data from the loaded results into the entry. ResultFile keeps only the
		/// bare name, so C:\P\EpanetResult\abc\net.out is stored as net. ImportDate is local time.
		/// </summary>
		private static void InitializeResultManagerEntryMainProperties(IFogResultName resultObject, string resultFileName, EpanetSimulationResults simulationResults)
		{
			((IFogResultNameLight)resultObject).Remark1 = simulationResults.Description;
			((IFogResultNameLight)resultObject).Version = simulationResults.Version;
			((IFogResultNameLight)resultObject).ResultFile = Path.GetFileNameWithoutExtension(resultFileName);
			((IFogResultNameLight)resultObject).ImportDate = DateTime.Now;
		}

		public override void RestoreLastCurrentResult()
		{
			base.RestoreLastCurrentResult();
			// After the base restores the current entry, its results are loaded from disk, and
			// only when the computation path is valid.
			if (base.Current != null && base.IsComputationPathValid)
			{
				UpdateCurrentResultValueByCurrentResultItem();
			}
		}

		public override void Clear()
		{
			// Deferred query, enumerated by the foreach before base.Clear runs, so the folders of
			// all listed entries are deleted first; null entries are skipped.
			IEnumerable<string> guids = from rmObj in base.ResultManagerObjects
				where rmObj != null
				select ((IFogResultNameLight)rmObj).GUID;
			foreach (string guid in guids)
			{
				DeleteResultDirectory(guid);
			}
			base.Clear();
			SimulationResults = null;
			// Forces a full collection, runs pending finalizers, then collects again so objects
			// released by those finalizers are reclaimed as well.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
		}

		public string GetCurrentResultOutputDirectoryPath()
		{
			// Returns null when the repository path is unset, the repository folder does not exist
			// yet, or no entry is current. It does not check the entry's own folder; the caller
			// below does.
			if (string.IsNullOrEmpty(ResultRepositoryPath) || !Directory.Exists(ResultRepositoryPath) || base.Current == null)
			{
				return null;
			}
			return Path.Combine(ResultRepositoryPath, ((IFogResultNameLight)base.Current).GUID);
		}

		private string GetCurrentResultOutputFilePath()
		{
			string result = null;
			string currentResultOutputDirectoryPath = GetCurrentResultOutputDirectoryPath();
			if (string.IsNullOrEmpty(currentResultOutputDirectoryPath) || !Directory.Exists(currentResultOutputDirectoryPath))
			{
				return null;
			}
			// Only the folder's top level is searched, and the first file recognised as a
			// fire-flow or binary result wins. Directory.GetFiles gives no guaranteed order, so a
			// folder holding both kinds has no fixed choice.
			string[] files = Directory.GetFiles(currentResultOutputDirectoryPath, "*.*", SearchOption.TopDirectoryOnly);
			string resultFileName = files.FirstOrDefault((string fileName) => EpanetSimulationResults.IsFireFlowResultFile(fileName) || EpanetSimulationResults.IsBinaryResultFile(fileName));
			if (string.IsNullOrEmpty(resultFileName))
			{
				return null;
			}
			// GetFiles returns full paths, and Path.Combine returns a rooted second argument
			// unchanged, so result equals resultFileName.
			result = Path.Combine(currentResultOutputDirectoryPath, resultFileName);
			return result;
		}

		private void CopyResultsToTables(EpanetSimulationResults simResult)
		{
			if (simResult != null)
			{
				// Tables are cleared first, then filled with either fire-flow rows or node and
				// link rows; the DoEvents calls let the UI repaint between the long steps.
				ClearSimulationResultTables();
				Application.DoEvents();
				if (simResult.SimulationType == FOGEpanetSimulationType.FireFlow)
				{
					// The fire-flow branch returns early and shows no progress bar.
					CopyFireFlowResultsToTable(simResult);
					return;
				}
				// Normal results need both nodes and links. This return comes before the progress
				// bar is shown, so no bar is left open.
				if (simResult.Nodes == null || simResult.Nodes.Count == 0 || simResult.Links == null || simResult.Links.Count == 0)
				{
					return;
				}
				// Progress maximum is nodes plus links, one step per inserted row; for example,
				// 120 nodes and 80 links give 200.
				m_appContext.ShowProgressBar(Common.Properties.Resources.CAPTION_COPYING_RESULTS_TO_TABLES_PROGRESS, 0, simResult.Nodes.Count + simResult.Links.Count);
				// Must run before CopyLinkResultsToTables, which reads PipeDirections for each
				// link row.
				base.PipeDirections = AnalyzePipeDirections();
				// With neither display flag set, the tables stay empty after the clear.
				if (simResult.ShowStatisticsTabularData || simResult.ShowCurrentTabularData)
				{
					CopyNodeResultsToTables(simResult);
					Application.DoEvents();
					CopyLinkResultsToTables(simResult);
				}
				Application.DoEvents();
				m_appContext.HideProgressBar();
			}
		}

		/// <summary>
		/// Writes one manhole result row per node with complete fire-flow values through an insert
		/// cursor opened with useTransaction set. Any exception ends the copy and is swallowed, so
		/// rows after that point are not written and no error is shown.
		/// </summary>
		private void CopyFireFlowResultsToTable(EpanetSimulationResults simResult)
		{
			try
			{
				FOGEpanetResultsHeader resultsDescription = simResult.ResultsDescription;
				// Entry ids of the Nodes section; a node's position in this array is also how
				// violating nodes are referenced below.
				string[] entryIds = resultsDescription.GetEntryIds(fogEpanetResultType.NodeDemand, "Nodes");
				// Disposed only after the loop, so the reading set up by PrepareResultsReading
				// stays in effect for every node.
				using (simResult.PrepareResultsReading())
				{
					IFogElement element = m_project.Structure[StructureConstants.ManholeResults.ELEMENT_NAME];
					ITable eSRITable = element.ESRITable;
					using (FOGCursor cursor = FOGCursor.MakeInsertCursor(eSRITable, useTransaction: true))
					{
						int manholeIdIndex = element.Fields.FindESRIIndex(StructureConstants.ManholeResults.MANHOLE_ID);
						int maxFlowCapacityIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.MAX_FLOW_CAPACITY);
						int minFlowCapacityIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.MIN_FLOW_CAPACITY);
						int designPressureIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.DESIGN_PRESSURE);
						int residualPressureIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.RESIDUAL_PRESSURE);
						int violatingNodeIdIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.VIOLATING_NODE_ID);
						// One buffer reused for all rows; every field is set again before each
						// insert, so no value carries over between nodes.
						IRowBuffer rowBuffer = GdbUtils.CreateRowBuffer(eSRITable);
						fogEpanetResultType[] types = new fogEpanetResultType[5]
						{
							fogEpanetResultType.NodeDemand,
							fogEpanetResultType.NodeExceedingDemand,
							fogEpanetResultType.NodePressure,
							fogEpanetResultType.NodeResidualPressure,
							fogEpanetResultType.NodeFireflowViolatingNode
						};
						foreach (string nodeId in entryIds)
						{
							// Selects this node's entries for the five result types, then reads
							// their values.
							FOGEpanetResultEntriesCollection fOGEpanetResultEntriesCollection = simResult.MakeHeaderSelection(nodeId, types, "Nodes");
							float[] fireFlowValues = simResult.GetFireFlowValues(fOGEpanetResultEntriesCollection);
							// At least five values are needed; a null or shorter array skips the
							// node.
							if (fireFlowValues == null || fireFlowValues.Length <= 4)
							{
								continue;
							}
							// Values are read by position: 0 minimum and 1 maximum flow capacity,
							// 2 design pressure, 3 residual pressure, and 4 the violating entry's
							// index, stored as a float.
							float minFlowCapacity = fireFlowValues[0];
							float maxFlowCapacity = fireFlowValues[1];
							float designPressure = fireFlowValues[2];
							float residualPressure = fireFlowValues[3];
							int violatingEntry = (int)fireFlowValues[4];
							// A violating entry equal to int.MinValue skips the node without
							// writing a row.
							if (violatingEntry == int.MinValue)
							{
								continue;
							}
							// A non-negative value is a position in entryIds, so 3 gives the
							// fourth node id; -1 or any other negative value stores null.
							string violatingNodeId = ((violatingEntry > -1) ? entryIds[violatingEntry] : null);
							GdbUtils.SetRowValue(rowBuffer, manholeIdIndex, (object)nodeId);
							GdbUtils.SetRowValue(rowBuffer, maxFlowCapacityIndex, maxFlowCapacity);
							GdbUtils.SetRowValue(rowBuffer, minFlowCapacityIndex, minFlowCapacity);
							GdbUtils.SetRowValue(rowBuffer, designPressureIndex, designPressure);
							GdbUtils.SetRowValue(rowBuffer, residualPressureIndex, residualPressure);
							GdbUtils.SetRowValue(rowBuffer, violatingNodeIdIndex, violatingNodeId);
							cursor.InsertRow(rowBuffer);
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Inserts one manhole result row per node with the average, maximum and minimum of demand,
		/// pressure, quality and total head, plus current-step values. Current values are read once
		/// for all nodes before the loop.
		/// </summary>
		private void CopyNodeResultsToTables(EpanetSimulationResults simulationResults)
		{
			Dictionary<fogEpanetResultType, IDictionary<string, float>> currentValues = CollectCurrentResultsOfTypes(EpanetSimulationResults.NodeResultTypes, simulationResults);
			IDictionary<string, EpanetNodeResults> nodes = simulationResults.Nodes;
			if (nodes == null || nodes.Count == 0)
			{
				return;
			}
			IFogElement element = m_project.Structure[StructureConstants.ManholeResults.ELEMENT_NAME];
			ITable eSRITable = element.ESRITable;
			try
			{
				using (FOGCursor cursor = FOGCursor.MakeInsertCursor(eSRITable, 300))
				{
					int manholeIdIndex = element.Fields.FindESRIIndex(StructureConstants.ManholeResults.MANHOLE_ID);
					int avgDemandIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.AVG_DEMAND);
					int avgPressureIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.AVG_PRESSURE);
					int avgQualityIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.AVG_QUALITY);
					int avgTotalHeadIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.AVG_TOTAL_HEAD);
					int maxDemandIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.MAX_DEMAND);
					int maxPressureIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.MAX_PRESSURE);
					int maxQualityIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.MAX_QUALITY);
					int maxTotalHeadIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.MAX_TOTAL_HEAD);
					int minDemandIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.MIN_DEMAND);
					int minPressureIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.MIN_PRESSURE);
					int minQualityIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.MIN_QUALITY);
					int minTotalHeadIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.MIN_TOTAL_HEAD);
					// Maps each current result type to its CUR_* column for
					// FillRowBufferWithCurrentValues, which skips any index below zero.
					Dictionary<fogEpanetResultType, int> currentFieldIndices = new Dictionary<fogEpanetResultType, int>();
					currentFieldIndices[fogEpanetResultType.NodeDemand] = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.CUR_DEMAND);
					currentFieldIndices[fogEpanetResultType.NodePressure] = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.CUR_PRESSURE);
					currentFieldIndices[fogEpanetResultType.NodeQuality] = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.CUR_QUALITY);
					currentFieldIndices[fogEpanetResultType.NodeTotalHead] = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.CUR_TOTAL_HEAD);
					int time = (int)base.SimulationTimer.CurrentTimeStep;
					base.SimulationTimer.GetNearestReportedTime(time);
					fogEpanetStatisticParameters averageParameter = fogEpanetStatisticParameters.Average;
					fogEpanetStatisticParameters maxParameter = fogEpanetStatisticParameters.Max;
					fogEpanetStatisticParameters minParameter = fogEpanetStatisticParameters.Min;
					IRowBuffer rowBuffer = GdbUtils.CreateRowBuffer(eSRITable);
					// A node that throws is skipped with no insert and no progress step, and the
					// loop goes on; the outer catch covers cursor creation and field lookups.
					foreach (EpanetNodeResults nodeResults in nodes.Values)
					{
						try
						{
							GdbUtils.SetRowValue(rowBuffer, manholeIdIndex, nodeResults.NodeID);
							GdbUtils.SetRowValue(rowBuffer, avgDemandIndex, nodeResults.GetStatistics(fogEpanetResultType.NodeDemand, averageParameter));
							GdbUtils.SetRowValue(rowBuffer, avgPressureIndex, nodeResults.GetStatistics(fogEpanetResultType.NodePressure, averageParameter));
							GdbUtils.SetRowValue(rowBuffer, avgQualityIndex, nodeResults.GetStatistics(fogEpanetResultType.NodeQuality, averageParameter));
							GdbUtils.SetRowValue(rowBuffer, avgTotalHeadIndex, nodeResults.GetStatistics(fogEpanetResultType.NodeTotalHead, averageParameter));
							GdbUtils.SetRowValue(rowBuffer, maxDemandIndex, nodeResults.GetStatistics(fogEpanetResultType.NodeDemand, maxParameter));
							GdbUtils.SetRowValue(rowBuffer, maxPressureIndex, nodeResults.GetStatistics(fogEpanetResultType.NodePressure, maxParameter));
							GdbUtils.SetRowValue(rowBuffer, maxQualityIndex, nodeResults.GetStatistics(fogEpanetResultType.NodeQuality, maxParameter));
							GdbUtils.SetRowValue(rowBuffer, maxTotalHeadIndex, nodeResults.GetStatistics(fogEpanetResultType.NodeTotalHead, maxParameter));
							GdbUtils.SetRowValue(rowBuffer, minDemandIndex, nodeResults.GetStatistics(fogEpanetResultType.NodeDemand, minParameter));
							GdbUtils.SetRowValue(rowBuffer, minPressureIndex, nodeResults.GetStatistics(fogEpanetResultType.NodePressure, minParameter));
							GdbUtils.SetRowValue(rowBuffer, minQualityIndex, nodeResults.GetStatistics(fogEpanetResultType.NodeQuality, minParameter));
							GdbUtils.SetRowValue(rowBuffer, minTotalHeadIndex, nodeResults.GetStatistics(fogEpanetResultType.NodeTotalHead, minParameter));
							FillRowBufferWithCurrentValues(rowBuffer, nodeResults.NodeID, currentValues, currentFieldIndices);
							cursor.InsertRow(rowBuffer);
							m_appContext.StepProgressBar();
						}
						catch (Exception)
						{
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Pipe counterpart of the node copy, covering seven link quantities plus geometry
		/// direction, absolute current flow and converted current status. The same per-row and
		/// outer exception handling applies.
		/// </summary>
		private void CopyLinkResultsToTables(EpanetSimulationResults simulationResults)
		{
			Dictionary<fogEpanetResultType, IDictionary<string, float>> currentValues = CollectCurrentResultsOfTypes(EpanetSimulationResults.LinkResultTypes, simulationResults);
			IDictionary<string, EpanetLinkResults> links = simulationResults.Links;
			if (links == null || links.Count == 0)
			{
				return;
			}
			IFogElement element = m_project.Structure[StructureConstants.PipeResults.ELEMENT_NAME];
			ITable eSRITable = element.ESRITable;
			try
			{
				using (FOGCursor cursor = FOGCursor.MakeInsertCursor(eSRITable, 300))
				{
					int pipeIdIndex = element.Fields.FindESRIIndex(StructureConstants.PipeResults.PIPE_ID);
					int geometryDirectionIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.GEOMETRY_DIRECTION);
					int avgFlowIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.AVG_FLOW);
					int avgFrictionFactorIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.AVG_FRICTION_FACTOR);
					int avgHeadLossIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.AVG_HEAD_LOSS);
					int avgQualityIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.AVG_QUALITY);
					int avgReactionRateIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.AVG_REACTION_RATE);
					int avgSettingsIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.AVG_SETTINGS);
					int avgVelocityIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.AVG_VELOCITY);
					int maxFlowIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MAX_FLOW);
					int maxFrictionFactorIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MAX_FRICTION_FACTOR);
					int maxHeadLossIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MAX_HEAD_LOSS);
					int maxQualityIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MAX_QUALITY);
					int maxReactionRateIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MAX_REACTION_RATE);
					int maxSettingIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MAX_SETTING);
					int maxVelocityIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MAX_VELOCITY);
					int minFlowIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MIN_FLOW);
					int minFrictionFactorIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MIN_FRICTION_FACTOR);
					int minHeadLossIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MIN_HEAD_LOSS);
					int minQualityIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MIN_QUALITY);
					int minReactionRateIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MIN_REACTION_RATE);
					int minSettingIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MIN_SETTING);
					int minVelocityIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MIN_VELOCITY);
					int curFlowIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_FLOW);
					int curStatusIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_STATUS);
					Dictionary<fogEpanetResultType, int> currentFieldIndices = new Dictionary<fogEpanetResultType, int>();
					currentFieldIndices[fogEpanetResultType.LinkFlow] = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_FLOW_REL);
					currentFieldIndices[fogEpanetResultType.LinkFrictionFactor] = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_FRICTION_FACTOR);
					currentFieldIndices[fogEpanetResultType.LinkUnitHeadloss] = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_HEAD_LOSS);
					currentFieldIndices[fogEpanetResultType.LinkQuality] = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_QUALITY);
					currentFieldIndices[fogEpanetResultType.LinkReactionRate] = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_REACTION_RATE);
					currentFieldIndices[fogEpanetResultType.LinkSetting] = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_SETTING);
					currentFieldIndices[fogEpanetResultType.LinkVelocity] = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_VELOCITY);
					IValueRepresentationConverter valueRepresentationConverter = new StatusValueConverter();
					IRowBuffer rowBuffer = GdbUtils.CreateRowBuffer(eSRITable);
					foreach (EpanetLinkResults linkResults in links.Values)
					{
						try
						{
							// PipeDirections is filled in CopyResultsToTables before this runs;
							// links without an entry get null, so the reused buffer never keeps
							// another link's direction.
							if (base.PipeDirections.ContainsKey(linkResults.LinkID))
							{
								GdbUtils.SetRowValue(rowBuffer, geometryDirectionIndex, (object)base.PipeDirections[linkResults.LinkID]);
							}
							else
							{
								GdbUtils.SetRowValue(rowBuffer, geometryDirectionIndex, (object)null);
							}
							GdbUtils.SetRowValue(rowBuffer, pipeIdIndex, linkResults.LinkID);
							fogEpanetStatisticParameters statisticParameter = fogEpanetStatisticParameters.Average;
							GdbUtils.SetRowValue(rowBuffer, avgFlowIndex, linkResults.GetStatistics(fogEpanetResultType.LinkFlow, statisticParameter));
							GdbUtils.SetRowValue(rowBuffer, avgFrictionFactorIndex, linkResults.GetStatistics(fogEpanetResultType.LinkFrictionFactor, statisticParameter));
							GdbUtils.SetRowValue(rowBuffer, avgHeadLossIndex, linkResults.GetStatistics(fogEpanetResultType.LinkUnitHeadloss, statisticParameter));
							GdbUtils.SetRowValue(rowBuffer, avgQualityIndex, linkResults.GetStatistics(fogEpanetResultType.LinkQuality, statisticParameter));
							GdbUtils.SetRowValue(rowBuffer, avgReactionRateIndex, linkResults.GetStatistics(fogEpanetResultType.LinkReactionRate, statisticParameter));
							GdbUtils.SetRowValue(rowBuffer, avgSettingsIndex, linkResults.GetStatistics(fogEpanetResultType.LinkSetting, statisticParameter));
							GdbUtils.SetRowValue(rowBuffer, avgVelocityIndex, linkResults.GetStatistics(fogEpanetResultType.LinkVelocity, statisticParameter));
							statisticParameter = fogEpanetStatisticParameters.Max;
							GdbUtils.SetRowValue(rowBuffer, maxFlowIndex, linkResults.GetStatistics(fogEpanetResultType.LinkFlow, statisticParameter));
							GdbUtils.SetRowValue(rowBuffer, maxFrictionFactorIndex, linkResults.GetStatistics(fogEpanetResultType.LinkFrictionFactor, statisticParameter));
							GdbUtils.SetRowValue(rowBuffer, maxHeadLossIndex, linkResults.GetStatistics(fogEpanetResultType.LinkUnitHeadloss, statisticParameter));
							GdbUtils.SetRowValue(rowBuffer, maxQualityIndex, linkResults.GetStatistics(fogEpanetResultType.LinkQuality, statisticParameter));
							GdbUtils.SetRowValue(rowBuffer, maxReactionRateIndex, linkResults.GetStatistics(fogEpanetResultType.LinkReactionRate, statisticParameter));
							GdbUtils.SetRowValue(rowBuffer, maxSettingIndex, linkResults.GetStatistics(fogEpanetResultType.LinkSetting, statisticParameter));
							GdbUtils.SetRowValue(rowBuffer, maxVelocityIndex, linkResults.GetStatistics(fogEpanetResultType.LinkVelocity, statisticParameter));
							statisticParameter = fogEpanetStatisticParameters.Min;
							GdbUtils.SetRowValue(rowBuffer, minFlowIndex, linkResults.GetStatistics(fogEpanetResultType.LinkFlow, statisticParameter));
							GdbUtils.SetRowValue(rowBuffer, minFrictionFactorIndex, linkResults.GetStatistics(fogEpanetResultType.LinkFrictionFactor, statisticParameter));
							GdbUtils.SetRowValue(rowBuffer, minHeadLossIndex, linkResults.GetStatistics(fogEpanetResultType.LinkUnitHeadloss, statisticParameter));
							GdbUtils.SetRowValue(rowBuffer, minQualityIndex, linkResults.GetStatistics(fogEpanetResultType.LinkQuality, statisticParameter));
							GdbUtils.SetRowValue(rowBuffer, minReactionRateIndex, linkResults.GetStatistics(fogEpanetResultType.LinkReactionRate, statisticParameter));
							GdbUtils.SetRowValue(rowBuffer, minSettingIndex, linkResults.GetStatistics(fogEpanetResultType.LinkSetting, statisticParameter));
							GdbUtils.SetRowValue(rowBuffer, minVelocityIndex, linkResults.GetStatistics(fogEpanetResultType.LinkVelocity, statisticParameter));
							// CUR_FLOW gets the absolute value, while the LinkFlow entry in
							// currentFieldIndices writes the signed value to CUR_FLOW_REL: -2.5 is
							// stored as 2.5 and -2.5. Missing values are written as null so
							// nothing carries over.
							if (currentValues[fogEpanetResultType.LinkFlow].TryGetValue(linkResults.LinkID, out var currentValue))
							{
								GdbUtils.SetRowValue(rowBuffer, curFlowIndex, Math.Abs(currentValue));
							}
							else
							{
								GdbUtils.SetRowValue(rowBuffer, curFlowIndex, null);
							}
							// Status arrives as a float and goes through StatusValueConverter
							// before writing. These lookups expect LinkFlow and LinkStatus to be
							// keys of currentValues; if one is not, the lookup throws and the
							// catch drops that link's row.
							if (currentValues[fogEpanetResultType.LinkStatus].TryGetValue(linkResults.LinkID, out currentValue))
							{
								GdbUtils.SetRowValue(rowBuffer, curStatusIndex, valueRepresentationConverter.ConvertValue((object)currentValue));
							}
							else
							{
								GdbUtils.SetRowValue(rowBuffer, curStatusIndex, null);
							}
							FillRowBufferWithCurrentValues(rowBuffer, linkResults.LinkID, currentValues, currentFieldIndices);
							cursor.InsertRow(rowBuffer);
							m_appContext.StepProgressBar();
						}
						catch (Exception)
						{
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

		protected override void DeleteSimulationResult(IFogResultName resultName)
		{
			// Removes the entry's repository folder; a null name does nothing.
			if (resultName != null)
			{
				DeleteResultDirectory(((IFogResultNameLight)resultName).GUID);
			}
		}

		/// <summary>
		/// Returns the destination path, or null when the source is missing or creating or copying
		/// throws. An existing destination is overwritten.
		/// </summary>
		private string CopyFileToDirectory(string fileName, string directoryName)
		{
			string result = null;
			if (File.Exists(fileName))
			{
				try
				{
					if (!Directory.Exists(directoryName))
					{
						Directory.CreateDirectory(directoryName);
					}
					result = Path.Combine(directoryName, Path.GetFileName(fileName));
					File.Copy(fileName, result, overwrite: true);
				}
				catch (Exception)
				{
					result = null;
				}
			}
			return result;
		}

		private void DeleteResultDirectory(string guid)
		{
			// Does nothing for an empty GUID or an invalid computation path; otherwise the folder
			// and everything in it are deleted, with the recursive flag set.
			if (!string.IsNullOrEmpty(guid) && base.IsComputationPathValid)
			{
				string resultDirectory = Path.Combine(ResultRepositoryPath, guid);
				FileSystemContext.Default.DeleteDirectory(resultDirectory, true);
			}
		}

		/// <summary>
		/// True while loaded results are held on the project's simulation.
		/// </summary>
		public override bool SimulationResultExists => SimulationResults != null;

		protected override void SetCurrentStepResultValues()
		{
			// Runs for each time step; does nothing when no result is loaded.
			if (SimulationResultExists)
			{
				UpdateProjectAccordingToCurrentTime(SimulationResults);
			}
		}

		/// <summary>
		/// For each time step: shows the progress bar, moves every dynamic layer to the current
		/// time, rewrites the current-value columns when ShowCurrentTabularData is set, then hides
		/// the bar.
		/// </summary>
		private void UpdateProjectAccordingToCurrentTime(EpanetSimulationResults simulationResults)
		{
			if (simulationResults != null)
			{
				// This counts every node and link for the progress bar, but only rows that are
				// updated step it. A null Links or Nodes counts as none.
				int itemCount = ((simulationResults.Links != null) ? simulationResults.Links.Count : 0) +
					((simulationResults.Nodes != null) ? simulationResults.Nodes.Count : 0);
				m_appContext.ShowProgressBar(Resources.CURRENT_RESULTS_LOADING_PROGRESS, 0, itemCount);
				IEnumerable<IDynamicResultLayer> dynamicLayers = m_appContext.DefaultMapContext.GetLayers(ArcMapLayerType.TOCLayer).OfType<IDynamicResultLayer>();
				int currentTime = (int)base.SimulationTimer.CurrentTimeStep;
				// Layers receive the reported time returned for the timer's current step, not the
				// raw step value.
				int time = (int)base.SimulationTimer.GetNearestReportedTime(currentTime);
				foreach (IDynamicResultLayer layer in dynamicLayers)
				{
					layer.CurrentDataTimeStep = time;
					// Only live-link layers are given data by the result layer manager; other
					// dynamic layers only receive the time step.
					if (layer is ILiveLinkDynamicResultLayer)
					{
						base.ResultLayerManager.AddDynamicDataToResultLayer(layer);
					}
				}
				if (simulationResults.ShowCurrentTabularData)
				{
					UpdateNodeCurrentResults(simulationResults);
					UpdateLinkCurrentResults(simulationResults);
				}
				m_appContext.HideProgressBar();
			}
		}

		/// <summary>
		/// Rewrites only the CUR_* columns of rows already in the manhole result table and inserts
		/// nothing, so the rows must come from an earlier CopyResultsToTables.
		/// </summary>
		private void UpdateNodeCurrentResults(EpanetSimulationResults simulationResults)
		{
			Dictionary<fogEpanetResultType, IDictionary<string, float>> currentValues = CollectCurrentResultsOfTypes(EpanetSimulationResults.NodeResultTypes, simulationResults);
			IDictionary<string, EpanetNodeResults> nodes = simulationResults.Nodes;
			if (nodes == null || nodes.Count == 0)
			{
				return;
			}
			IFogElement element = m_project.Structure[StructureConstants.ManholeResults.ELEMENT_NAME];
			// The null filter makes the cursor visit every row of the table.
			using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(element.ESRITable, (IQueryFilter)null))
			{
				Dictionary<fogEpanetResultType, int> currentFieldIndices = new Dictionary<fogEpanetResultType, int>();
				currentFieldIndices[fogEpanetResultType.NodeDemand] = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.CUR_DEMAND);
				currentFieldIndices[fogEpanetResultType.NodePressure] = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.CUR_PRESSURE);
				currentFieldIndices[fogEpanetResultType.NodeQuality] = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.CUR_QUALITY);
				currentFieldIndices[fogEpanetResultType.NodeTotalHead] = element.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.CUR_TOTAL_HEAD);
				int time = (int)base.SimulationTimer.CurrentTimeStep;
				base.SimulationTimer.GetNearestReportedTime(time);
				foreach (IRow row in cursor.Rows)
				{
					string manholeId = element.GetRowValue<string>((IRowBuffer)row, StructureConstants.ManholeResults.MANHOLE_ID);
					// Rows with an empty id, or an id not among the loaded nodes, are left
					// unchanged and do not step the progress bar.
					if (!string.IsNullOrEmpty(manholeId) && nodes.ContainsKey(manholeId))
					{
						FillRowBufferWithCurrentValues((IRowBuffer)row, manholeId, currentValues, currentFieldIndices);
						cursor.UpdateCurrent();
						m_appContext.StepProgressBar();
					}
				}
			}
		}

		/// <summary>
		/// Pipe counterpart that also updates CUR_FLOW, as an absolute value, and CUR_STATUS.
		/// Unlike the insert path, a missing current flow or status leaves the column's existing
		/// value in place.
		/// </summary>
		private void UpdateLinkCurrentResults(EpanetSimulationResults simulationResults)
		{
			Dictionary<fogEpanetResultType, IDictionary<string, float>> currentValues = CollectCurrentResultsOfTypes(EpanetSimulationResults.LinkResultTypes, simulationResults);
			IDictionary<string, EpanetLinkResults> links = simulationResults.Links;
			if (links == null || links.Count == 0)
			{
				return;
			}
			IValueRepresentationConverter valueRepresentationConverter = new StatusValueConverter();
			IFogElement element = m_project.Structure[StructureConstants.PipeResults.ELEMENT_NAME];
			using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(element.ESRITable, (IQueryFilter)null))
			{
				int pipeIdIndex = element.Fields.FindESRIIndex(StructureConstants.PipeResults.PIPE_ID);
				int curFlowIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_FLOW);
				int curStatusIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_STATUS);
				Dictionary<fogEpanetResultType, int> currentFieldIndices = new Dictionary<fogEpanetResultType, int>();
				currentFieldIndices[fogEpanetResultType.LinkFlow] = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_FLOW_REL);
				currentFieldIndices[fogEpanetResultType.LinkFrictionFactor] = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_FRICTION_FACTOR);
				currentFieldIndices[fogEpanetResultType.LinkUnitHeadloss] = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_HEAD_LOSS);
				currentFieldIndices[fogEpanetResultType.LinkQuality] = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_QUALITY);
				currentFieldIndices[fogEpanetResultType.LinkReactionRate] = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_REACTION_RATE);
				currentFieldIndices[fogEpanetResultType.LinkSetting] = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_SETTING);
				currentFieldIndices[fogEpanetResultType.LinkVelocity] = element.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_VELOCITY);
				int updatedCount = 0;
				string pipeId = null;
				int time = (int)base.SimulationTimer.CurrentTimeStep;
				base.SimulationTimer.GetNearestReportedTime(time);
				EpanetLinkResults link = null;
				foreach (IRow row in cursor.Rows)
				{
					pipeId = GdbUtils.GetRowValue((IRowBuffer)row, pipeIdIndex) as string;
					// Rows with no id, or an id not among the loaded links, are skipped without
					// updating.
					if (string.IsNullOrEmpty(pipeId) || !links.TryGetValue(pipeId, out link))
					{
						continue;
					}
					FillRowBufferWithCurrentValues((IRowBuffer)row, pipeId, currentValues, currentFieldIndices);
					if (currentValues[fogEpanetResultType.LinkFlow].TryGetValue(pipeId, out var currentValue))
					{
						GdbUtils.SetRowValue((IRowBuffer)row, curFlowIndex, (object)Math.Abs(currentValue));
					}
					if (currentValues[fogEpanetResultType.LinkStatus].TryGetValue(pipeId, out currentValue))
					{
						GdbUtils.SetRowValue((IRowBuffer)row, curStatusIndex, valueRepresentationConverter.ConvertValue((object)currentValue));
					}
					cursor.UpdateCurrent();
					updatedCount++;
					m_appContext.StepProgressBar();
				}
			}
		}

		/// <summary>
		/// For each type-to-column pair, writes the value only when the column index is at least
		/// zero and the item has a value of that type; other columns keep whatever the buffer held.
		/// For example, a NodePressure column at index 7 and a pressure of 42.5 for J1 store 42.5
		/// in column 7, while an index of -1 writes nothing.
		/// </summary>
		private void FillRowBufferWithCurrentValues(IRowBuffer rowBuffer, string itemID, Dictionary<fogEpanetResultType, IDictionary<string, float>> currentValuesByType, Dictionary<fogEpanetResultType, int> fieldIndices)
		{
			float value;
			foreach (KeyValuePair<fogEpanetResultType, int> fieldIndex in fieldIndices)
			{
				if (fieldIndex.Value >= 0 && currentValuesByType[fieldIndex.Key].TryGetValue(itemID, out value))
				{
					GdbUtils.SetRowValue(rowBuffer, fieldIndex.Value, value);
				}
			}
		}

		public override void LoadPermanentResultsToLPDataSet(ISimulationResultElementSet result, string[] pipeIDs, string[] manholeIDs)
		{
			// Parameters arrive as pipe ids then manhole ids and are forwarded with the manhole
			// ids first.
			m_resultCurveConstructor.LoadPermanentResultsToProfile(result, manholeIDs, pipeIDs);
		}

		public override void LoadCurrentResultsToLPDataSet(ISimulationResultElementSet result, string[] manholeIDs, string[] pipeIDs)
		{
			// Current-value counterpart, forwarded with the same argument order.
			m_resultCurveConstructor.LoadCurrentResultsToProfile(result, manholeIDs, pipeIDs);
		}

		protected override void OnCurrentObjectChanged()
		{
			base.OnCurrentObjectChanged();
			// After the base handles the change, the time series constructor is pointed at the
			// newly loaded results, or at null when none loaded.
			m_resultTimeSeriesConstructor.SimulationResults = SimulationResults;
		}

		public override void ShowTimeSeries(IFogTimeSeriesDescription timeSeriesDescription, string id, IPoint sourcePoint)
		{
			// For the two detailed types 136 and 128 an empty id is accepted; all other types need
			// an id, and an empty one shows an info message instead.
			bool needsNoElementId = (int)timeSeriesDescription.DetailedType == 136 || (int)timeSeriesDescription.DetailedType == 128;
			if (string.IsNullOrEmpty(id) && !needsNoElementId)
			{
				m_appContext.ShowInfoMessage(Common.Properties.Resources.ERROR_CANT_FIND_ELEMENT_OF_RESULT);
				return;
			}
			EpanetSimulationResults simulationResults = SimulationResults;
			// Nothing is shown when no results are loaded or they have no results description.
			if (simulationResults != null && simulationResults.ResultsDescription != null)
			{
				IFOGTimeSeriesSet viewerTimeSeriesSet = GetViewerTimeSeriesSet();
				// The new series is appended to the viewer's current set, so earlier series stay.
				// The whole set is then reloaded and the current window shown; a null series shows
				// nothing.
				IFOGTimeSeries timeSeries = m_resultTimeSeriesConstructor.CreateAndFillTimeSeries(timeSeriesDescription, id);
				if (timeSeries != null)
				{
					((IFOGSpecificObjectTypedCollection<IFOGTimeSeries>)viewerTimeSeriesSet).Add(timeSeries);
					m_project.Structure.Simulation.TimeSeriesViewer.LoadData(viewerTimeSeriesSet);
					m_project.Structure.Simulation.TimeSeriesViewerWindows.ShowCurrentWindow();
				}
			}
		}

		/// <summary>
		/// Reuses the viewer's current data only when a viewer window exists; otherwise, or when
		/// that data is null, starts a new empty set for this project.
		/// </summary>
		private IFOGTimeSeriesSet GetViewerTimeSeriesSet()
		{
			IFOGTimeSeriesSet timeSeriesSet = null;
			if (!m_project.Structure.Simulation.TimeSeriesViewerWindows.IsEmpty)
			{
				timeSeriesSet = m_project.Structure.Simulation.TimeSeriesViewer.CurrentData;
			}
			if (timeSeriesSet == null)
			{
				timeSeriesSet = new FOGEpanetTimeSeriesSet(m_project);
			}
			return timeSeriesSet;
		}

		/// <summary>
		/// A missing time yields 0, and a negative decimals value skips rounding; for example,
		/// 3.14159 with decimals 2 gives 3.14.
		/// </summary>
		private double GetFromDictionaryByTime(IDictionary<int, float> currentDictionary, int existingTime, int decimals)
		{
			if (!currentDictionary.TryGetValue(existingTime, out var value))
			{
				value = 0f;
			}
			double result = value;
			if (decimals >= 0)
			{
				result = Math.Round(result, decimals);
			}
			return result;
		}

		/// <summary>
		/// Builds one dictionary per requested type, keyed by element id and filled by
		/// ReadCurrentResultsByType through the ref argument; each is stored exactly as returned.
		/// </summary>
		private Dictionary<fogEpanetResultType, IDictionary<string, float>> CollectCurrentResultsOfTypes(IList<fogEpanetResultType> resultTypes, EpanetSimulationResults simulationResults)
		{
			Dictionary<fogEpanetResultType, IDictionary<string, float>> dictionary = new Dictionary<fogEpanetResultType, IDictionary<string, float>>();
			foreach (fogEpanetResultType resultType in resultTypes)
			{
				IDictionary<string, float> resultDictionary = null;
				simulationResults.ReadCurrentResultsByType(resultType, ref resultDictionary);
				dictionary[resultType] = resultDictionary;
			}
			return dictionary;
		}

		/// <summary>
		/// Created by InstantiateResultsImporter; it only passes the manager and project to the
		/// base importer.
		/// </summary>
		private class EpanetResultsImporter : FogResultManager.BaseResultsImporter
		{
			public EpanetResultsImporter(FogResultManager resultManager, ICalveNia project)
				: base(resultManager, project)
			{
			}
		}
	}
}
