using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Thiessen.Topology.TopologyTools
{
    /// <summary>
    /// Cluster of touching side pieces and main polygons that is split again between the lines
    /// whose main polygons it took in. The base polygon is left as it is; the area works on a
    /// clone.
    /// </summary>
    public class ThiessenUnresolvedArea
    {
        private readonly List<ISimpleTopologyPolygon> m_polygons = new List<ISimpleTopologyPolygon>();
        private readonly SortedDictionary<int, int> m_includedParentIds = new SortedDictionary<int, int>();

        public ThiessenUnresolvedArea(ISimpleTopologyPolygon basePolygon)
        {
            m_polygons.Add(basePolygon);
            ResultantPolygon = basePolygon.Clone();
        }

        /// <summary>
        /// All polygons of the area joined.
        /// </summary>
        public ISimpleTopologyPolygon ResultantPolygon { get; private set; }

        /// <summary>
        /// Oids of the lines whose main polygons belong to the area.
        /// </summary>
        public IEnumerable IncludedParentIds
        {
            get { return m_includedParentIds.Keys; }
        }

        public bool ContainsPolygon(ISimpleTopologyPolygon polygon)
        {
            return m_polygons.Any(p => ReferenceEquals(p, polygon));
        }

        public void AddMainPolygon(ISimpleTopologyPolygon polygon)
        {
            AddPolygon(polygon);
            m_includedParentIds[polygon.ParentId] = polygon.ParentId;
        }

        public void AddAdditionalPolygon(ISimpleTopologyPolygon polygon)
        {
            AddPolygon(polygon);
        }

        private void AddPolygon(ISimpleTopologyPolygon polygon)
        {
            m_polygons.Add(polygon);
            ResultantPolygon.AddRings(polygon);
        }
    }

    public class ThiessenUnresolvedAreas : IEnumerable<ThiessenUnresolvedArea>
    {
        private readonly List<ThiessenUnresolvedArea> m_areas = new List<ThiessenUnresolvedArea>();

        public void Add(ThiessenUnresolvedArea area)
        {
            m_areas.Add(area);
        }

        public IEnumerator<ThiessenUnresolvedArea> GetEnumerator()
        {
            return m_areas.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Makes the result polygons out of the merged main polygons, one per parent oid.
    /// </summary>
    public class ModifiedPolygonsCollectorAfterMerge : IModifiedPolygonsCollectorAfterMerge
    {
        public IThiessenResultPolygonsCollection CollectModifiedPolygons(Dictionary<int, ISimpleTopologyPolygon> mainPolygonsByParentId)
        {
            var result = new Thiessen.CommonCore.Components.ThiessenResultPolygonsCollection();
            foreach (ISimpleTopologyPolygon polygon in mainPolygonsByParentId.Values)
            {
                result.Add(polygon.ToResultantPolygon());
            }

            return result;
        }
    }
}
