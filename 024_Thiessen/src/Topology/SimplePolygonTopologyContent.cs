/*
 * Holds the shared registries of rings, edges and vertices that make up a polygon topology, and
 * rebuilds output polygons from them. Edges and vertices are stored in dictionaries keyed by
 * themselves, so an equal but distinct instance can be swapped for the stored etalon instance.
 * RefreshPolygonRings rebuilds every ring shape from its edges. ConstructUpdatedPolygons then
 * groups each external ring with its internal rings and merges the results per input element id,
 * which needs every external ring mapped through AssociateInternalRingIdWithInputElementId
 * beforehand.
 */
using System.Linq;
using System.Collections.Generic;
using Thiessen.CommonCore.Components;
using Thiessen.CoreGeometry;

namespace Thiessen.Topology
{
    public class SimplePolygonTopologyContent : ISimplePolygonTopologyContent
    {
        public SimplePolygonTopologyContent()
        {
            TopologyRings = new List<ISimpleTopologyRing>();
            // Lookups use the edge's own Equals and GetHashCode, so an edge with the same end
            // vertices and matching coordinates, in either direction, finds the already stored
            // instance.
            TopologyEdges = new Dictionary<ISimpleTopologyEdge, ISimpleTopologyEdge>();
            TopologyVertices = new Dictionary<ISimpleTopologyVertex, ISimpleTopologyVertex>();
            InputIdByInternalId = new Dictionary<int, int>();
        }

        public IList<ISimpleTopologyRing> TopologyRings { get; private set; }
        public IDictionary<ISimpleTopologyEdge, ISimpleTopologyEdge> TopologyEdges { get; private set; }
        public IDictionary<ISimpleTopologyVertex, ISimpleTopologyVertex> TopologyVertices { get; private set; }
        private IDictionary<int, int> InputIdByInternalId { get; set; }
        

        public bool ContainsEdge(ISimpleTopologyEdge edge)
        {
            return TopologyEdges.ContainsKey(edge);
        }

        public void AddEdge(ISimpleTopologyEdge edge)
        {
            // If an equal edge is already registered, the indexer keeps the old key but replaces
            // the stored value with this instance.
            TopologyEdges[edge] = edge;
        }

        public ISimpleTopologyEdge GetEtalonEdgeEqualToCurrent(ISimpleTopologyEdge edge)
        {
            // Throws KeyNotFoundException when no equal edge is registered, so check ContainsEdge
            // first.
            return TopologyEdges[edge];
        }

        public IEnumerable<ISimpleTopologyEdge> Edges
        {
            get
            {
                // Includes edges whose Replacement is set; callers such as Generalize filter them
                // with IsRemoved.
                return TopologyEdges.Keys;
            }
        }

        public bool ContainsVertex(ISimpleTopologyVertex vertex)
        {
            return TopologyVertices.ContainsKey(vertex);
        }

        public void AddVertex(ISimpleTopologyVertex vertex)
        {
            TopologyVertices[vertex] = vertex;
        }

        public ISimpleTopologyVertex GetEtalonVertexEqualToCurrent(ISimpleTopologyVertex vertex)
        {
            return TopologyVertices[vertex];
        }

        public IEnumerable<ISimpleTopologyVertex> Vertices
        {
            get { return TopologyVertices.Keys; }
        }

        public void AssociateInternalRingIdWithInputElementId(int internalRingId, int inputId)
        {
            // A later call for the same ring id overwrites the earlier input id.
            InputIdByInternalId[internalRingId] = inputId;
        }

        public int GetInputElementIdByInternalRingId(int internalRingId)
        {
            // Throws KeyNotFoundException for a ring id that was never associated.
            return InputIdByInternalId[internalRingId];
        }

        /// <summary>
        /// Joins externals and internal rings to produce counter-clockwise polygons.
        /// During the reconstruction, C-style edge ordering is implied assuming rings are clockwise
        /// </summary>
        /// <returns>The collection of newly created polygons</returns>
        public IThiessenResultPolygonsCollection ConstructUpdatedPolygons()
        {
            // Only non-empty polygons take part; several external rings may share one input id.
            var topologyPolygonsByExternalRing = JoinEachSingleExternalRingWithContainedInternalRings();
            var resultPolygonMembers = CreateResultantPolygonCollection();
            IThiessenResultantPolygon memberResult;
            foreach (var pair in topologyPolygonsByExternalRing.Values)
            {
                if (pair.IsEmpty)
                {
                    continue;
                }
                // The first non-empty polygon for an input id is stored as is, and later ones are
                // unioned into it; for example, rings 4 and 7 both mapped to input 2 give one
                // polygon for id 2.
                memberResult = resultPolygonMembers[pair.ParentId];
                if (memberResult != null && !memberResult.IsEmpty)
                {
                    memberResult.Union(pair);
                }
                else
                {
                    memberResult = pair.ToResultantPolygon();
                }
                resultPolygonMembers[pair.ParentId] = memberResult;
            }
            return resultPolygonMembers;
        }

        private IThiessenResultPolygonsCollection CreateResultantPolygonCollection()
        {
            return new ThiessenResultPolygonsCollection();
        }

        public Dictionary<int, ISimpleTopologyPolygon> JoinEachSingleExternalRingWithContainedInternalRings()
        {
            Dictionary<int, ISimpleTopologyPolygon> topologyPolygonsByExternalRing = ConstructSingleExternalRingPolygons();
            // External rings must be built first so each internal ring can find its container by
            // ExternalID.
            AddInternalRings(topologyPolygonsByExternalRing);
            return topologyPolygonsByExternalRing;
        }

        private void AddInternalRings(Dictionary<int, ISimpleTopologyPolygon> topologyPolygonsByExternalRing)
        {
            ISimpleTopologyPolygon polygon;
            foreach (ISimpleTopologyRing ring in TopologyRings)
            {
                if (ring.IsInternal)
                {
                    // Throws KeyNotFoundException if ExternalID is not the ID of an external ring.
                    polygon = topologyPolygonsByExternalRing[ring.ExternalID];
                    polygon.AddRing(ring);
                }
            }
        }

        private Dictionary<int, ISimpleTopologyPolygon> ConstructSingleExternalRingPolygons()
        {
            Dictionary<int, ISimpleTopologyPolygon> topologyPolygonsByExternalRing = new Dictionary<int, ISimpleTopologyPolygon>();
            ISimpleTopologyPolygon newPolygon;
            foreach (ISimpleTopologyRing ring in TopologyRings)
            {
                if (!ring.IsInternal)
                {
                    // ToTopologyPolygon sets ParentId to -1; here it is replaced by the input
                    // element id.
                    newPolygon = ring.ToTopologyPolygon();
                    ((ISimpleTopologyPolygonEdit)newPolygon).SetParentId(GetInputElementIdByInternalRingId(ring.ID));
                    topologyPolygonsByExternalRing[ring.ID] = newPolygon;
                }
            }
            return topologyPolygonsByExternalRing;
        }

        public void RefreshPolygonRings()
        {
            foreach (var ring in TopologyRings)
            {
                // This must run after edge geometry changes, or ConstructUpdatedPolygons would
                // still use the old ring shapes.
                ring.UpdateGeometry();
            }
        }
    }
}
