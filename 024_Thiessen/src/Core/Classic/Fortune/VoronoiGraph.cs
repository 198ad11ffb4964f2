using System.Collections.Generic;

namespace Thiessen.Core.Classic.Fortune
{
    /// <summary>
    /// Represents the Voronoi Graph ( of Voronoi Diagram) = all boundaries of regions.
    /// </summary>
    public sealed class VoronoiGraph
    {
        public VoronoiGraph()
        {
            VerticesHash = new FortuneHashSet<FortuneVector>();
            EdgesHash = new FortuneHashSet<FortuneVoronoiEdge>();
        }

        // imutable property. Inner class variables are manipulated by use of its methods
        private FortuneHashSet<FortuneVector> VerticesHash { get; set; }
        /// <summary>
        /// Edges is exposed as the live set and is not a copy, so callers must not enumerate it
        /// while adding or removing edges.
        /// </summary>
        private FortuneHashSet<FortuneVoronoiEdge> EdgesHash { get; set; }
        public IEnumerable<FortuneVoronoiEdge> Edges { get { return EdgesHash; } }

        /// <summary>
        /// Adds new vector if it does not exist
        /// </summary>
        /// 
        /// <param name = "vertex">New vertex</param>
        public void AddVertex(FortuneVector vertex)
        {
            VerticesHash.Add(vertex);
        }

        /// <summary>
        /// Adds new edge
        /// </summary>
        /// 
        /// <param name = "edge">New edge</param>
        public void AddEdge(FortuneVoronoiEdge edge)
        {
            EdgesHash.Add(edge);
        }

        /// <summary>
        /// Removes an edge from the diagram
        /// </summary>
        /// 
        /// <param name = "edge">Edge to remove</param>
        public void RemoveEdge(FortuneVoronoiEdge edge)
        {
            EdgesHash.Remove(edge);
        }
    }
}
