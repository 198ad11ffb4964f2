/*
 * Carries the raw result of one Thiessen line as point rings under its polygon id. Such records
 * are gathered in a plain list that the aggregator can enumerate.
 */
using System.Collections.Generic;
using Thiessen.Core.Classic.Fortune;

namespace Thiessen.Construction.Components
{
    /// <summary>
    /// Raw data of one line: the rings of its merged cells as point lists.
    /// </summary>
    public class ThiessenResultPolygonNodesRawData : IThiessenResultPolygonRawData
    {
        public int PolygonId { get; set; }

        /// <summary>
        /// Each inner list is one ring of points. When Nodes is null, RawThiessenDataAggregator
        /// skips the record.
        /// </summary>
        public List<IList<FortuneVector>> Nodes { get; set; }
    }

    public class ThiessenResultPolygonRawDataCollection : IThiessenResultPolygonRawDataCollection
    {
        /// <summary>
        /// Keeps insertion order and does not check for duplicates or nulls.
        /// </summary>
        private readonly List<IThiessenResultPolygonRawData> m_items = new List<IThiessenResultPolygonRawData>();

        public void Add(IThiessenResultPolygonRawData rawData)
        {
            m_items.Add(rawData);
        }

        public IEnumerator<IThiessenResultPolygonRawData> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
