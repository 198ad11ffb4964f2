/*
 * Builds a topology of shared vertices and edges from result polygons, making every exterior and
 * interior ring a topology ring. Equal vertices and equal edges are stored once in the content and
 * reused by every ring that meets them. BuildTopology runs a fixed order: create rings with their
 * vertices, let rings try to split at other stored vertices lying within their extent, then cut
 * each ring's geometry into edges between consecutive vertices. Edge cutting needs the vertex
 * lists to be final, so splitting comes before it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Thiessen.Core.Classic.Diagrams;
using Thiessen.CoreGeometry;

namespace Thiessen.Topology.Construction
{
    public class SimplePolygonTopologyConstructor : ISimplePolygonTopologyConstructor
    {
        #region Constants
        /// <summary>
        /// This value is used doubled, so the tolerance between a vertex and an extent is 0.002.
        /// </summary>
        private const double PRECISION = 1E-3;
        #endregion

        private ISimplePolygonTopologyContent ConstructedContent { get; set; }

        public ISimplePolygonTopologyContent BuildTopology(IThiessenResultPolygonsCollection members)
        {
            ConstructedContent = InstantiateTopologyContent();
            ConstructTopologyPolygons(members);
            IncludeAllVerticesIntoPolygons();
            CollectEdgeCandidates();
            return ConstructedContent;
        }

        #region PointToPolygon processing

        private void AddRing(ISimpleTopologyRing topologyPolygon)
        {
            m_polygonIndex.AddGeometry(topologyPolygon);
            ConstructedContent.TopologyRings.Add(topologyPolygon);
        }

        #endregion

        #region PointToEdge processing
        private void AttachEdgeToItsVerticesAndPolygon(ISimpleTopologyEdge edge, ISimpleTopologyRing polygon)
        {
            edge.FromVertex.Edges.Add(edge);
            edge.ToVertex.Edges.Add(edge);
            polygon.AddEdgeWithBindingToPolygon(edge);
        }
        #endregion

        #region Topology completeness assurance
        /// <summary>
        /// For every stored vertex, each candidate ring from the spatial index that lacks it, and
        /// whose extent holds it within 0.002, is asked to try splitting at it.
        /// </summary>
        private void IncludeAllVerticesIntoPolygons()
        {
            foreach (ISimpleTopologyVertex vertex in ConstructedContent.Vertices)
            {
                List<ISimpleTopologyRing> ringCandidates
                    = m_polygonIndex.GetPotentiallyIntersectingGeometries(vertex);
                foreach (ISimpleTopologyRing ringCandidate in ringCandidates)
                {
                    if (ringCandidate.Vertices.Contains(vertex))
                        continue;
                    Extent extent = ringCandidate.ThiessenExtent;
                    if (extent.ContainsPointWithPrecision(vertex.X, vertex.Y, PRECISION * 2))
                        ringCandidate.TrySplitWithVertext(vertex, PRECISION * 2);
                }
            }

        }
        #endregion
        #region Service methods
        #region Vertices

        /// <summary>
        /// When an equal edge is already stored, the stored instance is returned, so every ring
        /// that produces an equal edge attaches the same edge object.
        /// </summary>
        private ISimpleTopologyEdge CreateOrGetEdge(ISimpleTopologyEdge edge)
        {
            if (!ConstructedContent.ContainsEdge(edge))
            {
                ConstructedContent.AddEdge(edge);
            }
            else
            {
                edge = ConstructedContent.GetEtalonEdgeEqualToCurrent(edge);
            }
            return edge;
        }

        /// <summary>
        /// A vertex equal to one already stored is replaced by the stored instance, so rings
        /// meeting at a point share one vertex object.
        /// </summary>
        private void AddPolygonVertext(ISimpleTopologyRing topologyPolygon, ISimpleTopologyVertex vertex)
        {
            if (!ConstructedContent.ContainsVertex(vertex))
            {
                ConstructedContent.AddVertex(vertex);
            }
            else
            {
                vertex = ConstructedContent.GetEtalonVertexEqualToCurrent(vertex);
            }
            topologyPolygon.Vertices.Add(vertex);
        }
        #endregion

        #region ToTopologyConstruction


        private ISimplePolygonTopologyContent InstantiateTopologyContent()
        {
            return new SimplePolygonTopologyContent();
        }

        /// <summary>
        /// Ring ids are positions in TopologyRings, so externalId read before the exterior ring is
        /// added is that ring's id, and its interior rings carry it; e.g. a first polygon with one
        /// exterior and two holes yields ids 0 (external -1), 1 and 2 (external 0).
        /// </summary>
        private void ConstructTopologyPolygons(IThiessenResultPolygonsCollection members)
        {
            foreach (int id in members.Oids)
            {
                IThiessenResultantPolygon resultPolygon = members[id];
                IEnginePolygon geometryPolygon = resultPolygon.Shape;

                foreach (IEngineRing exteriorRing in geometryPolygon.GetExteriorRings())
                {
                    int externalId = ConstructedContent.TopologyRings.Count;
                    AddTopologyPolygonCreatedByPoints(id, exteriorRing, -1);

                    foreach (IEngineRing interiorRing in geometryPolygon.GetInteriorRings(exteriorRing))
                        AddTopologyPolygonCreatedByPoints(id, interiorRing, externalId);
                }
            }
        }

        private void AddTopologyPolygonCreatedByPoints(int parentId, IEngineRing geometry, int externalId)
        {
            int id = ConstructedContent.TopologyRings.Count;
            ConstructedContent.AssociateInternalRingIdWithInputElementId(id, parentId);
            SimpleTopologyRing topologyPolygon
                = new SimpleTopologyRing(id, externalId)
                {
                    Geometry = ((IEngineGeometry)geometry).CreateClone<IEngineRing>()
                };

            foreach (IEnginePoint geometryPoint in topologyPolygon.Geometry.ToPoints())
            {
                SimpleTopologyVertex vertex = new SimpleTopologyVertex(geometryPoint);
                AddPolygonVertext(topologyPolygon, vertex);
            }
            AddRing(topologyPolygon);
        }

    /// <summary>
    /// For each ring, segments pile up until one ends at the ring's next vertex. Following segments
    /// the ring assigns to that same edge are then absorbed, and the run becomes one edge. Example:
    /// vertices A,B,C and segments A-p, p-B, B-C, C-A give edges A-B (two segments), B-C and C-A.
    /// </summary>
    private void CollectEdgeCandidates()
        {
            foreach (ISimpleTopologyRing ring in ConstructedContent.TopologyRings)
            {
                int vertexIndex = 0;
                int position = 0;
                var lineCollected = new List<IEngineSegment>();
                for (; position < ring.Geometry.SegmentCount; position++)
                {
                    IEngineSegment segment = ring.Geometry.GetSegment(position);
                    if (vertexIndex < ring.Vertices.Count)
                    {
                        ISimpleTopologyVertex fromVertex = ring.Vertices[vertexIndex];
                        int toVertexIndex = ring.GetNextVertexIndex(vertexIndex);
                        ISimpleTopologyVertex toVertex = ring.Vertices[toVertexIndex];

                        lineCollected.Add(segment);
                        if (toVertex.Equals(segment.ToPoint))
                        {
                            for (; ring.SegmentBelongsToTheSameEdge(position + 1, toVertexIndex); position++)
                                lineCollected.Add(ring.Geometry.GetSegment(position + 1));
                            ISimpleTopologyEdge edge = CreateOrGetEdge(toVertex, fromVertex, lineCollected);
                            AttachEdgeToItsVerticesAndPolygon(edge, ring);
                            vertexIndex++;
                            lineCollected.Clear();
                        }
                    }
                    else //is remaining collecting lago intersection
                        lineCollected.Add(segment);
                }

                // Each vertex must start exactly one edge, and any mismatch stops construction
                // with an exception.
                if (ring.Edges.Count != ring.Vertices.Count)
                    throw new Exception("Edges amount is not equal to vertex amount");
                // Segments left after the last vertex's edge was closed are handed to the first
                // edge with the flag set to true.
                if (lineCollected.Count > 0 && ring.Edges.Count > 0)
                    ring.Edges[0].AddSegmentsToEdge(lineCollected,true);

            }
        }

        /// <summary>
        /// Takes the target vertex first but builds the edge from fromVertex to toVertex.
        /// </summary>
        private ISimpleTopologyEdge CreateOrGetEdge(ISimpleTopologyVertex toVertex, ISimpleTopologyVertex fromVertex, IList<IEngineSegment> edgeSegments)
        {
            ISimpleTopologyEdge edge = new SimpleTopologyEdge(fromVertex, toVertex, edgeSegments);
            return CreateOrGetEdge(edge);
        }
        #endregion
        #endregion
        #region Implementation

        /// <summary>
        /// Filled by AddRing and queried by IncludeAllVerticesIntoPolygons; BuildTopology does not
        /// clear it, so rings from earlier calls on the same instance remain.
        /// </summary>
        private readonly SimplePolygonSpatialIndex m_polygonIndex = new SimplePolygonSpatialIndex();
        #endregion

    }
}
