/*
 * Manages Epanet simulation results stored in a repository folder under the computation path, with
 * one subfolder per result entry named by its GUID. Importing copies external files into that
 * subfolder: a binary .out file with its recent .rpt reports, or a fire-flow .frb file with its
 * .xml. It then registers the entry from the loaded file's metadata. Selecting a current result
 * loads its output file into the simulation's Results property. That shared value is read by table
 * copying, the simulation timer, dynamic layer updates and time series display. Each of those does
 * nothing while it is null, so a result must be loaded before they have any effect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.ExportImport.ResultsManager.ResultReports;
using FOG.Project.FOG4Epanet.Properties;
using FOG.Project.FOG4Epanet.Results;
using FOG.Project.Results;
using FOG.Project.Structure;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Project.FOG4Epanet
{
  /// <summary>
  /// Result manager for Epanet projects. It works on the project structure's EpanetSimulation, and
  /// most methods read or replace that simulation's Results object through the SimulationResults
  /// property.
  /// </summary>
  internal sealed class EpanetResultManager : FogSimpleResultManager
  {
    /// <summary>
    /// Name of the subfolder appended to the computation path to form ResultRepositoryPath. Each
    /// imported result gets its own GUID-named folder beneath it.
    /// </summary>
    private const string EPANET_RESULT_DIRECTORY_NAME = "EpanetResult";
    /// <summary>
    /// Builds time series for the viewer. Its SimulationResults is re-pointed in
    /// OnCurrentObjectChanged, so it always reads the result that was current when the current
    /// object last changed.
    /// </summary>
    private readonly EpanetResultTimeSeriesConstructor m_resultTimeSeriesConstructor;
    /// <summary>
    /// Builds longitudinal profile curves. It is bound to the project structure once, here, and
    /// then used only by the two LP dataset methods.
    /// </summary>
    private readonly EpanetResultCurveConstructor m_resultCurveConstructor;

    /// <summary>
    /// Wires the Epanet-specific collaborators onto the base manager. Imported results become
    /// current by default, and animation ticks every 0.7 seconds.
    /// </summary>
    public EpanetResultManager(ICalveNia project)
      : base(project)
    {
      IsImportedResultCurrentByDefault = true;
      ResultLayerManager = new FOG.Project.FOG4Epanet.Results.EpanetResultLayerManager(project, this);
      SimulationTimer.AnimationTimerUpdateInterval = TimeSpan.FromSeconds(0.7);
      ResultReportsManager = new EpanetResultReportsManager(project);
      m_resultTimeSeriesConstructor = new EpanetResultTimeSeriesConstructor(
        m_project, m_appContext);
      m_resultCurveConstructor = new EpanetResultCurveConstructor()
      {
        Structure = m_project.Structure
      };
    }

    /// <summary>
    /// Supplies the importer instance to the base class. The nested importer type adds no behaviour
    /// beyond BaseResultsImporter.
    /// </summary>
    protected override BaseResultsImporter InstantiateResultsImporter()
    {
      return new EpanetResultsImporter(this, m_project);
    }

    /// <summary>
    /// Overridden with an empty body, so calls to it do nothing here. Results are reloaded through
    /// UpdateCurrentResultValueByCurrentResultItem instead.
    /// </summary>
    public override void UpdateLoadedResults()
    {}

    #region Result Repository

    /// <summary>
    /// Null whenever the computation path is not valid. For example, a computation path of D:\work
    /// gives D:\work\EpanetResult.
    /// </summary>
    public override string ResultRepositoryPath
    {
      get
      {
        return
          IsComputationPathValid
            ? Path.Combine(ComputationPath, EPANET_RESULT_DIRECTORY_NAME)
            : null;
      }
    }

    /// <summary>
    /// Decides whether a result file already lives inside the repository. This is a
    /// case-insensitive prefix comparison under the current culture. With no repository path,
    /// nothing counts as a repository item.
    /// </summary>
    protected override bool IsRepositoryItem(IFogResultName resultName)
    {
      // Guards the StartsWith call, which cannot take a null prefix.
      if (string.IsNullOrEmpty(ResultRepositoryPath))
      {
        return false;
      }
      return resultName.ResultFile.StartsWith(
        ResultRepositoryPath, StringComparison.CurrentCultureIgnoreCase);
    }

    #endregion

    #region Result File Handling

    /// <summary>
    /// Primary extension, given without a leading dot, matching the "out" used by
    /// Path.ChangeExtension during import.
    /// </summary>
    public override string ResultFileExtension
    { get { return "out"; } }

    /// <summary>
    /// Extra accepted extensions. The import code pairs frb and xml for fire-flow results.
    /// </summary>
    public override string[] AlternativeResultFileExtensions
    { get { return new[] { "frb", "xml" }; } }

    #endregion

    #region SimulationResult

    /// <summary>
    /// Stored on the project's simulation rather than in this class, so other code reading that
    /// simulation sees the same object. The cast throws if the simulation is not an
    /// EpanetSimulation.
    /// </summary>
    private EpanetSimulationResults SimulationResults
    {
      get { return ((EpanetSimulation)m_project.Structure.Simulation).Results; }
      set { ((EpanetSimulation)m_project.Structure.Simulation).Results = value; }
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Drops the loaded Epanet results before the base class performs its own unloading.
    /// </summary>
    protected override void UnloadResults()
    {
      SimulationResults = null;
      base.UnloadResults();
    }

    /// <summary>
    /// Reloads the current entry's output file. The simulation timer is initialised from its timing
    /// data only when loading succeeds. On failure SimulationResults becomes null and the timer
    /// keeps its previous state.
    /// </summary>
    protected override void UpdateCurrentResultValueByCurrentResultItem()
    {
      SimulationResults = CreateSimulationResultForCurrentName();
      if (SimulationResults != null)
      {
        SimulationTimer.Init(SimulationResults.TimingData, false);
      }
    }

    /// <summary>
    /// Returns null in each of three cases: the computation path is invalid, no result file is
    /// found in the current entry's folder, or the file fails to load.
    /// </summary>
    private EpanetSimulationResults CreateSimulationResultForCurrentName()
    {
      if (!IsComputationPathValid)
      {
        return null;
      }
      string fullFilePath = GetCurrentResultOutputFilePath();
      if (string.IsNullOrEmpty(fullFilePath) || (!File.Exists(fullFilePath)))
      {
        return null;
      }
      // Hydraulic and quality results
      var result = new EpanetSimulationResults(m_project);
      // Loads with the second argument true here, whereas the import path passes false when it
      // only needs the file's metadata.
      if (!result.LoadOutputFile(fullFilePath, true))
      {
        return null;
      }
      return result;
    }

    /// <summary>
    /// Asks the user only when a current entry exists but its results failed to load. True is
    /// returned only on a Yes answer; any other answer keeps the entry.
    /// </summary>
    protected override bool MustRemoveInvalidResult()
    {
      if ((Current != null) && (SimulationResults == null) && (DialogResult.Yes == m_appContext.ShowMessage(
        FOG.Common.Properties.Resources.QUESTION_DO_YOU_WANT_TO_REMOVE_RESULT,
        FOG.Common.Properties.Resources.QUESTION_CAPTION,
        MessageBoxButtons.YesNo, MessageBoxIcon.Question)))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Delegates to CopyResultsToTables, which does nothing when no results are loaded.
    /// </summary>
    protected override void UpdateTableValues()
    {
      CopyResultsToTables(SimulationResults);
    }

    /// <summary>
    /// Imports an external result file. Non-Epanet files fail with a message, and an invalid
    /// computation path fails silently. Files already inside the repository are reused or loaded in
    /// place. Any other file is copied into a new GUID folder and loaded from there. The returned
    /// summary records success or failure, and carries the new entry once one is created.
    /// </summary>
    protected override ResultsImportOperationSummary ImportResultFromFile(IFogExternalResultName externalResultName)
    {
      string externalResultFilePath = externalResultName.FilePath;
      var operationSummary = new ResultsImportOperationSummary();
      if (!EpanetSimulationResults.IsEpanetResultFile(externalResultFilePath))
      {
        operationSummary.RegisterFailure(Resources.NOT_EPANET_RESULT_FILE);
        return operationSummary;
      }
      // Checked after the file type, so a non-Epanet file reports its own message even when the
      // computation path is also invalid.
      if (!ValidateComputationPath())
      {
        operationSummary.RegisterSilentFailure();
        return operationSummary;
      }
      // pre compute some values at start
      bool requiresCopyToRepository = false;
      if (IsRepositoryItem(externalResultName))
      {
        // The GUID is the repository subfolder the file sits in. An empty GUID leaves the flag
        // false, so the file is copied like an external one.
        externalResultName.GUID = DeriveSimulationGuidFromPath(externalResultFilePath);
        if (externalResultName.GUID.Length > 0)
        {
          requiresCopyToRepository = true;
          // Re-importing a file whose GUID already has an entry reuses that entry instead of
          // creating a duplicate.
          IFogResultName existing = FindExistingResult(externalResultName);
          if (existing != null)
          {
            return AssignExistingResultAsImportOperation(existing);
          }
        }
      }
      // The new entry's GUID names the destination folder used below.
      var newResultName = CreateImportingResultName(externalResultName);
      operationSummary.ResultName = newResultName;
      if (requiresCopyToRepository)
      {
        return ImportNewRepositoryFile(externalResultFilePath, newResultName);
      }
      // copy result files to project directory (local repository)
      string directoryPath = Path.Combine(ResultRepositoryPath, newResultName.GUID);
      string newFileCopyPath = String.Empty;
      // For binary results, the .out file beside the selected file is what gets copied and loaded,
      // even when the user picked a file with another extension.
      if (EpanetSimulationResults.IsBinaryResultFile(externalResultFilePath))
      {
        string externalOutFilePath = Path.ChangeExtension(
          externalResultFilePath, "out");
        newFileCopyPath =
          CopyFileToDirectory(externalOutFilePath, directoryPath);
        // out, inp and report (.rpt) must be copied
        string externalInpFilePath = Path.ChangeExtension(
          externalResultFilePath, "inp");
        string externalDirectory = Path.GetDirectoryName(externalResultFilePath);
        // Without a matching .inp file, no report files are copied at all.
        if (File.Exists(externalInpFilePath))
        {
          DateTime inpFileLastWriteTime =
            new FileInfo(externalInpFilePath).LastWriteTime;
          // Takes every .rpt file in the folder, not only one with the same base name. Reports
          // older than the .inp are skipped. For example, with the .inp written at 10:00, a report
          // written at 09:59 is skipped and one written at 10:05 is copied.
          foreach (string reportFilePath in Directory.GetFiles(externalDirectory, "*.rpt"))
          {
            FileInfo reportFileInfo = new FileInfo(reportFilePath);
            if (reportFileInfo.LastWriteTime < inpFileLastWriteTime)
            {
              continue;
            }
            CopyFileToDirectory(reportFilePath, directoryPath);
          }
        }
      }
      else if (EpanetSimulationResults.IsFireFlowResultFile(externalResultFilePath))
      {
        string externalXmlFilePath = Path.ChangeExtension(
          externalResultFilePath, "xml");
        string externalFrbFilePath = Path.ChangeExtension(
          externalResultFilePath, "frb");
        // xml must also be copied
        CopyFileToDirectory(externalXmlFilePath, directoryPath);
        // cpy results in frb format
        newFileCopyPath =
          CopyFileToDirectory(externalFrbFilePath, directoryPath);
      }
      // Stays empty when the file is neither binary nor fire-flow, or when the main copy failed.
      // Both cases are reported as a copy failure.
      if (!string.IsNullOrEmpty(newFileCopyPath))
      {
        return ImportNewRepositoryFile(newFileCopyPath, newResultName);
      }
      operationSummary.RegisterFailure(Resources.CANT_COPY_RESULTS_TO_REPOSITORY);
      return operationSummary;
    }

    /// <summary>
    /// Extracts the path segment right after the repository path and its backslash, up to the next
    /// backslash. For example, with repository D:\work\EpanetResult (20 characters) and file
    /// D:\work\EpanetResult\g1\a.out, the start index is 21 and the next backslash is at 23, giving
    /// length 2 and "g1". The file must sit in a subfolder; with no further backslash the length
    /// comes out negative and Substring throws.
    /// </summary>
    private string DeriveSimulationGuidFromPath(string resultFileName)
    {
      int startFromIndex = ResultRepositoryPath.Length + "\\".Length;
      string guid =
        resultFileName.Substring(
          startFromIndex,
          resultFileName.IndexOf("\\", startFromIndex + 1) - startFromIndex);
      return guid;
    }

    /// <summary>
    /// Loads the file only to read its metadata, then fills the entry. The summary carries the
    /// entry in both outcomes, but success is registered only when loading worked.
    /// </summary>
    private ResultsImportOperationSummary ImportNewRepositoryFile(string resultFileName,
      IFogResultName resultObject)
    {
      var operationSummary = new ResultsImportOperationSummary()
      {
        ResultName = resultObject
      };
      var simulationResults = new EpanetSimulationResults(m_project);
      if (simulationResults.LoadOutputFile(resultFileName, false))
      {
        InitializeResultManagerEntryMainProperties(resultObject, resultFileName, simulationResults);
        operationSummary.RegisterSuccess();
      }
      else
      {
        operationSummary.RegisterFailure(Resources.CANT_LOAD_RESULT_FILE);
      }
      return operationSummary;
    }

    /// <summary>
    /// Copies the description into Remark1 and copies the version. It stamps the import time with
    /// local time and stores the file's bare name.
    /// </summary>
    private static void InitializeResultManagerEntryMainProperties(
      IFogResultName resultObject,
      string resultFileName, EpanetSimulationResults simulationResults)
    {
      resultObject.Remark1 = simulationResults.Description;
      resultObject.Version = simulationResults.Version;

      // Stores neither directory nor extension. For example, D:\work\EpanetResult\g1\a.out is
      // stored as "a".
      resultObject.ResultFile = Path.GetFileNameWithoutExtension(resultFileName);
      resultObject.ImportDate = DateTime.Now;
    }

    #endregion

    #region RestoreLastResult

    /// <summary>
    /// After the base restores the last current entry, the results are reloaded so the timer and
    /// tables match it. This is skipped when nothing was restored or the path is invalid.
    /// </summary>
    public override void RestoreLastCurrentResult()
    {
      base.RestoreLastCurrentResult();
      if ((Current != null) && IsComputationPathValid)
      {
        UpdateCurrentResultValueByCurrentResultItem();
      }
    }

    #endregion

    #region Clear

    /// <summary>
    /// Deletes every entry's result folder, then lets the base clear its own state and drops the
    /// loaded results. It then collects, waits for pending finalizers and collects again, so
    /// objects finalized in between are reclaimed in the second pass.
    /// </summary>
    public override void Clear()
    {
      // This query is lazy. It is enumerated by the loop below, before base.Clear runs, and null
      // entries are skipped.
      var guidsToDelete = ResultManagerObjects.Where(rmObj => rmObj != null)
        .Select(rmObj => rmObj.GUID);
      foreach (string guid in guidsToDelete)
      {
        DeleteResultDirectory(guid);
      }
      base.Clear();
      SimulationResults = null;
      GC.Collect();
      GC.WaitForPendingFinalizers();
      GC.Collect();
    }

    /// <summary>
    /// Returns the GUID folder of the current entry, or null when the repository path is empty, the
    /// repository folder is missing, or nothing is current. The GUID folder itself is not checked
    /// here.
    /// </summary>
    public string GetCurrentResultOutputDirectoryPath()
    {
      if (string.IsNullOrEmpty(ResultRepositoryPath) ||
        (!Directory.Exists(ResultRepositoryPath)) || (Current == null))
      {
        return null;
      }
      return Path.Combine(ResultRepositoryPath, Current.GUID);
    }

    /// <summary>
    /// Finds the loadable file in the current entry's folder. It takes the first top-level file
    /// that is either a fire-flow or a binary result, and returns null when the folder is missing
    /// or holds neither.
    /// </summary>
    private string GetCurrentResultOutputFilePath()
    {
      string outputFolder = GetCurrentResultOutputDirectoryPath();
      if (string.IsNullOrEmpty(outputFolder) || (!Directory.Exists(outputFolder)))
      {
        return null;
      }
      string[] fileNames = Directory.GetFiles(outputFolder, "*.*",
        SearchOption.TopDirectoryOnly);
      string resultFileName =
        fileNames.FirstOrDefault(
          fileName => EpanetSimulationResults.IsFireFlowResultFile(fileName) ||
            EpanetSimulationResults.IsBinaryResultFile(fileName));
      if (string.IsNullOrEmpty(resultFileName))
      {
        return null;
      }
      // Directory.GetFiles already returns paths that begin with outputFolder. When that folder is
      // rooted, Path.Combine returns the second argument unchanged.
      return Path.Combine(outputFolder, resultFileName);
    }

    #endregion

    #region Copy Results To Tables

    /// <summary>
    /// Rewrites the result tables from the given results. The tables are cleared first. Fire-flow
    /// results take a separate path without a progress bar. Other results need non-empty node and
    /// link sets, and then show one progress step per inserted node or link row.
    /// </summary>
    private void CopyResultsToTables(EpanetSimulationResults simResult)
    {
      if (simResult == null)
      {
        return;
      }
      ClearSimulationResultTables();
      // Pumps the message queue between the long table operations so the user interface can
      // repaint.
      Application.DoEvents();
      if (simResult.SimulationType == FOGEpanetSimulationType.FireFlow)
      {
        CopyFireFlowResultsToTable(simResult);
        return;
      }
      // Copy hydraulic and quality results
      if ((simResult.Nodes == null) || (simResult.Nodes.Count == 0) ||
        (simResult.Links == null) || (simResult.Links.Count == 0))
      {
        return;
      }
      // The maximum equals the node count plus the link count. For example, 120 nodes and 150
      // links give 270, matching one StepProgressBar per inserted row.
      m_appContext.ShowProgressBar(
        FOG.Common.Properties.Resources.CAPTION_COPYING_RESULTS_TO_TABLES_PROGRESS, 0,
        simResult.Nodes.Count + simResult.Links.Count);
      // Must be computed before CopyLinkResultsToTables, which reads PipeDirections to fill each
      // pipe's geometry direction field.
      PipeDirections = AnalyzePipeDirections();
      // When neither the statistics flag nor the current-data flag is set, the tables stay cleared
      // and only the progress bar is shown and hidden.
      if (simResult.ShowStatisticsTabularData || simResult.ShowCurrentTabularData)
      {
        CopyNodeResultsToTables(simResult);
        Application.DoEvents();
        CopyLinkResultsToTables(simResult);
      }
      Application.DoEvents();
      m_appContext.HideProgressBar();
    }

    /// <summary>
    /// Writes one manhole result row per node from fire-flow results. The five values read for a
    /// node map, in order, to minimum flow capacity, maximum flow capacity, design pressure,
    /// residual pressure and violating node index. Any exception ends the whole copy silently.
    /// </summary>
    private void CopyFireFlowResultsToTable(EpanetSimulationResults simResult)
    {
      string[] nodeIds;
      IFogElement manholeResultsElement;
      ITable table;
      FOGCursor cursor;
      int manholeIdFieldIndex;
      int maxFlowCapacityFieldIndex;
      int minFlowCapacityFieldIndex;
      int designPressureFieldIndex;
      int residualPressureFieldIndex;
      int violatingNodeIdFieldIndex;
      IRowBuffer fireFlowRowBuffer;
      fogEpanetResultType[] ffResultTypes;
      FOGEpanetResultEntriesCollection resultEntries;
      float[] ffResultValues;
      float minFlowCapacity;
      float maxFlowCapacity;
      float designPressure;
      float residualPressure;
      int actualViolatingNodeIndex;
      string actualViolatingNodeId;
      try
      {
        // Node IDs come from the NodeDemand entries of the "Nodes" group. Their order also serves
        // as the lookup table for violating node indices below.
        nodeIds = simResult.ResultsDescription.GetEntryIds(
          fogEpanetResultType.NodeDemand, "Nodes"
          );
        // Result reading is prepared only for this scope and disposed once every row has been
        // inserted.
        using (simResult.PrepareResultsReading())
        {
          // prepare output table
          manholeResultsElement = m_project.Structure[StructureConstants.ManholeResults.ELEMENT_NAME];
          table = manholeResultsElement.ESRITable;
          using (cursor = FOGCursor.MakeInsertCursor(table, true))
          {
            // analyze
            manholeIdFieldIndex = manholeResultsElement.Fields.FindESRIIndex(StructureConstants.ManholeResults.MANHOLE_ID);
            maxFlowCapacityFieldIndex = manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.MAX_FLOW_CAPACITY);
            minFlowCapacityFieldIndex = manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.MIN_FLOW_CAPACITY);
            designPressureFieldIndex = manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.DESIGN_PRESSURE);
            residualPressureFieldIndex = manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.RESIDUAL_PRESSURE);
            violatingNodeIdFieldIndex = manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.VIOLATING_NODE_ID);
            // A single buffer is reused for every node. All six fields are assigned on each pass,
            // so no value carries over from the previous node.
            fireFlowRowBuffer = GdbUtils.CreateRowBuffer(table);
            ffResultTypes = new[]
					{
						fogEpanetResultType.NodeDemand,
						fogEpanetResultType.NodeExceedingDemand,
						fogEpanetResultType.NodePressure,
						fogEpanetResultType.NodeResidualPressure,
						fogEpanetResultType.NodeFireflowViolatingNode
					};
            foreach (string nodeId in nodeIds)
            {
              resultEntries = simResult.MakeHeaderSelection(
                nodeId, ffResultTypes, "Nodes");
              ffResultValues = simResult.GetFireFlowValues(resultEntries);
              // Index 4 is read below, so this guard rejects arrays of length 4 or less.
              // Five entries are expected, one per type in ffResultTypes, in that order.
              if ((ffResultValues == null) || (ffResultValues.Length <= 4))
              {
                continue;
              }
              minFlowCapacity = ffResultValues[0];
              maxFlowCapacity = ffResultValues[1];
              designPressure = ffResultValues[2];
              residualPressure = ffResultValues[3];
              // The float is truncated to an int. A result of int.MinValue skips the node without
              // a row, and any other negative value writes a null violating node ID. A
              // non-negative value indexes nodeIds; for example, 2.0 gives nodeIds[2].
              actualViolatingNodeIndex = (int)ffResultValues[4];
              if (actualViolatingNodeIndex == int.MinValue)
              {
                continue;
              }
              actualViolatingNodeId =
                (actualViolatingNodeIndex > -1) ? nodeIds[actualViolatingNodeIndex] : null;
              GdbUtils.SetRowValue(fireFlowRowBuffer, manholeIdFieldIndex, nodeId);
              GdbUtils.SetRowValue(fireFlowRowBuffer, maxFlowCapacityFieldIndex, maxFlowCapacity);
              GdbUtils.SetRowValue(fireFlowRowBuffer, minFlowCapacityFieldIndex, minFlowCapacity);
              GdbUtils.SetRowValue(fireFlowRowBuffer, designPressureFieldIndex, designPressure);
              GdbUtils.SetRowValue(fireFlowRowBuffer, residualPressureFieldIndex, residualPressure);
              GdbUtils.SetRowValue(fireFlowRowBuffer, violatingNodeIdFieldIndex, actualViolatingNodeId);
              cursor.InsertRow(fireFlowRowBuffer);
            }
          }
        }
      }
      catch (Exception)
      {}
    }

    /// <summary>
    /// Inserts one manhole result row per simulated node. Each row holds average, maximum and
    /// minimum demand, pressure, quality and total head, followed by the node's current values. A
    /// failure on one node skips only that row, while a failure outside the loop ends the copy
    /// silently.
    /// </summary>
    private void CopyNodeResultsToTables(EpanetSimulationResults simulationResults)
    {
      // Current values are read once for all node types, then looked up per node ID inside the
      // loop.
      Dictionary<fogEpanetResultType, IDictionary<string, float>> currentValuesByType =
        CollectCurrentResultsOfTypes(EpanetSimulationResults.NodeResultTypes, simulationResults);
      IDictionary<string, EpanetNodeResults> resultsByNodeID = simulationResults.Nodes;
      if ((resultsByNodeID == null) || (resultsByNodeID.Count == 0))
      {
        return;
      }
      IFogElement manholeResultsElement = m_project.Structure[StructureConstants.ManholeResults.ELEMENT_NAME];
      var table = manholeResultsElement.ESRITable;
      try
      {
        using (var insertCursor = FOGCursor.MakeInsertCursor(table, 300))
        {
          // analyze
          int manholeIDFieldIndex = manholeResultsElement.Fields.FindESRIIndex(StructureConstants.ManholeResults.MANHOLE_ID);
          int avgDemandFieldIndex = manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.AVG_DEMAND);
          int avgPressureFieldIndex = manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.AVG_PRESSURE);
          int avgQualityFieldIndex = manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.AVG_QUALITY);
          int avgTotalHeadFieldIndex = manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.AVG_TOTAL_HEAD);
          int maxDemandFieldIndex = manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.MAX_DEMAND);
          int maxPressureFieldIndex = manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.MAX_PRESSURE);
          int maxQualityFieldIndex = manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.MAX_QUALITY);
          int maxTotalHeadFieldIndex = manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.MAX_TOTAL_HEAD);
          int minDemandFieldIndex = manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.MIN_DEMAND);
          int minPressureFieldIndex = manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.MIN_PRESSURE);
          int minQualityFieldIndex = manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.MIN_QUALITY);
          int minTotalHeadFieldIndex = manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.MIN_TOTAL_HEAD);
          // Maps each node result type to its current-value column. FillRowBufferWithCurrentValues
          // skips entries whose index is negative.
          var currentValueFieldsByResultType = new Dictionary<fogEpanetResultType, int>
				{
					{ fogEpanetResultType.NodeDemand, manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.CUR_DEMAND) },
					{ fogEpanetResultType.NodePressure,
						manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.CUR_PRESSURE)},
					{ fogEpanetResultType.NodeQuality,
						manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.CUR_QUALITY)},
					{ fogEpanetResultType.NodeTotalHead, manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.CUR_TOTAL_HEAD)}
				};

          var avgParameter = fogEpanetStatisticParameters.Average;
          var maxParameter = fogEpanetStatisticParameters.Max;
          var minParameter = fogEpanetStatisticParameters.Min;
          // One buffer is reused for all inserted rows; the statistics fields are overwritten on
          // every pass.
          var insertRowBuffer = GdbUtils.CreateRowBuffer(table);
          foreach (var nodeResult in resultsByNodeID.Values)
          {
            // This per-node catch also skips StepProgressBar for a failed node, so the bar may
            // stop short of its maximum.
            try
            {
              GdbUtils.SetRowValue(insertRowBuffer, manholeIDFieldIndex, nodeResult.NodeID);
              // avg statistics
              GdbUtils.SetRowValue(insertRowBuffer, avgDemandFieldIndex,
                nodeResult.GetStatistics(fogEpanetResultType.NodeDemand, avgParameter));
              GdbUtils.SetRowValue(insertRowBuffer, avgPressureFieldIndex,
                nodeResult.GetStatistics(fogEpanetResultType.NodePressure, avgParameter));
              GdbUtils.SetRowValue(insertRowBuffer, avgQualityFieldIndex,
                nodeResult.GetStatistics(fogEpanetResultType.NodeQuality, avgParameter));
              GdbUtils.SetRowValue(insertRowBuffer, avgTotalHeadFieldIndex,
                nodeResult.GetStatistics(fogEpanetResultType.NodeTotalHead, avgParameter));
              // max statistics
              GdbUtils.SetRowValue(insertRowBuffer, maxDemandFieldIndex,
                nodeResult.GetStatistics(fogEpanetResultType.NodeDemand, maxParameter));
              GdbUtils.SetRowValue(insertRowBuffer, maxPressureFieldIndex,
                nodeResult.GetStatistics(fogEpanetResultType.NodePressure, maxParameter));
              GdbUtils.SetRowValue(insertRowBuffer, maxQualityFieldIndex,
                nodeResult.GetStatistics(fogEpanetResultType.NodeQuality, maxParameter));
              GdbUtils.SetRowValue(insertRowBuffer, maxTotalHeadFieldIndex,
                nodeResult.GetStatistics(fogEpanetResultType.NodeTotalHead, maxParameter));
              // min statistics
              GdbUtils.SetRowValue(insertRowBuffer, minDemandFieldIndex,
                nodeResult.GetStatistics(fogEpanetResultType.NodeDemand, minParameter));
              GdbUtils.SetRowValue(insertRowBuffer, minPressureFieldIndex,
                nodeResult.GetStatistics(fogEpanetResultType.NodePressure, minParameter));
              GdbUtils.SetRowValue(insertRowBuffer, minQualityFieldIndex,
                nodeResult.GetStatistics(fogEpanetResultType.NodeQuality, minParameter));
              GdbUtils.SetRowValue(insertRowBuffer, minTotalHeadFieldIndex,
                nodeResult.GetStatistics(fogEpanetResultType.NodeTotalHead, minParameter));
              FillRowBufferWithCurrentValues(insertRowBuffer, nodeResult.NodeID,
                currentValuesByType, currentValueFieldsByResultType);
              insertCursor.InsertRow(insertRowBuffer);
              m_appContext.StepProgressBar();
            }
            catch (Exception)
            {}
          }
        }
      }
      catch (Exception)
      {}
    }

    /// <summary>
    /// Inserts one pipe result row per simulated link. Each row holds geometry direction, average,
    /// maximum and minimum statistics for seven link types, current flow modulus and status, and
    /// the remaining current values. A failure on one link skips only that row.
    /// </summary>
    private void CopyLinkResultsToTables(EpanetSimulationResults simulationResults)
    {
      Dictionary<fogEpanetResultType, IDictionary<string, float>> currentValuesByType =
        CollectCurrentResultsOfTypes(EpanetSimulationResults.LinkResultTypes, simulationResults);
      IDictionary<string, EpanetLinkResults> resultsByLinkID = simulationResults.Links;
      if ((resultsByLinkID == null) || (resultsByLinkID.Count == 0))
      {
        return;
      }
      IFogElement pipeResultsElement = m_project.Structure[StructureConstants.PipeResults.ELEMENT_NAME];
      var table = pipeResultsElement.ESRITable;
      try
      {
        using (var insertCursor = FOGCursor.MakeInsertCursor(table, 300))
        {
          // analyze
          int pipeIDFieldIndex = pipeResultsElement.Fields.FindESRIIndex(StructureConstants.PipeResults.PIPE_ID);
          int geometryDirectionFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.GEOMETRY_DIRECTION);
          int avgFlowFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.AVG_FLOW);
          int avgFrictionFactorFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.AVG_FRICTION_FACTOR);
          int avgHeadLossFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.AVG_HEAD_LOSS);
          int avgQualityFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.AVG_QUALITY);
          int avgReactionRateFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.AVG_REACTION_RATE);
          int avgSettingsFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.AVG_SETTINGS);
          int avgVelocityFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.AVG_VELOCITY);
          int maxFlowFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MAX_FLOW);
          int maxFrictionFactorFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MAX_FRICTION_FACTOR);
          int maxHeadLossFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MAX_HEAD_LOSS);
          int maxQualityFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MAX_QUALITY);
          int maxReactionRateFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MAX_REACTION_RATE);
          int maxSettingFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MAX_SETTING);
          int maxVelocityFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MAX_VELOCITY);
          int minFlowFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MIN_FLOW);
          int minFrictionFactorFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MIN_FRICTION_FACTOR);
          int minHeadLossFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MIN_HEAD_LOSS);
          int minQualityFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MIN_QUALITY);
          int minReactionRateFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MIN_REACTION_RATE);
          int minSettingFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MIN_SETTING);
          int minVelocityFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.MIN_VELOCITY);
          int curFlowModulusFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_FLOW);
          int curStatusFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_STATUS);
          // Maps link types to their current-value columns. Signed flow goes to CUR_FLOW_REL,
          // while CUR_FLOW receives its absolute value separately below.
          var currentValueFieldIndicesByResultType = new Dictionary<fogEpanetResultType, int>
				{
					{ fogEpanetResultType.LinkFlow, pipeResultsElement.Fields.FindESRIIndex(
            EpanetStructureConstants.PipeResults.CUR_FLOW_REL) },
					{ fogEpanetResultType.LinkFrictionFactor,
						pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_FRICTION_FACTOR)},
					{ fogEpanetResultType.LinkUnitHeadloss,
						pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_HEAD_LOSS)},
					{ fogEpanetResultType.LinkQuality,
						pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_QUALITY)},
					{ fogEpanetResultType.LinkReactionRate,
						pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_REACTION_RATE)},
					{ fogEpanetResultType.LinkSetting,
						pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_SETTING)},
					{ fogEpanetResultType.LinkVelocity, pipeResultsElement.Fields.FindESRIIndex(
            EpanetStructureConstants.PipeResults.CUR_VELOCITY)}
				};

          // Turns the numeric current status into the value stored in the status column.
          IValueRepresentationConverter statusConverter = new StatusValueConverter();

          var insertRowBuffer = GdbUtils.CreateRowBuffer(table);

          // Receives each TryGetValue result for the current flow and status lookups.
          float actualStatisticValue;
          foreach (var linkResult in resultsByLinkID.Values)
          {
            try
            {
              // Links without a computed direction get a null direction field, so the reused
              // buffer does not keep the previous link's value.
              if (PipeDirections.HasPipeDirection(linkResult.LinkID))
              {
                GdbUtils.SetRowValue(insertRowBuffer, geometryDirectionFieldIndex,
                  PipeDirections.GetOrientationAsDatabaseValue(linkResult.LinkID));
              }
              else
              {
                GdbUtils.SetRowValue(insertRowBuffer, geometryDirectionFieldIndex, null);
              }
              GdbUtils.SetRowValue(insertRowBuffer, pipeIDFieldIndex, linkResult.LinkID);
              // The same variable is reassigned to Max and then Min, giving three passes over the
              // same seven result types.
              var statisticParameter = fogEpanetStatisticParameters.Average;
              //  statistics
              GdbUtils.SetRowValue(insertRowBuffer, avgFlowFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkFlow, statisticParameter));
              GdbUtils.SetRowValue(insertRowBuffer, avgFrictionFactorFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkFrictionFactor, statisticParameter));
              GdbUtils.SetRowValue(insertRowBuffer, avgHeadLossFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkUnitHeadloss, statisticParameter));
              GdbUtils.SetRowValue(insertRowBuffer, avgQualityFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkQuality, statisticParameter));
              GdbUtils.SetRowValue(insertRowBuffer, avgReactionRateFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkReactionRate, statisticParameter));
              GdbUtils.SetRowValue(insertRowBuffer, avgSettingsFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkSetting, statisticParameter));
              GdbUtils.SetRowValue(insertRowBuffer, avgVelocityFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkVelocity, statisticParameter));
              statisticParameter = fogEpanetStatisticParameters.Max;
              //  statistics
              GdbUtils.SetRowValue(insertRowBuffer, maxFlowFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkFlow, statisticParameter));
              GdbUtils.SetRowValue(insertRowBuffer, maxFrictionFactorFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkFrictionFactor, statisticParameter));
              GdbUtils.SetRowValue(insertRowBuffer, maxHeadLossFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkUnitHeadloss, statisticParameter));
              GdbUtils.SetRowValue(insertRowBuffer, maxQualityFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkQuality, statisticParameter));
              GdbUtils.SetRowValue(insertRowBuffer, maxReactionRateFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkReactionRate, statisticParameter));
              GdbUtils.SetRowValue(insertRowBuffer, maxSettingFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkSetting, statisticParameter));
              GdbUtils.SetRowValue(insertRowBuffer, maxVelocityFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkVelocity, statisticParameter));
              statisticParameter = fogEpanetStatisticParameters.Min;
              //  statistics
              GdbUtils.SetRowValue(insertRowBuffer, minFlowFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkFlow, statisticParameter));
              GdbUtils.SetRowValue(insertRowBuffer, minFrictionFactorFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkFrictionFactor, statisticParameter));
              GdbUtils.SetRowValue(insertRowBuffer, minHeadLossFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkUnitHeadloss, statisticParameter));
              GdbUtils.SetRowValue(insertRowBuffer, minQualityFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkQuality, statisticParameter));
              GdbUtils.SetRowValue(insertRowBuffer, minReactionRateFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkReactionRate, statisticParameter));
              GdbUtils.SetRowValue(insertRowBuffer, minSettingFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkSetting, statisticParameter));
              GdbUtils.SetRowValue(insertRowBuffer, minVelocityFieldIndex,
                linkResult.GetStatistics(fogEpanetResultType.LinkVelocity, statisticParameter));
              // current flow
              if (currentValuesByType[fogEpanetResultType.LinkFlow].TryGetValue(
                linkResult.LinkID, out actualStatisticValue))
              {
                GdbUtils.SetRowValue(insertRowBuffer, curFlowModulusFieldIndex,
                  Math.Abs(actualStatisticValue));
              }
              else
              {
                GdbUtils.SetRowValue(insertRowBuffer, curFlowModulusFieldIndex, null);
              }
              //  current status
              if (currentValuesByType[fogEpanetResultType.LinkStatus].TryGetValue(
                linkResult.LinkID, out actualStatisticValue))
              {
                GdbUtils.SetRowValue(insertRowBuffer, curStatusFieldIndex,
                  statusConverter.ConvertValue(actualStatisticValue));
              }
              else
              {
                GdbUtils.SetRowValue(insertRowBuffer, curStatusFieldIndex, null);
              }
              FillRowBufferWithCurrentValues(insertRowBuffer, linkResult.LinkID,
                currentValuesByType, currentValueFieldIndicesByResultType);
              insertCursor.InsertRow(insertRowBuffer);
              m_appContext.StepProgressBar();
            }
            catch (Exception)
            {}
          }
        }
      }
      catch (Exception)
      {}
    }

    #endregion

    #region Delete Result

    /// <summary>
    /// Removes the entry's result folder from disk. A null entry is ignored.
    /// </summary>
    protected override void DeleteSimulationResult(IFogResultName resultName)
    {
      if (resultName == null)
      {
        return;
      }
      DeleteResultDirectory(resultName.GUID);
    }

    #endregion

    #region IO Operations

    /// <summary>
    /// Copies a file into the folder under its own file name, creating the folder if needed and
    /// overwriting an existing copy. Returns the new path, or null when the source does not exist
    /// or any IO step throws.
    /// </summary>
    private string CopyFileToDirectory(string fileName, string directoryName)
    {
      string newFilePath = null;
      if (File.Exists(fileName))
      {
        try
        {
          if (!Directory.Exists(directoryName))
          {
            Directory.CreateDirectory(directoryName);
          }
          newFilePath = Path.Combine(directoryName, Path.GetFileName(fileName));
          File.Copy(fileName, newFilePath, true);
        }
        catch (Exception)
        {
          newFilePath = null;
        }
      }
      return newFilePath;
    }

    /// <summary>
    /// Deletes the GUID subfolder of the repository when the computation path is valid.
    /// </summary>
    private void DeleteResultDirectory(string guid)
    {
      // The empty-GUID check matters because Path.Combine with an empty second part returns the
      // repository path itself.
      if (string.IsNullOrEmpty(guid))
      {
        return;
      }
      if (IsComputationPathValid)
      {
        string resultDirectoryPath =
          Path.Combine(ResultRepositoryPath, guid);
        FileSystemContext.Default.DeleteDirectory(resultDirectoryPath, true);
      }
    }

    #endregion

    #region Layer

    /// <summary>
    /// True once results are loaded into the simulation; used to gate per-step updates.
    /// </summary>
    public override bool SimulationResultExists
    {
      get { return (SimulationResults != null); }
    }

    /// <summary>
    /// Called for time-step changes. It does nothing until results are loaded.
    /// </summary>
    protected override void SetCurrentStepResultValues()
    {
      if (SimulationResultExists)
      {
        UpdateProjectAccordingToCurrentTime(SimulationResults);
      }
    }

    /// <summary>
    /// Moves the map and tables to the timer's current step. Every dynamic result layer is set to
    /// the nearest reported time, live-link layers get their dynamic data re-added, and
    /// current-value columns are rewritten only when the results ask for current tabular data.
    /// </summary>
    private void UpdateProjectAccordingToCurrentTime(EpanetSimulationResults simulationResults)
    {
      if (simulationResults == null)
      {
        return;
      }
      // Null node or link sets count as zero, so the progress maximum is never computed from a
      // null collection.
      int maxProgress = ((simulationResults.Links != null) ? simulationResults.Links.Count : 0) +
        ((simulationResults.Nodes != null) ? simulationResults.Nodes.Count : 0);
      m_appContext.ShowProgressBar(Resources.CURRENT_RESULTS_LOADING_PROGRESS, 0, maxProgress);
      var dynamicLayers = m_appContext.DefaultMapContext.GetLayers(ArcMapLayerType.All)
        .OfType<IDynamicResultLayer>();
      // The current step is truncated to an int before being snapped to the nearest reported time.
      // All layers receive that snapped value.
      int totalSeconds = (int)SimulationTimer.CurrentTimeStep;
      int nearestReportTime = (int)SimulationTimer.GetNearestReportedTime(totalSeconds);
      foreach (var dynamicLayer in dynamicLayers)
      {
        dynamicLayer.CurrentDataTimeStep = nearestReportTime;
        if (dynamicLayer is ILiveLinkDynamicResultLayer)
        {
          ResultLayerManager.AddDynamicDataToResultLayer(dynamicLayer);
        }
      }
      if (simulationResults.ShowCurrentTabularData)
      {
        UpdateNodeCurrentResults(simulationResults);
        UpdateLinkCurrentResults(simulationResults);
      }
      m_appContext.HideProgressBar();
    }

    /// <summary>
    /// Updates only the current-value columns of existing manhole result rows in place. Rows with
    /// an empty MANHOLE_ID, or one not among the simulated nodes, are left unchanged and do not
    /// step the progress bar.
    /// </summary>
    private void UpdateNodeCurrentResults(EpanetSimulationResults simulationResults)
    {
      Dictionary<fogEpanetResultType, IDictionary<string, float>> currentValuesByType =
        CollectCurrentResultsOfTypes(EpanetSimulationResults.NodeResultTypes, simulationResults);
      IDictionary<string, EpanetNodeResults> resultsByNodeID = simulationResults.Nodes;
      if ((resultsByNodeID == null) || (resultsByNodeID.Count == 0))
      {
        return;
      }
      IFogElement manholeResultsElement = m_project.Structure[StructureConstants.ManholeResults.ELEMENT_NAME];
      // The null filter means the cursor visits every row of the manhole results table.
      using (var cursor = FOGCursor.MakeUpdateCursor(
        manholeResultsElement.ESRITable, null))
      {
        var currentValueFieldsByResultType = new Dictionary<fogEpanetResultType, int>
				{
					{ fogEpanetResultType.NodeDemand,
						manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.CUR_DEMAND)},
					{ fogEpanetResultType.NodePressure,
						manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.CUR_PRESSURE)},
					{ fogEpanetResultType.NodeQuality,
						manholeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.ManholeResults.CUR_QUALITY)},
					{ fogEpanetResultType.NodeTotalHead, manholeResultsElement.Fields.FindESRIIndex(
            EpanetStructureConstants.ManholeResults.CUR_TOTAL_HEAD)}
				};

        var actualTimeInterval = SimulationTimer.CurrentTimeStep;
        foreach (var row in cursor.Rows)
        {
          string manholeID = manholeResultsElement.GetRowValue<string>(row, StructureConstants.ManholeResults.MANHOLE_ID);
          if ((string.IsNullOrEmpty(manholeID)) || (!resultsByNodeID.ContainsKey(manholeID)))
          {
            continue;
          }
          FillRowBufferWithCurrentValues(row, manholeID, currentValuesByType,
            currentValueFieldsByResultType);
          cursor.UpdateCurrent();
          m_appContext.StepProgressBar();
        }
      }
    }

    /// <summary>
    /// Updates current-value columns of existing pipe result rows in place, matching rows by
    /// PIPE_ID. Unlike the insert path, a missing current flow or status leaves the stored value
    /// untouched instead of writing null.
    /// </summary>
    private void UpdateLinkCurrentResults(EpanetSimulationResults simulationResults)
    {
      Dictionary<fogEpanetResultType, IDictionary<string, float>> currentValuesByType =
        CollectCurrentResultsOfTypes(EpanetSimulationResults.LinkResultTypes, simulationResults);
      IDictionary<string, EpanetLinkResults> resultsByLinkID = simulationResults.Links;
      if ((resultsByLinkID == null) || (resultsByLinkID.Count == 0))
      {
        return;
      }
      IValueRepresentationConverter statusConverter =
        new StatusValueConverter();
      IFogElement pipeResultsElement = m_project.Structure[StructureConstants.PipeResults.ELEMENT_NAME];
      using (var cursor = FOGCursor.MakeUpdateCursor(
        pipeResultsElement.ESRITable, null))
      {
        int pipeIDFieldIndex = pipeResultsElement.Fields.FindESRIIndex(StructureConstants.PipeResults.PIPE_ID);
        int curFlowModulusFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_FLOW);
        int curStatusFieldIndex = pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_STATUS);
        var currentValueFieldsByResultType = new Dictionary<fogEpanetResultType, int>
				{
					{ fogEpanetResultType.LinkFlow, pipeResultsElement.Fields.FindESRIIndex(
            EpanetStructureConstants.PipeResults.CUR_FLOW_REL) },
					{ fogEpanetResultType.LinkFrictionFactor,
						pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_FRICTION_FACTOR)},
					{ fogEpanetResultType.LinkUnitHeadloss,
						pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_HEAD_LOSS)},
					{ fogEpanetResultType.LinkQuality,
						pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_QUALITY)},
					{ fogEpanetResultType.LinkReactionRate,
						pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_REACTION_RATE)},
					{ fogEpanetResultType.LinkSetting,
						pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_SETTING)},
					{ fogEpanetResultType.LinkVelocity,
						pipeResultsElement.Fields.FindESRIIndex(EpanetStructureConstants.PipeResults.CUR_VELOCITY)}
				};

        int currentTotalSeconds = 0;
        float actualCurrentValue;
        foreach (var row in cursor.Rows)
        {
          // The ID is read by field index as a string. A non-string or missing value becomes null
          // and the row is skipped.
          string linkID = (GdbUtils.GetRowValue(row, pipeIDFieldIndex) as string);
          EpanetLinkResults linkResult;
          if ((string.IsNullOrEmpty(linkID) || (!resultsByLinkID.TryGetValue(linkID, out linkResult))))
          {
            continue;
          }
          FillRowBufferWithCurrentValues(row, linkID, currentValuesByType,
            currentValueFieldsByResultType);
          // CUR_FLOW keeps the magnitude of the signed flow that FillRowBufferWithCurrentValues
          // wrote to CUR_FLOW_REL just before.
          if (currentValuesByType[fogEpanetResultType.LinkFlow].TryGetValue(linkID, out actualCurrentValue))
          {
            GdbUtils.SetRowValue(row, curFlowModulusFieldIndex, Math.Abs(actualCurrentValue));
          }
          if (currentValuesByType[fogEpanetResultType.LinkStatus].TryGetValue(linkID, out actualCurrentValue))
          {
            GdbUtils.SetRowValue(row, curStatusFieldIndex, statusConverter.ConvertValue(actualCurrentValue));
          }
          cursor.UpdateCurrent();
          currentTotalSeconds++;
          m_appContext.StepProgressBar();
        }
      }
    }

    /// <summary>
    /// For each mapped type with a non-negative field index, writes the item's current value when
    /// one exists. Fields with no value for the item are left as they were. Every key in
    /// fieldIndices must be present in currentValuesByType, or the indexer throws.
    /// </summary>
    private void FillRowBufferWithCurrentValues(IRowBuffer rowBuffer, string itemID,
      Dictionary<fogEpanetResultType, IDictionary<string, float>> currentValuesByType,
      Dictionary<fogEpanetResultType, int> fieldIndices)
    {
      float statisticValue;
      foreach (var pair in fieldIndices)
      {
        if ((pair.Value >= 0) && currentValuesByType[pair.Key].TryGetValue(itemID, out statisticValue))
        {
          GdbUtils.SetRowValue(rowBuffer, pair.Value, statisticValue);
        }
      }
    }

    #endregion

    #region Time Series

    /// <summary>
    /// Note the parameter order, pipes then manholes, while the constructor call takes manholes
    /// then pipes. The arguments are swapped accordingly.
    /// </summary>
    public override void LoadPermanentResultsToLPDataSet(
      ISimulationResultElementSet result, string[] pipeIDs, string[] manholeIDs)
    {
      m_resultCurveConstructor.LoadPermanentResultsToProfile(result, manholeIDs, pipeIDs);
    }

    /// <summary>
    /// Here both this method and the constructor call take manholes first, so the IDs pass straight
    /// through.
    /// </summary>
    public override void LoadCurrentResultsToLPDataSet(
      ISimulationResultElementSet result, string[] manholeIDs, string[] pipeIDs)
    {
      m_resultCurveConstructor.LoadCurrentResultsToProfile(result, manholeIDs, pipeIDs);
    }

    #endregion

    /// <summary>
    /// Keeps the time series constructor pointed at the results of the newly current object, after
    /// the base has handled the change.
    /// </summary>
    protected override void OnCurrentObjectChanged()
    {
      base.OnCurrentObjectChanged();
      m_resultTimeSeriesConstructor.SimulationResults = SimulationResults;
    }

    /// <summary>
    /// Adds one time series for the element with this ID to the viewer and shows it. A missing ID
    /// shows a message, except for zone flow types. With no loaded results, no results description,
    /// or no series built, it returns without any message.
    /// </summary>
    public override void ShowTimeSeries(IFogTimeSeriesDescription timeSeriesDescription,
      string id, IPoint sourcePoint)
    {
      // Zone flows have time series without an element ID, so an empty ID is accepted only for
      // them.
      bool timeSeriesWithEmptyId = (timeSeriesDescription.DetailedType == (int)fogEpanetResultType.ZoneConsumedFlow ||
                                                              timeSeriesDescription.DetailedType == (int)fogEpanetResultType.ZoneProducedFlow);
      if (string.IsNullOrEmpty(id) && !timeSeriesWithEmptyId)
      {
        m_appContext.ShowInfoMessage(FOG.Common.Properties.Resources.ERROR_CANT_FIND_ELEMENT_OF_RESULT);
        return;
      }
      EpanetSimulationResults simulationResult = SimulationResults;
      if (simulationResult == null)
      {
        return;
      }
      if (simulationResult.ResultsDescription == null)
      {
        return;
      }
      // Fetched before the series is built, so an open viewer's existing set is extended with the
      // new series rather than replaced.
      IFOGTimeSeriesSet viewerTimeSeriesSet = GetViewerTimeSeriesSet();
      IFOGTimeSeries newTimeSeries = m_resultTimeSeriesConstructor
        .CreateAndFillTimeSeries(timeSeriesDescription, id);
      if (newTimeSeries == null)
      {
        return;
      }
      viewerTimeSeriesSet.Add(newTimeSeries);
      m_project.Structure.Simulation.TimeSeriesViewer.LoadData(viewerTimeSeriesSet);
      m_project.Structure.Simulation.TimeSeriesViewerWindows.ShowCurrentWindow();
    }

    /// <summary>
    /// Reuses the viewer's current data only while a viewer window exists. Otherwise, or when that
    /// data is null, it starts a fresh Epanet set, so series accumulate only in an open viewer.
    /// </summary>
    private IFOGTimeSeriesSet GetViewerTimeSeriesSet()
    {
      IFOGTimeSeriesSet viewerTimeSeriesSet = null;
      if (!m_project.Structure.Simulation.TimeSeriesViewerWindows.IsEmpty)
      {
        viewerTimeSeriesSet = m_project.Structure.Simulation.TimeSeriesViewer.CurrentData;
      }
      if (viewerTimeSeriesSet == null)
      {
        viewerTimeSeriesSet = new FOGEpanetTimeSeriesSet(m_project);
      }
      return viewerTimeSeriesSet;
    }

    /// <summary>
    /// Builds one dictionary per result type, each mapping element IDs to that type's value at the
    /// current step. Each read starts from a null reference, and whatever the reader leaves there
    /// is stored, possibly null.
    /// </summary>
    private Dictionary<fogEpanetResultType, IDictionary<string, float>>
      CollectCurrentResultsOfTypes(IEnumerable<fogEpanetResultType> resultTypes, EpanetSimulationResults simulationResults)
    {
      var result = new Dictionary<fogEpanetResultType, IDictionary<string, float>>();
      foreach (fogEpanetResultType resultType in resultTypes)
      {
        IDictionary<string, float> currentValuesByType = null;
        simulationResults.ReadCurrentResultsByType(resultType, ref currentValuesByType);
        result[resultType] = currentValuesByType;
      }
      return result;
    }

    #region OperationInfo

    #region Class EpanetResultsImporter

    /// <summary>
    /// Importer bound to this manager and project. It relies entirely on BaseResultsImporter
    /// behaviour.
    /// </summary>
    private class EpanetResultsImporter : BaseResultsImporter
    {
      public EpanetResultsImporter(FogResultManager resultManager, ICalveNia project)
        : base(resultManager, project)
      {}
    }

    #endregion

    #endregion
  }
}
