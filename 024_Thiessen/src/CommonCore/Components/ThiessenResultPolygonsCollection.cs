/*
 * Holds the resultant polygons of a Thiessen run keyed by integer oid, plus a separate list of
 * polygons that have no oid slot. Add and the indexer both write into the oid dictionary. Add
 * treats an empty polygon as a removal of that oid. The indexer setter stores whatever it is
 * given, including null or empty shapes. The unassigned list only grows and drops empty polygons
 * on the way in. ToSorted copies the dictionary into a SortedList so results can be walked in
 * ascending oid order, since dictionary enumeration order is unspecified.
 */
using System.Collections.Generic;
using Thiessen.Core.Classic;
using Thiessen.CoreGeometry;
using Thiessen.Topology;

namespace Thiessen.CommonCore.Components
{
    public class ThiessenResultPolygonsCollection : IThiessenResultPolygonsCollection
    {
        private readonly Dictionary<int, IThiessenResultantPolygon>
            m_polygonsByOid = new Dictionary<int, IThiessenResultantPolygon>();

        private readonly List<IThiessenResultantPolygon>
            m_unassignedPolygons = new List<IThiessenResultantPolygon>();

        public IThiessenResultantPolygon this[int oid]
        {
            get
            {
                IThiessenResultantPolygon polygon;
                // A missing oid yields null rather than throwing, because TryGetValue leaves the
                // out variable at its default.
                m_polygonsByOid.TryGetValue(oid, out polygon);

                return polygon;
            }
            set { m_polygonsByOid[oid] = value; }
        }

        void IThiessenResultPolygonsCollection.Add(IThiessenResultantPolygon polygon)
        {
            Add(polygon);
        }

        public void Add(IThiessenResultantPolygon polygon)
        {
            // An empty polygon deletes any earlier entry for the same oid, so adding an empty
            // shape for a stored oid lowers PolygonCount by one.
            if (polygon.IsEmpty)
            {
                m_polygonsByOid.Remove(polygon.Oid);
                return;
            }

            // A second non-empty polygon with the same oid replaces the first instead of being
            // merged with it.
            m_polygonsByOid[polygon.Oid] = polygon;
        }

        public int PolygonCount
        {
            get { return m_polygonsByOid.Count; }
        }

        public bool ContainsPolygonOid(int oid)
        {
            return m_polygonsByOid.ContainsKey(oid);
        }

        public IEnumerable<IThiessenResultantPolygon> Polygons
        {
            get { return m_polygonsByOid.Values; }
        }

        public IEnumerable<int> Oids
        {
            get { return m_polygonsByOid.Keys; }
        }

        public SortedList<int, IThiessenResultantPolygon> ToSorted()
        {
            var sorted = new SortedList<int, IThiessenResultantPolygon>();
            foreach (var polygonEntry in m_polygonsByOid)
            {
                sorted.Add(polygonEntry.Key, polygonEntry.Value);
            }
            return sorted;
        }

        public int UnassignedPolygonCount
        {
            get { return m_unassignedPolygons.Count; }
        }

        public IEnumerable<IThiessenResultantPolygon> UnassignedPolygons
        {
            get { return m_unassignedPolygons; }
        }

        public void AddUnassignedPolygon(IThiessenResultantPolygon polygon)
        {
            if (polygon.IsEmpty)
            {
                return;
            }
            m_unassignedPolygons.Add(polygon);
        }
    }
}
