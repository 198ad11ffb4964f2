/*
 * Wraps a connection row dataset and a fixed query. The constructor loads the matching rows into
 * Connections at once, Load reloads them and drops any unsaved edits, and SaveChanges writes the
 * current collection back through the same query.
 */
using System;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Connection
{
    /// <summary>
    /// Implements <see cref="IFogConnectionRowEditingSession"/>.
    /// </summary>
    internal class FogConnectionRowEditingSession : IFogConnectionRowEditingSession
    {
        private readonly string m_query;
        private readonly IFogConnectionRowDataset m_dataset;

        public FogConnectionRowEditingSession(IFogConnectionRowDataset dataset, string query)
        {
            if (dataset == null) throw new ArgumentNullException("dataset");
            m_dataset = dataset;
            // The query is not checked and is passed unchanged to both the read and the write
            // calls.
            m_query = query;
            Load();
        }

        public IFogConnectionTableRowCollection Connections { get; private set; }

        public void Load()
        {
            Connections = m_dataset.GetConnectionTableRows(m_query);
        }

        public void SaveChanges()
        {
            m_dataset.SetConnectionTableRows(Connections, m_query);
        }
    }
}
