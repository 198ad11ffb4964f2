using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Thiessen.Core.Classic.Diagrams;
using Thiessen.CoreGeometry;
using Thiessen.Utilities;

namespace Thiessen.Topology
{
    /// <summary>
    /// This class is intended to hold the shape of a simple polygon (so it is closed) with no holes(i.e., interior rings)
    /// Polygons can be either internal (smart polygons holes) or shell type.
    /// </summary>
    [DebuggerDisplay("Is Geometry Closed = {Geometry.IsClosed}")]
    public class SimpleTopologyRing : ISimpleTopologyRing, IThiessenExtentProvider
    {
        public SimpleTopologyRing(int id, int externalId)
        {
            ID = id;
            ExternalID = externalId;
            //>=0 - if internal
            IsInternal = externalId >= 0;
            Edges = new UniqueValueList<ISimpleTopologyEdge>();
            Vertices = new UniqueValueList<ISimpleTopologyVertex>();
        }

        /// <summary>
        /// Internal ID of the ring
        /// </summary>
        public int ID { get; private set; }

        /// <summary>
        /// This collection contains the topology edges that are previously determined as the single components of this ring
        /// </summary>
        public UniqueValueList<ISimpleTopologyEdge> Edges { get; private set; }

        /// <summary>
        /// Topology vertices that bound the edges of this ring
        /// </summary>
        public UniqueValueList<ISimpleTopologyVertex> Vertices { get; private set; }
        public bool IsInternal { get; private set; }

        /// <summary>
        /// The external ID used for outer rings. It replicates the original element ID(e.g. ID of a polygon)
        /// </summary>
        public int ExternalID { get; set; }

        /// <summary>
        /// Returns true if this ring does not contain any vertex that is not quasy vertex
        /// This is the isolated ring of the polygon, 
        /// i.e., a ring made exclusively of quasi-nodes. 
        /// </summary>
        public bool IsAutonomousRing { get; private set; }

        /// <summary>
        /// The shape of this ring
        /// </summary>
        public IEngineRing Geometry { get; set; }

        /// <summary>
        /// Returns the extent box that is based on the ring's shape extent
        /// </summary>
        public Extent ThiessenExtent
        {
            get { return Geometry.ShapeExtent; }
        }
        
        /// <summary>
        /// Analyses if this ring is autonomous - if it does not have any not-quasy vertex
        /// </summary>
        public void AnalyseIfRingIsAutonomous()
        {
            // A ring where every vertex is quasy has no real vertex, so the index is -1.
            IsAutonomousRing = (GetFirstRealVertexIndex() < 0);
        }
        /// <summary>
        /// Returns the first not-quasy vertex from this ring
        /// </summary>
        /// <returns>not quase vertes</returns>
        public int GetFirstRealVertexIndex()
        {
            for (int i = 0; i < Vertices.Count; i++)
			{
                if (!Vertices[i].IsQuasy)
                {
                    return i;
                }
			}
            return -1;
        }

        /// <summary>
        /// Indicates whether the first and last vertical are the neighbors of a ring
        /// If there are no intermediate vertexes. It means for example if the difference between in indexes is 1.
        /// The indexes are cyclic
        /// </summary>
        /// <param name="firstVertexIndex">Index of the start topology vertex</param>
        /// <param name="secondVertexIndex">Index of the end topology vertex</param>
        /// <returns><code>True</code> if there no intermediate vertexes, otherwise - <code>False</code></returns>
        public bool IsNoIntermediateVertexBetween(int firstVertexIndex, int secondVertexIndex)
        {
            return Vertices.GetDifferenceAlongCyclic(firstVertexIndex, secondVertexIndex) == 1;
        }

        /// <summary>
        /// Returns the index of the next vertex in series. If the <paramref name="currentVertexIndex"/> is the last index one - returns 0 (so that - the next is the first)
        /// </summary>
        /// <param name="currentVertexIndex">Current</param>
        /// <returns>The next index</returns>
        public int GetNextVertexIndex(int currentVertexIndex)
        {
            // Wraps around: the last index, or any index beyond it, goes to 0.
            if (currentVertexIndex >= Vertices.Count - 1)
            {
                return 0;
            }
            return currentVertexIndex + 1;
        }

