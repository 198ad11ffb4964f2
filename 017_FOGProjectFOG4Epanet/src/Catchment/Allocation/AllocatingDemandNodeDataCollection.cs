using System;
using System.Collections.Generic;

namespace FOG.Project.FOG4Epanet.Catchment.Allocation
{
    /// <summary>
    /// The demand nodes consumers were allocated to, by node id.
    /// </summary>
    internal sealed class AllocatingDemandNodeDataCollection
    {
        private readonly Dictionary<string, AllocatingDemandNodeData> m_nodes =
            new Dictionary<string, AllocatingDemandNodeData>(StringComparer.Ordinal);

        /// <summary>
        /// The data of the node, or null when no consumer was allocated to it.
        /// </summary>
        public AllocatingDemandNodeData this[string demandNodeID]
        {
            get
            {
                AllocatingDemandNodeData data;
                return demandNodeID != null && m_nodes.TryGetValue(demandNodeID, out data) ? data : null;
            }
        }

        /// <summary>
        /// Registers a node a consumer was allocated to; a node registered before keeps its data.
        /// </summary>
        public void RegisterUsedDemandNode(string demandNodeID)
        {
            if (demandNodeID != null && !m_nodes.ContainsKey(demandNodeID))
                m_nodes.Add(demandNodeID, new AllocatingDemandNodeData(demandNodeID));
        }
    }
}
