/*
 * Builds the result header and the binary data file for a fireflow run. The constructor creates a
 * header with one node group that is not time dependent. AddEntriesForNode appends five entries
 * per node. ResultBinaryWriter must then write exactly five floats per node, in the same node
 * order and field order, so that the float at byte 4×n belongs to entry n. StoreHeader saves the
 * header as XML in its own file, apart from the binary data.
 */
using System;
using System.IO;
using FOG.Project.ExportImport.Results;

namespace FOG.Project.FOG4Epanet
{
    using Interfaces;

    internal sealed class EpanetFireflowResultsWriter
    {
        /// <summary>
        /// Owns the file stream through a BinaryWriter; dispose it to close the file.
        /// </summary>
        internal sealed class ResultBinaryWriter : IDisposable
        {
            private BinaryWriter m_binaryWriter = null;

            public ResultBinaryWriter(string filePath)
            {
                // File.Create creates the file, or truncates it if it already exists.
                FileStream binaryFile = File.Create(filePath);
                m_binaryWriter = new BinaryWriter(binaryFile);
            }

            public void WriteResults(FOGEpanetFireFlowSimulator.FireFlowNodeSimulation fireFlowSimulation)
            {
                // A node with no simulation or no result still gets a full five-float record of
                // MinValue values, so later nodes keep their offsets.
                if (fireFlowSimulation != null && fireFlowSimulation.Result != null)
                {
                    // MinFlow fills the NodeDemand slot and MaxFlow fills the NodeExceedingDemand
                    // slot; the two pressures are narrowed to float.
                    WriteResults(fireFlowSimulation.MinFlow, fireFlowSimulation.MaxFlow,
                        (float)fireFlowSimulation.Result.CurrentPressure,
                        (float)fireFlowSimulation.Result.ResidualPressure,
                        fireFlowSimulation.Result.ViolatingNodeIndex);
                }
                else
                {
                    WriteResults(float.MinValue, float.MinValue, float.MinValue, 
                        float.MinValue, int.MinValue);
                }
            }

            /// <summary>
            /// The write order here must match the entry order in AddEntriesForNode: demand,
            /// exceeding demand, pressure, residual pressure, then violating node.
            /// </summary>
            private void WriteResults(float flow, float exceedingFlow, float pressure, float residualPressure, int violatingNodeIndex)
            {
                m_binaryWriter.Write(flow);
                m_binaryWriter.Write(exceedingFlow);
                m_binaryWriter.Write(pressure);
                m_binaryWriter.Write(residualPressure);
                // The node index is stored as a float, so every field in the record is 4 bytes
                // wide.
                m_binaryWriter.Write((float)violatingNodeIndex);
            }

            public void Dispose()
            {
                // Closing the BinaryWriter also closes the FileStream it wraps.
                if (m_binaryWriter != null)
                {
                    m_binaryWriter.Close();
                }
            }
        }

        public EpanetFireflowResultsWriter()
        {
            ResultHeader = new FOGEpanetResultsHeader();

            //Nodes
            FOGEpanetResultsEntryGroup nodesGroup = new FOGEpanetResultsEntryGroup();
            nodesGroup.GroupName = FOGEpanetResultsHeader.NODE_GROUP;
            // Marked as not time dependent: each entry holds one value rather than one per time
            // step.
            nodesGroup.IsTimeDependent = false;
            ResultHeader.AddGroup(nodesGroup);
        }

        public FOGEpanetResultsHeader ResultHeader { get; set; }

        public int EntriesCount
        {
            get
            {
                // Counts entries, not nodes; each AddEntriesForNode call adds five.
                return ResultHeader[FOGEpanetResultsHeader.NODE_GROUP].Entries.Count;
            }
        }

        /// <summary>
        /// Each call adds five entries that share nodeId. Calling it twice for the same node adds a
        /// second set and shifts the position of every later entry.
        /// </summary>
        public void AddEntriesForNode(string nodeId)
        {
            FOGEpanetResultsEntryGroup nodeGroup = ResultHeader[FOGEpanetResultsHeader.NODE_GROUP];

            nodeGroup.AddEntry(new FOGEpanetResultEntry
            {
                EntryType = fogEpanetResultType.NodeDemand,
                ParentId = nodeId
            });

            nodeGroup.AddEntry(new FOGEpanetResultEntry
            {
                EntryType = fogEpanetResultType.NodeExceedingDemand,
                ParentId = nodeId
            });

            nodeGroup.AddEntry(new FOGEpanetResultEntry
            {
                EntryType = fogEpanetResultType.NodePressure,
                ParentId = nodeId
            });

            nodeGroup.AddEntry(new FOGEpanetResultEntry
            {
                EntryType = fogEpanetResultType.NodeResidualPressure,
                ParentId = nodeId
            });

            nodeGroup.AddEntry(new FOGEpanetResultEntry
            {
                EntryType = fogEpanetResultType.NodeFireflowViolatingNode,
                ParentId = nodeId
            });

        }

        public void StoreHeader(string fileName)
        {
            // Writes the header as XML to fileName. Call it after all nodes are added, so the
            // stored entry list matches the binary file.
            ResultHeader.Serialize(fileName);
        }

        public ResultBinaryWriter CreateBinaryWriter(string fileName)
        {
            return new ResultBinaryWriter(fileName);
        }
    }
}