        /// <summary>
        /// Adds a topology edge to this ring taking into account passed attributes of an edge
        /// </summary>
        /// <param name="edge">An new edge to add to this ring</param>
        public void AddEdgeWithBindingToPolygon(ISimpleTopologyEdge edge)
        {
            // With both sides free, an outer ring takes the right side and a hole the left,
            // matching clockwise order. Later rings take whichever side is still free.
            if (edge.Left < 0 && edge.Right < 0)
            {
                if (IsInternal)
                {
                    edge.Left = ID;
                }
                else
                {
                    edge.Right = ID;
                }
            }
            else if (edge.Left < 0)
            {
                edge.Left = ID;
            }
            else
            {
                edge.Right = ID;
            }
            Edges.Add(edge);
        }

        /// <summary>
        /// The purpose of this method is to replace a series of edges of this ring by a new edge
        /// </summary>
        /// <param name="fromIndex">starting index of edges</param>
        /// <param name="toIndex">end index of edges</param>
        /// <param name="edgesRegistry">registry that deals with duplicates (usefult)</param>
        public ISimpleTopologyEdge MakeReplacementEdge(int fromIndex, int toIndex, IDictionary<ISimpleTopologyEdge, ISimpleTopologyEdge> edgesRegistry)
        {
            ISimpleTopologyEdge replacement = null;
            // Counts edges from fromIndex to toIndex inclusive, cyclically; with 5 edges, 3 to 1
            // gives 4 edges: 3, 4, 0, 1.
            int count = Edges.GetDifferenceAlongCyclic(fromIndex, toIndex) + 1;
            int i = fromIndex;
			//remove all current edges from registry as they will be replaced by new one
            //create new edge
			for (; count > 0; count--)
			{
				i = Edges.WrapIndexCyclicIfNeed(i);
                ISimpleTopologyEdge currentEdge = Edges[i];
				// Old edges leave the registry before the merged edge is looked up, so they cannot
				// match it.
				edgesRegistry.Remove(currentEdge);
                replacement = ReplaceCurrentEdge(currentEdge, replacement);
                // Each old edge points to the partial replacement as it grows; all of them end
                // with the same final instance.
                currentEdge.Replacement = replacement;
                i++;
			}
			if (replacement == null)
			{
				throw new NullReferenceException("Replacement edge is null");
			}
            //add newly crated enhanced edge to registry
            if (!edgesRegistry.ContainsKey(replacement))
            {
                edgesRegistry.Add(replacement, replacement);
                return replacement;
            }
            var equivalentEdge = edgesRegistry[replacement];
            // A registered equal edge may have only one side set; if either edge has both sides
            // set, they cannot be joined.
            if ((equivalentEdge.Left >= 0 && equivalentEdge.Right >= 0) || (replacement.Left >= 0 && replacement.Right >= 0))
            {
                throw new Exception("Similar replacement does exist already");
            }
			if (equivalentEdge.Left < 0)
			{
                // The replacement has one side set and the other at -1, so Max picks the real ring
                // ID.
                equivalentEdge.Left = Math.Max(replacement.Left, replacement.Right);
			}
			else
			{
				equivalentEdge.Right = Math.Max(replacement.Left, replacement.Right);
			}
			count = Edges.GetDifferenceAlongCyclic(fromIndex, toIndex) + 1;
			i = fromIndex;
			// Old edges are pointed again to the registered edge, so both neighbouring rings share
			// one instance.
			for (; count > 0; count--)
			{
				i = Edges.WrapIndexCyclicIfNeed(i);
				var currentEdge = Edges[i];
				currentEdge.Replacement = equivalentEdge;
				i++;
			}

            return equivalentEdge;
        }

        private ISimpleTopologyEdge ReplaceCurrentEdge(ISimpleTopologyEdge edge, ISimpleTopologyEdge replacement)
        {
            if (replacement == null)
            {
                replacement = edge.CloneAsReplacementEdge();
            }
            else if (replacement.ToVertex == edge.FromVertex)
            {
                replacement.AppendEdgeGeometry(edge);
            }
            else if (replacement.ToVertex == edge.ToVertex)
            {
                replacement.AppendRevertedEdgeGeometry(edge);
            }
            else if (replacement.FromVertex == edge.ToVertex)
            {
                replacement.InsertEdgeGeometryToBeginning(edge);
            }
            else if (replacement.FromVertex == edge.FromVertex)
            {
                replacement.InsertRevertedEdgeGeometryToBeginning(edge);
            }
            return replacement;
        }

        public bool HasCommonVertex(ISimpleTopologyRing ring)
        {
            return ring.Vertices.Any(vertex => Vertices.Contains(vertex));
        }

        /// <summary>
        /// Gets the vertex that is right next to the vertex at <paramref name="currentVertexIndex"/>
        /// </summary>
        /// <param name="currentVertexIndex">Current vertex index</param>
        /// <returns>Vertex instance</returns>
        public ISimpleTopologyVertex GetNextVertext(int currentVertexIndex)
        {
            int nextVertexIndex = GetNextVertexIndex(currentVertexIndex);
            return Vertices[nextVertexIndex];
        }

