/*
 * Runs a fire-flow analysis on the loaded EPANET model. For each selected junction, it raises that
 * junction's base demand step by step and re-solves the hydraulics until the pressure at that
 * junction, or the lowest pressure over the network, drops below the configured limits.
 * InitializeForExistingOptions must run before Run, because it loads the options, the demand
 * factor and the junction dictionary that Run and every later step read. Candidate IDs come from
 * hydrant or manhole rows in the geodatabase, and only those that match a model junction are
 * simulated. Results go to the .frb binary file in junction order, and the IDs those records refer
 * to are then stored in the .xml header.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Properties;
using FOG.Project.FOG4Epanet.Simulation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace FOG.Project.FOG4Epanet
{
    internal sealed class FOGEpanetFireFlowSimulator : FogEpanetSimulator
    {
        #region Private data

        /// <summary>
        /// Residual pressure reported when no node pressure was collected, either because no
        /// residual limit is configured or because every junction was skipped, so a result never
        /// carries float.MaxValue.
        /// </summary>
        private const float VERY_HUGE_PRESSURE = 10000.0f;
        private readonly string m_binaryFileName;
        private readonly string m_headerFileName;
        private int m_totalNodeCount;
        private FireflowSimulationOptions m_fireFlowOptions;
        private double m_demandFactor = 1.0;
        /// <summary>
        /// IDs gathered from the geodatabase, held in a HashSet so repeated rows count once. Only
        /// IDs that also appear in m_nodes are simulated.
        /// </summary>
        private readonly HashSet<string> m_selectedNodeIds = new HashSet<string>();
        private readonly ProgressBar m_progress = new ProgressBar();
        /// <summary>
        /// Model junctions keyed by ID and rebuilt on each initialization. Iteration follows the
        /// engine's node indices, which fixes the order of records in the binary file.
        /// </summary>
        private readonly InputNodeInfoDictionary m_nodes = new InputNodeInfoDictionary();
        /// <summary>
        /// Starts as the selected junctions in m_nodes order and grows during Run as violating
        /// nodes outside that list are found. A result's ViolatingNodeIndex is a position in this
        /// list.
        /// </summary>
        private readonly HeaderNodeIdCollection m_headerNodeIds = new HeaderNodeIdCollection();

        #endregion

        #region Public methods

        public FOGEpanetFireFlowSimulator(string inpFileName, ICalveNia project)
            :
            base(inpFileName, project)
        {
            // Both outputs sit beside the input file with only the extension swapped, e.g.
            // "net.inp" gives "net.frb" and "net.xml".
            m_binaryFileName = System.IO.Path.ChangeExtension(inpFileName, "frb");
            m_headerFileName = System.IO.Path.ChangeExtension(inpFileName, "xml");
        }

        public string OutputBinaryFileName
        {
            get { return m_binaryFileName; }
        }

        public string OutputHeaderFileName
        {
            get { return m_headerFileName; }
        }

        #endregion

        #region Protected data

        protected override void InitializeForExistingOptions()
        {
            m_fireFlowOptions = m_options.FireflowOptions;
            // A demand factor of 0 is replaced by 1 so the later division of each trial flow never
            // divides by zero. E.g. factor 2 and a trial flow of 100 write a base demand of 50
            // into the model.
            m_demandFactor = m_options.DemandFactor != 0 ? m_options.DemandFactor : 1.0;

            // The total node count bounds both the progress range and the index loop in
            // PopulateInputNodeDictionary, so it must be read before that call.
            FOGEpanetUtils.GetCount(0, out m_totalNodeCount);
            m_progress.Initialize(m_project.OwnerHWnd);
            m_progress.Maximum = m_totalNodeCount;
            PopulateInputNodeDictionary();
        }

        protected override string GetReportFilePath()
        {
            return string.Empty;
        }

        public override void Run()
        {
            try
            {
                m_progress.Message = Resources.FIRE_FLOW_SIMULATION_INITIALIZING_MESSAGE;
                GatherNodeIds();
                // With nothing selected, no files are opened or written; the finally block still
                // closes the progress dialog.
                if (m_selectedNodeIds.Count == 0)
                {
                    return;
                }

                PopulateHeaderIds();
                // Records written in the loop are one per selected junction, in the same m_nodes
                // order PopulateHeaderIds used, so record n matches header entry n.
                int actualHeaderCount = m_headerNodeIds.Count;

                var resultWriter = new EpanetFireflowResultsWriter();
                using (var binaryWriter = resultWriter.CreateBinaryWriter(m_binaryFileName))
                {
                    foreach (var nodeInfo in m_nodes)
                    {
                        ThrowExceptionIfAborted();
                        m_progress.ProcessingNodeId = nodeInfo.Id;

                        // Unselected junctions still step the progress bar, since its maximum is
                        // the total node count.
                        if (!m_selectedNodeIds.Contains(nodeInfo.Id))
                        {
                            m_progress.Step();
                            continue;
                        }

                        // For each selected node, we have to perform as many simulations as intervals; 
                        // therefore we have to reset demand and pattern to original value and zero pattern.

                        var originalDemand = nodeInfo[FOGEpanetNodeParameterCode.BaseDemand];
                        // Zeroing the pattern index holds the trial demand constant over time. The
                        // original demand and pattern are put back afterwards, so the next
                        // junction's search starts from the unmodified model.
                        var originalPatternIndex = nodeInfo[FOGEpanetNodeParameterCode.Pattern];
                        nodeInfo[FOGEpanetNodeParameterCode.Pattern] = 0; // no variation in demand

                        FireFlowNodeSimulation result = CalculateFireFlowForNodeByIntervalSearch(nodeInfo);
                        binaryWriter.WriteResults(result);

                        nodeInfo[FOGEpanetNodeParameterCode.BaseDemand] = originalDemand;
                        nodeInfo[FOGEpanetNodeParameterCode.Pattern] = originalPatternIndex;

                        m_progress.Step();
                    }
                    // Each ID appended by CalculateViolatingIndexById during the loop gets an
                    // empty record, keeping exactly one record per header entry.
                    for (int i = actualHeaderCount; i < m_headerNodeIds.Count; i++)
                    {
                        binaryWriter.WriteResults(null);
                    }
                }

                // Runs only after the binary writer has been disposed, and is skipped on
                // cancellation or error.
                StoreHeader(resultWriter);
            }
            catch (OperationAbortedException)
            {
                // nothing to do
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Clearing the header IDs lets a later Run rebuild them from the selected
                // junctions. A cancelled run skips StoreHeader, so it writes no header file.
                m_headerNodeIds.Clear();
                m_progress.Close();
            }
        }

        #endregion

        /// <summary>
        /// Steps the flow from 0 up to MaxFlow by FlowInterval and returns at the first step where
        /// IsCurrentOrResidualPressureTooLow holds. MinFlow and MaxFlow then bracket the failing
        /// flow. E.g. interval 10 and MaxFlow 30 try 0, 10, 20 and 30; a first violation at 20
        /// gives MinFlow 10 and MaxFlow 20, and a violation already at 0 gives 0 and 0. A step
        /// whose solve throws EpanetEngineException is skipped, and Result keeps the previous
        /// step's values.
        /// </summary>
        private FireFlowNodeSimulation CalculateFireFlowForNodeByIntervalSearch(InputNodeInfo nodeInfo)
        {
            var result = new FireFlowNodeSimulation();

            float interval = (float) m_fireFlowOptions.FlowInterval;
            for (float flow = 0; flow <= m_fireFlowOptions.MaxFlow; flow += interval)
            {
                try
                {
                    // store current flow interval
                    result.MaxFlow = flow;
                    result.MinFlow = (flow > 0 ? flow - interval : 0);

                    ThrowExceptionIfAborted();

                    // The model receives the flow divided by the demand factor, while the bracket
                    // keeps the undivided flow.
                    FireFlowNodeResult fireFlowResult = SolveHydrologyForCustomFlow(nodeInfo, (float) (flow/m_demandFactor));

                    result.Result = fireFlowResult;

                    if (IsCurrentOrResidualPressureTooLow(fireFlowResult))
                    {
                        return result;
                    }
                }
                catch (EpanetEngineException)
                {
                    // continue with survey, if some flow has issue
                    // this can happen also with clean network, due to changing demands on node
                }
            }

            // design pressure not violated even with max flow
            result.MaxFlow = (float) (m_fireFlowOptions.MaxFlow + interval);
            // With no violation up to MaxFlow, the bracket is reported one interval beyond it,
            // e.g. MaxFlow 30 and interval 10 give MinFlow 30 and MaxFlow 40.
            result.MinFlow = (float) m_fireFlowOptions.MaxFlow;

            return result;
        }

        /// <summary>
        /// Holds when the design pressure lies between the two results: the lower-flow result at or
        /// above it and the higher-flow result at or below it. With a residual limit, the
        /// lower-flow residual must also be strictly above that limit and the higher-flow residual
        /// strictly below it.
        /// </summary>
        private bool PressureLimitIsEnclosed(FireFlowNodeResult maxFlowResult, FireFlowNodeResult minFlowResult)
        {
            // Verify if design pressure is not violated with minFlow.
            // If design pressure is not violated, stop the evaluation because there is no point in continuing 
            // (with higher flows, the design pressure is violated).
            if (minFlowResult.CurrentPressure < m_fireFlowOptions.DesignPressure ||
                maxFlowResult.CurrentPressure > m_fireFlowOptions.DesignPressure)
            {
                return false;
            }

            if (HasResidualPressureLimit)
            {
                if (minFlowResult.ResidualPressure > m_fireFlowOptions.ResidualPressure.Value)
                {
                    return maxFlowResult.ResidualPressure < m_fireFlowOptions.ResidualPressure.Value;
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// False while options are not loaded or when no residual limit is configured, and residual
        /// checks are then skipped.
        /// </summary>
        private bool HasResidualPressureLimit { get { return m_fireFlowOptions != null && m_fireFlowOptions.ResidualPressure.HasValue; } }

        /// <summary>
        /// A violation means strictly below the limit, so a pressure equal to the design or
        /// residual pressure still passes. The design pressure is checked first.
        /// </summary>
        private bool IsCurrentOrResidualPressureTooLow(FireFlowNodeResult fireFlowResult)
        {
            if (IsPressureBelowLimit(fireFlowResult.CurrentPressure, m_fireFlowOptions.DesignPressure))
            {
                return true;
            }
            if (HasResidualPressureLimit)
            {
                return IsPressureBelowLimit(fireFlowResult.ResidualPressure, m_fireFlowOptions.ResidualPressure.Value);
            }

            return false;
        }

        /// <summary>
        /// Provides the pressures at node for a specified flow.
        /// </summary>
        private FireFlowNodeResult SolveHydrologyForCustomFlow(InputNodeInfo nodeInfo, float flow)
        {
            var result = new FireFlowNodeResult();

            // set demand
            nodeInfo[FOGEpanetNodeParameterCode.BaseDemand] = flow;

            // calculate
            float junctionDemand = nodeInfo[FOGEpanetNodeParameterCode.BaseDemand];
            int solverResult = FOGEpanetUtils.SolveHyd();
            // A solver code above 100 shows a message and throws, which makes the interval search
            // skip this flow step. Lower codes let the pressures be read through the InputNodeInfo
            // indexer, which returns the engine's state after this solve.
            ShowErrorMessageAndThrowException(solverResult);

            ThrowExceptionIfAborted();

            // read current node pressure
            result.CurrentPressure = nodeInfo[FOGEpanetNodeParameterCode.Pressure];

            // check residual pressure on all the nodes and store minimum value
            CalculateResidualPressureAndViolatingId(result);

            return result;
        }

        /// <summary>
        /// Scans junction pressures after a solve and keeps the minimum; with
        /// CalculateResidualPressureForSelectedNode set, only selected junctions count. The
        /// violating ID changes only when a new minimum is also below the residual limit, so it
        /// ends as the lowest-pressure violating junction, and the earliest one in m_nodes on ties.
        /// Without a residual limit, no scan happens.
        /// </summary>
        private void CalculateResidualPressureAndViolatingId(FireFlowNodeResult fireFlowResult)
        {
            fireFlowResult.ResidualPressure = float.MaxValue;
            fireFlowResult.ViolatingNodeId = "";

            if (m_fireFlowOptions.ResidualPressure != null)
            {
                foreach (var nodeInfo in m_nodes)
                {
                    ThrowExceptionIfAborted();
                    
                    // if calculation is for selected nodes only, the other nodes are skipped
                    if (m_fireFlowOptions.CalculateResidualPressureForSelectedNode)
                    {
                        if (!m_selectedNodeIds.Contains(nodeInfo.Id))
                        {
                            continue;
                        }  
                    }

                    var nodePressure = nodeInfo[FOGEpanetNodeParameterCode.Pressure];
                    
                    if (nodePressure < fireFlowResult.ResidualPressure)
                    {
                        fireFlowResult.ResidualPressure = nodePressure;
                        if (IsPressureBelowLimit(nodePressure, m_fireFlowOptions.ResidualPressure.Value))
                        {
                            fireFlowResult.ViolatingNodeId = nodeInfo.Id;
                        }

                    }
                }

                // The header lookup runs after the full scan, so only the final violating ID
                // enters the header list.
                CalculateViolatingIndexById(fireFlowResult);
            }

            // Also reached when the selected-only filter skipped every junction or the model has
            // no junctions.
            if (fireFlowResult.ResidualPressure == float.MaxValue)
            {
                fireFlowResult.ResidualPressure = VERY_HUGE_PRESSURE;
            }
        }

        /// <summary>
        /// A violating ID not yet in the header list is appended, so its index stays fixed for
        /// every later result. An empty ID maps to -1.
        /// </summary>
        private void CalculateViolatingIndexById(FireFlowNodeResult fireFlowResult)
        {
            if (!string.IsNullOrEmpty(fireFlowResult.ViolatingNodeId))
            {
                string id = fireFlowResult.ViolatingNodeId;
                if (!m_headerNodeIds.Contains(id))
                {
                    m_headerNodeIds.Add(id);
                }

                fireFlowResult.ViolatingNodeIndex = m_headerNodeIds[id];
            }
            else
            {
                fireFlowResult.ViolatingNodeIndex = -1;
            }
        }

        private bool IsPressureBelowLimit(float currentPressure, double limitPressure)
        {
            return currentPressure < limitPressure;
        }

        #region Private methods

        /// <summary>
        /// Called once after the binary file is complete, so the header also lists the violating
        /// nodes added during the run.
        /// </summary>
        private void StoreHeader(EpanetFireflowResultsWriter resultWriter)
        {
            foreach (var nodeId in m_headerNodeIds)
            {
                resultWriter.AddEntriesForNode(nodeId);
            }
            resultWriter.StoreHeader(m_headerFileName);
        }

        /// <summary>
        /// Filtering m_nodes keeps order and membership equal to the records Run writes. Selected
        /// IDs that are not model junctions are dropped.
        /// </summary>
        private void PopulateHeaderIds()
        {
            foreach (var nodeInfo in m_nodes.Where(x => m_selectedNodeIds.Contains(x.Id)))
            {
                m_headerNodeIds.Add(nodeInfo.Id);
            }
        }

        /// <summary>
        /// Walks engine node indices from 1 to the total count, keeping type-0 nodes and ignoring a
        /// repeated ID. The shared builder is emptied after each ID so every ID is read into an
        /// empty builder.
        /// </summary>
        private void PopulateInputNodeDictionary()
        {
            if (m_nodes.Count > 0)
            {
                m_nodes.Clear();
            }

            var nodeIdBuilder = new StringBuilder();
            for (int i = 1; i <= m_totalNodeCount; i++)
            {
                int nodeType;
                FOGEpanetUtils.GetNodeType(i, out nodeType);
                if (nodeType == 0) // not a tank, a junction
                {
                    FOGEpanetUtils.GetNodeId(i, nodeIdBuilder);
                    string nodeId = nodeIdBuilder.ToString();
                    if (!m_nodes.Contains(nodeId))
                    {
                        var ss = new InputNodeInfo()
                        {
                            Id = nodeIdBuilder.ToString(),
                            Index = i
                        };

                        m_nodes.Add(ss);
                    }
                    nodeIdBuilder.Length = 0;
                }
            }

        }

        /// <summary>
        /// Fills m_selectedNodeIds from hydrant rows with a non-null ID. Otherwise it uses manhole
        /// rows whose ID is non-null and whose type and demand fields match the filter, read from
        /// the options' selection set for SelectedDemandNodes and from the whole table otherwise.
        /// Cancellation is checked on every row.
        /// </summary>
        private void GatherNodeIds()
        {
            if (m_fireFlowOptions.FireflowNodes == FOGEpanetFireflowNodes.Hydrants)
            {
                IFogElement hydrantElement = m_project.Structure[EpanetStructureConstants.Hydrants.ELEMENT_NAME];
                IQueryFilter filter = GdbUtils.CreateQueryFilter(
                    FOGCursor.MakeFieldsList(hydrantElement, true, false, hydrantElement.Fields.IDFieldName),
                    string.Format("({0} IS NOT NULL)",
                                  hydrantElement.Fields.IDField.ESRIName)
                    );
                int hydrantIdIndex = hydrantElement.Fields.IDField.ESRIIndex;
                using (FOGCursor hydrantCursor = FOGCursor.MakeSearchCursor(hydrantElement.ESRITable, filter, true))
                {
                    foreach (IRow hydrant in hydrantCursor.Rows)
                    {
                        ThrowExceptionIfAborted();
                        m_selectedNodeIds.Add((string) GdbUtils.GetRowValue(hydrant, hydrantIdIndex));
                    }
                }
                // The filter is released only after the cursor's using block has ended.
                CommonUtils.ReleaseComObject(filter);
                filter = null;
            }
            else
            {
                IFogElement manholeElement = m_project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                // Nodetype == JUNCTION ensures we do not use tanks or reservoirs
                // CommunityDemand == AllowedFlag ensures we do not use water source nodes or closed nodes. 
                IFogField nodeTypeField = manholeElement.Fields[EpanetStructureConstants.Manholes.TYPE];
                IFogField demandAllowedField = manholeElement.Fields[EpanetStructureConstants.Manholes.DEMAND_ALLOWED];
                var fieldList = FOGCursor.MakeFieldsList(
                    manholeElement,
                    true,
                    false,
                    manholeElement.Fields.IDFieldName,
                    nodeTypeField.InternalName,
                    demandAllowedField.InternalName
                    );

                IQueryFilter filter;
                filter = GdbUtils.CreateQueryFilter(fieldList, string.Format(
                    "({0} IS NOT NULL) AND ({1}={2}) AND ({3}={4})",
                    manholeElement.Fields.IDField.ESRIName,
                    nodeTypeField.ESRIName, (short) 1,
                    demandAllowedField.ESRIName, (short) -1));
                int manholeIdIndex = manholeElement.Fields.IDField.ESRIIndex;
                using (FOGCursor manholeCursor = (m_fireFlowOptions.FireflowNodes == FOGEpanetFireflowNodes.SelectedDemandNodes)
                                                     ? FOGCursor.MakeSearchCursor(m_fireFlowOptions.NodeSelectionSet, filter, true)
                                                     : FOGCursor.MakeSearchCursor(manholeElement.ESRITable, filter, true))
                {
                    foreach (IRow manhole in manholeCursor.Rows)
                    {
                        ThrowExceptionIfAborted();
                        m_selectedNodeIds.Add((string) GdbUtils.GetRowValue(manhole, manholeIdIndex));
                    }
                }
                CommonUtils.ReleaseComObject(filter);
                filter = null;
            }
        }

        /// <summary>
        /// Run catches this exception without reporting it, so cancelling ends the run quietly.
        /// </summary>
        private void ThrowExceptionIfAborted()
        {
            if (m_progress.Cancelled)
            {
                throw new OperationAbortedException();
            }
        }

        /// <summary>
        /// Wraps the progress dialog. Every property reads or writes the dialog directly, except
        /// the cached node ID.
        /// </summary>
        private class ProgressBar : IDisposable
        {
            private string m_currentlyProcesedNodeId;
            private readonly IFOGProgressDialogManager m_progressDlg = new FOGProgressDialogManager();
            
            public int Maximum
            {
                get { return m_progressDlg.MaxRange; }
                set { m_progressDlg.MaxRange = value; }
            }

            public string ProcessingNodeId
            {
                get { return m_currentlyProcesedNodeId; }
                set
                {
                    // The dialog text is rebuilt only when the ID changes; null clears it.
                    if (m_currentlyProcesedNodeId != value)
                    {
                        m_currentlyProcesedNodeId = value;
                        m_progressDlg.Message = (value == null) ? string.Empty : string.Format(Resources.FIRE_FLOW_SIMULATION_PROGRESS_DIALOG_MESSAGE, value);
                    }
                }
            }

            public string Message
            {
                get { return m_progressDlg.Message; }
                set { m_progressDlg.Message = value ?? string.Empty; }
            }

            public bool Cancelled
            {
                // Queries the dialog on every access, so each ThrowExceptionIfAborted call polls
                // it.
                get { return !m_progressDlg.CheckContinued(); }
            }

            public void Initialize(IWin32Window hwnd)
            {
                // Passes the owner window handle as an Int32.
                m_progressDlg.Init(hwnd.Handle.ToInt32(), Resources.FIRE_FLOW_SIMULATION_PROGRESS_DIALOG_CAPTION);
            }

            public void Step()
            {
                m_progressDlg.Step();
            }

            public void Close()
            {
                m_progressDlg.Close();
            }

            #region IDisposable Members

            public void Dispose()
            {
                Close();
            }
            #endregion

        }

        /// <summary>
        /// Holds only the ID and engine index. The indexer reads and writes engine values by Index,
        /// so reads after a solve return the new results, and writes change the model itself.
        /// </summary>
        private class InputNodeInfo
        {
            public string Id { get; set; }
            public int Index { get; set; }

            public float this[FOGEpanetNodeParameterCode nodeParamCode]
            {
                get
                {
                    float value;
                    FOGEpanetUtils.GetNodeValue(Index, (int) nodeParamCode, out value);
                    return value;
                }
                set
                {
                    FOGEpanetUtils.SetNodeValue(Index, (int) nodeParamCode, value);
                }
            }
        }

        /// <summary>
        /// Keyed by ID, so Contains and lookups by ID work while iteration keeps insertion order.
        /// </summary>
        private class InputNodeInfoDictionary : KeyedCollection<string, InputNodeInfo>
        {

            protected override string GetKeyForItem(InputNodeInfo item)
            {
                return item.Id;
            }
        }

        /// <summary>
        /// Keeps IDs in insertion order with a map back to their position. Add ignores duplicates,
        /// so an index never changes once given.
        /// </summary>
        private class HeaderNodeIdCollection : IEnumerable<string>
        {
            private readonly Dictionary<string, int> m_idIndices = new Dictionary<string, int>();
            private readonly List<string> m_ids = new List<string>();

            public void Add(string item)
            {
                if (!m_idIndices.ContainsKey(item))
                {
                    m_ids.Add(item);
                    m_idIndices.Add(item, m_ids.Count - 1);
                }
            }

            public void Clear()
            {
                m_ids.Clear();
                m_idIndices.Clear();
            }

            public bool Contains(string item)
            {
                return m_idIndices.ContainsKey(item);
            }

            public int Count
            {
                get { return m_ids.Count; }
            }

            public int this[string id]
            {
                get { return m_idIndices[id]; }
            }

            public string this[int index]
            {
                get { return m_ids[index]; }
            }

            public IEnumerator<string> GetEnumerator()
            {
                return m_ids.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        #endregion

        #region Simulation data

        /// <summary>
        /// MinFlow and MaxFlow bracket the flow where a limit was first violated. Result holds the
        /// pressures from the last successfully solved step, or null if none solved.
        /// </summary>
        internal class FireFlowNodeSimulation
        {
            public FireFlowNodeSimulation()
            {
                MaxFlow = MinFlow = 0;
            }

            public float MaxFlow { get; set; }
            public float MinFlow { get; set; }
            public FireFlowNodeResult Result { get; set; }
        }

        /// <summary>
        /// ViolatingNodeIndex -1 means no junction fell below the residual limit.
        /// </summary>
        internal class FireFlowNodeResult
        {
            public FireFlowNodeResult()
            {
                ViolatingNodeIndex = -1;
                CurrentPressure = ResidualPressure = 0;
            }

            public float CurrentPressure { get; set; }
            public float ResidualPressure { get; set; }
            public string ViolatingNodeId { get; set; }
            public int ViolatingNodeIndex { get; set; }
        }

        #endregion

        /// <summary>
        /// The error text is requested with an 80-character buffer. The message is shown before
        /// throwing, so each failing flow step in a search shows its own dialog.
        /// </summary>
        private void ShowErrorMessageAndThrowException(int errorCode)
        {
            if (errorCode > 100)
            {
                var errorMessage = new StringBuilder(80);
                FOGEpanetUtils.GetError(errorCode, errorMessage, errorMessage.Capacity);
                CommonUtils.ShowErrorMessage(m_project.OwnerHWnd, errorMessage.ToString());
                throw new EpanetEngineException(errorMessage.ToString());
            }
        }
    }
}
