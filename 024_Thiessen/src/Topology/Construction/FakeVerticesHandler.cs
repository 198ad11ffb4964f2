/*
 * Walks every ring of the topology content and drops its quasi vertices, replacing the run of
 * edges between two consecutive real vertices with one replacement edge. A private cursor keeps
 * two cyclic indices per ring: the last real vertex and the vertex being examined. After each
 * collapse the removal step moves both indices so the walk carries on over the shortened lists.
 * TopologyContent must be set before RemoveFakeVertices is called.
 */
using System.Collections.Generic;

namespace Thiessen.Topology.Construction
{
    /// <summary>
    /// Removes fake (quasi) vertices from the rings of a Topology.
    /// </summary>
    public class FakeVerticesHandler : IFakeVerticesHandler
    {
        private class FakeVerticesCursor
        {
            public FakeVerticesCursor(ISimpleTopologyRing ring)
            {
                m_ring = ring;
                CurrentVertexIndex = -1;
                LastRealIndex = -1;
            }

            public int LastRealIndex { get; set; }

            public int CurrentVertexIndex { get; set; }

            public void AssignLastRealToCurrent()
            {
                LastRealIndex = CurrentVertexIndex;
            }

            public void GetNextVertex()
            {
                int loopIndex = CurrentVertexIndex < 0 ? LastRealIndex + 1 : CurrentVertexIndex + 1;
                CurrentVertexIndex = m_ring.Vertices.WrapIndexCyclicIfNeed(loopIndex);
            }

            public int PreviousVertexIndex()
            {
                return m_ring.Vertices.WrapIndexCyclicIfNeed(CurrentVertexIndex - 1);
            }

            public int FirstFakeVertexIndex()
            {
                return m_ring.Vertices.WrapIndexCyclicIfNeed(LastRealIndex + 1);
            }

            /// <summary>
            /// After a collapse, the real vertex that ended the run sits right after LastRealIndex,
            /// so both indices move on by one; e.g. with vertices [R0,R3,R4] and LastRealIndex 0
            /// this gives LastRealIndex 1 and CurrentVertexIndex 2.
            /// </summary>
            public void OnLastFakesRemoved()
            {
                LastRealIndex = m_ring.Vertices.WrapIndexCyclicIfNeed(LastRealIndex + 1);
                CurrentVertexIndex = m_ring.Vertices.WrapIndexCyclicIfNeed(LastRealIndex + 1);
            }
            private readonly ISimpleTopologyRing m_ring;
        }

        #region IFakeVerticesHandler Members

        public ISimplePolygonTopologyContent TopologyContent { get; set; }
        private IDictionary<ISimpleTopologyEdge, ISimpleTopologyEdge> TopologyEdges { get { return TopologyContent.TopologyEdges; } }
        private IEnumerable<ISimpleTopologyRing> TopologyRings { get { return TopologyContent.TopologyRings; } }
        public void RemoveFakeVertices()
        {
            var rings = TopologyRings;
            foreach (var ring in rings)
                RemoveFakeVertices(ring);
        }

        #endregion

        private void RemoveFakeVertices(ISimpleTopologyRing ring)
        {
            // The count is taken before any removal, and the loop makes that many steps whether a
            // step advances the cursor or collapses a run.
            int remainingVerticesCount = ring.Vertices.Count;
            ring.AnalyseIfRingIsAutonomous();
            var verticesCursor = new FakeVerticesCursor(ring)
            {
                LastRealIndex = ring.IsAutonomousRing ? 0 : ring.GetFirstRealVertexIndex()
            };
            verticesCursor.GetNextVertex();
            for (; remainingVerticesCount > 0; remainingVerticesCount--)
            {
                if (IsNotFakeVertex(ring, verticesCursor.CurrentVertexIndex))
                {
                    // Adjacent real vertices keep their edge; a run is collapsed only when the
                    // ring reports vertices between them.
                    if (ring.IsNoIntermediateVertexBetween(verticesCursor.LastRealIndex, verticesCursor.CurrentVertexIndex))
                    {
                        verticesCursor.AssignLastRealToCurrent();
                        verticesCursor.GetNextVertex();
                    }
                    else
                        RemoveFakeElementsBetweenTwoRealVertices(ring, verticesCursor);
                }
                else
                    verticesCursor.GetNextVertex();
            }
        }

        private void RemoveFakeElementsBetweenTwoRealVertices(ISimpleTopologyRing ring, FakeVerticesCursor verticesCursor)
        {
            int realVertexIndex = verticesCursor.LastRealIndex;
            int fakeVertexIndex = verticesCursor.FirstFakeVertexIndex();
            int realListLastVertexIndex = verticesCursor.PreviousVertexIndex();

            // If the run's first edge is already marked removed, its existing Replacement is
            // reused; otherwise a new edge is made from the last real vertex over the fakes and
            // registered through TopologyEdges.
            var replacementEdge = ring.Edges[realVertexIndex].IsRemoved
                ? ring.Edges[realVertexIndex].Replacement
                : ring.MakeReplacementEdge(realVertexIndex, realListLastVertexIndex,TopologyEdges);

            // Example with vertices [R0,F1,F2,R3,R4]: edges 0..2 and vertices 1..2 are removed,
            // leaving [R0,R3,R4], and the replacement becomes edge 0.
            ring.Edges.RemoveItemsCyclic(realVertexIndex, realListLastVertexIndex);
            ring.Vertices.RemoveItemsCyclic(fakeVertexIndex, realListLastVertexIndex);
            // A cyclic removal that wraps past the end shortens the list, so realVertexIndex can
            // lie beyond it; e.g. removing edges 4,0,1 of five leaves two, and the replacement is
            // appended.
            if (realVertexIndex >= ring.Edges.Count)
                ring.Edges.Add(replacementEdge);
            else
                ring.Edges.Insert(realVertexIndex, replacementEdge);
            verticesCursor.OnLastFakesRemoved();
        }

        /// <summary>
        /// In an autonomous ring, vertex 0 counts as real even when it is quasi, which matches the
        /// walk starting from index 0.
        /// </summary>
        private static bool IsNotFakeVertex(ISimpleTopologyRing ring, int vertexIndex)
        {
            return ring.IsAutonomousRing && vertexIndex == 0 || !ring.Vertices[vertexIndex].IsQuasy;
        }
    }
}