        //this method is needed for optimization of fake topology generaliztion (because of different length, the intermediate vertexes are flying into various directions)
        //so this method tries to stick nearby vertexes to the same geometry. This method changes the geometry.
        /// <summary>
        /// Splits the geometry by distance at the given vertex. The vertex is actually inserted.
        /// </summary>
        /// <param name="distance">Distance from this ring begigning at wich to split</param>
        /// <param name="splitingVertex">Vertex to use for insertion to the geometry</param>
        public virtual void SplitAtDistance(double distance, ISimpleTopologyVertex splitingVertex)
        {
            double currentLength = 0;
            int firstFromRealVertexIndex = 0, geometryIndex = 0;
            foreach (var segment in Geometry.ToSegments())
            {
                var segmentLength = segment.Length;
                // Distances that fall exactly on a segment end never split, so existing vertices
                // are not copied.
                if (currentLength < distance && currentLength + segmentLength > distance)
                {
                    int sizeBefore = Vertices.Count;
                    Vertices.Insert(firstFromRealVertexIndex + 1, splitingVertex);
                    // UniqueValueList refuses a vertex it already holds; then the geometry is left
                    // as it was.
                    if (Vertices.Count <= sizeBefore)
                    {
                        break;
                    }
                    IEngineSegment first, second;
                    segment.SplitAtAbsoluteDistance(distance - currentLength, out first, out second);
                    // Both new segment ends take clones of the vertex point, so the ring matches
                    // the shared vertex exactly.
                    first.ToPoint = splitingVertex.Geometry.CreateClone<IEnginePoint>();
                    second.FromPoint = splitingVertex.Geometry.CreateClone<IEnginePoint>();
                    Geometry.ReplaceSegment(geometryIndex, first, second);
                    break;
                }
                // Finds the real vertex that the current segment ends at, so the new vertex goes
                // right after the last one passed.
                if (firstFromRealVertexIndex < Vertices.Count - 1 && Vertices[firstFromRealVertexIndex + 1].Equals(segment.ToPoint))
                {
                    firstFromRealVertexIndex++;
                }
                currentLength += segmentLength;
                geometryIndex++;
            }
        }

        /// <summary>
        /// Calculates distance from the vertex to this ring  and call SplitAtDistance if the distance is within precision
        /// </summary>
        /// <param name="vertex">Vertex to split at</param>
        /// <param name="proximityPrecision">The allowed distance</param>
        public virtual void TrySplitWithVertext(ISimpleTopologyVertex vertex, double proximityPrecision)
        {
            double distanceAlongResult;
            double distanceTo = Geometry.GetDistanceFromPoint(vertex.Geometry, out distanceAlongResult);
            if (distanceTo > proximityPrecision)
            {
                return;
            }
            SplitAtDistance(distanceAlongResult, vertex);
        }

        public virtual bool SegmentBelongsToTheSameEdge(int segmentIndex, int nextVertexIndex)
        {
            if (segmentIndex >= Geometry.SegmentCount || Vertices.Count == 0)
            {
                return false;
            }
            var segment = Geometry.GetSegment(segmentIndex);
            var firstVertex = Vertices[nextVertexIndex];
            var nextVertex = GetNextVertext(nextVertexIndex);
            return firstVertex.Equals(segment.ToPoint) && !nextVertex.Equals(segment.ToPoint);
        }

        public virtual ISimpleTopologyPolygon ToTopologyPolygon()
        {
            return new SimpleTopologyPolygon(ID, -1, this);
        }

        public virtual void UpdateGeometry()
        {
            var updatedGeometry = Geometry.CloneEmpty();
            for (int i = 0; i < Edges.Count; i++)
            {
                var edge = Edges[i];
                // Edge i is taken to start at vertex i; when it is stored the other way round, a
                // reversed clone is used.
                var vertex = Vertices[i];
                var edgeShape = edge.Geometry.CreateClone<IEnginePath>();
                if (edge.FromVertex != vertex)
                {
                    edgeShape.ReverseOrientation();
                }
                updatedGeometry.AddEdge(edgeShape);
            }
            // An outer ring has to come out exterior and a hole must not; when the result is
            // wrong, its direction is flipped.
            if ((updatedGeometry.IsExterior ^ IsInternal) == false)
            {
                updatedGeometry.ReverseOrientation();
            }
            Geometry = updatedGeometry;
        }
    }
}
