/*
 * Keeps catchment-to-connection-point rows keyed by CatchmentID, so each catchment has at most one
 * row. Rows with a null or empty CatchmentID are skipped. A later row with the same id replaces
 * the earlier one. Lookup by runoff area id uses the same key.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Connection
{
    public class FogReadonlyConnectionTableRow : IFogReadonlyConnectionTableRow
    {
        public string CatchmentID { get; set; }

        public string ConnectionPointID { get; set; }
    }

    public class FogReadonlyConnectionTableRowCollection : IFogReadonlyConnectionTableRowCollection
    {
        /// <summary>
        /// Rows come in the dictionary's order, not necessarily the order they were added.
        /// </summary>
        public IEnumerator<IFogReadonlyConnectionTableRow> GetEnumerator()
        {
            return m_collectionsByAreaId.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Example: adding ("C1","P1") and then ("C1","P2") leaves Count at 1, and the row kept is
        /// the one with P2.
        /// </summary>
        public void Add(IFogReadonlyConnectionTableRow item)
        {
            if (string.IsNullOrEmpty(item.CatchmentID))
            {
                return;
            }
            m_collectionsByAreaId[item.CatchmentID] = item;
        }

        public void AddRange(IEnumerable<IFogReadonlyConnectionTableRow> rowCollection)
        {
            foreach (var row in rowCollection)
            {
                this.Add(row);
            }
        }

        public int Count
        {
            get
            {
                return m_collectionsByAreaId.Count;
            }
        }

        /// <summary>
        /// Returns null when there is no row for the id. There is only ever one row per id to
        /// return.
        /// </summary>
        public IFogReadonlyConnectionTableRow FindFirstConnectionByRunoffAreaID(string runoffAreaId)
        {
            IFogReadonlyConnectionTableRow result;
            m_collectionsByAreaId.TryGetValue(runoffAreaId, out result);
            return result;
        }

        #region Members

        private readonly Dictionary<string, IFogReadonlyConnectionTableRow> m_collectionsByAreaId =
            new Dictionary<string, IFogReadonlyConnectionTableRow>();

        #endregion
    }
}
