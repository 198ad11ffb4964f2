/*
 * Gives an editing session over a new row collection made by the dataset instead of one read by a
 * query. Load replaces Connections with another new collection and drops any edits, and
 * SaveChanges writes the rows back with a null query.
 */
using System;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Connection
{
    /// <summary>
    /// Implements <see cref="IFogConnectionRowEditingSession"/> to work with a new, unsaved connections.
    /// </summary>
    internal class FogNewConnectionRowEditingSession : IFogConnectionRowEditingSession
    {
        private readonly IFogConnectionRowDataset m_dataset;

        public FogNewConnectionRowEditingSession(IFogConnectionRowDataset dataset)
        {
            if (dataset == null) throw new ArgumentNullException("dataset");
            m_dataset = dataset;
            Load();
        }

        public IFogConnectionTableRowCollection Connections { get; private set; }

        public void Load()
        {
            Connections = m_dataset.CreateNewRowCollection();
        }

        public void SaveChanges()
        {
            // No query is passed, since these rows were never read from a query.
            m_dataset.SetConnectionTableRows(Connections, null);
        }
    }
}
