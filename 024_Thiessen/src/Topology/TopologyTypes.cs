using System;
using System.Collections.Generic;
using Thiessen.CoreGeometry;
using Thiessen.Utilities;

namespace Thiessen.Topology
{
    /// <summary>
    /// Role of a topology polygon when detached pieces are merged.
    /// </summary>
    public enum TopologyPolygonType
    {
        Unchecked,
        Main,
        Side
    }

    /// <summary>
    /// Creates the topology the generalization works on.
    /// </summary>
    public class TopologyFactory
    {
        public virtual SimplePolygonTopology CreateTopology()
        {
            return new SimplePolygonTopology();
        }
    }

    /// <summary>
    /// Coordinate of an edge point, compared to SimplePolygonTopology.PRECISION.
    /// </summary>
    public class TopologyCoordinates : ITopologyCoordinate
    {
        public TopologyCoordinates(IEnginePoint point)
        {
            X = point.X;
            Y = point.Y;
        }

        public double X { get; private set; }

        public double Y { get; private set; }

        public bool EqualWithTopologyPrecision(ITopologyCoordinate coordinate)
        {
            return Math.Abs(X - coordinate.X) < SimplePolygonTopology.PRECISION
                   && Math.Abs(Y - coordinate.Y) < SimplePolygonTopology.PRECISION;
        }
    }

    /// <summary>
    /// Vertex of the topology. Vertices are equal when their coordinates agree after rounding to
    /// SimplePolygonTopology.ROUNDING_PRECISION decimals; a vertex also equals an engine point
    /// at that place.
    /// </summary>
    public class SimpleTopologyVertex : ISimpleTopologyVertex
    {
        public SimpleTopologyVertex(IEnginePoint point)
        {
            Geometry = point;
            X = point.X;
            Y = point.Y;
            Edges = new UniqueValueList<ISimpleTopologyEdge>();
        }

        public double X { get; private set; }

        public double Y { get; private set; }

        public IEnginePoint Geometry { get; private set; }

        /// <summary>
        /// Edges that end here; an edge shared by two rings is held once.
        /// </summary>
        public UniqueValueList<ISimpleTopologyEdge> Edges { get; private set; }

        public bool IsQuasy
        {
            get { return Edges.Count == 2; }
        }

        public override bool Equals(object obj)
        {
            var vertex = obj as ISimpleTopologyVertex;
            if (vertex != null)
            {
                return IsAt(vertex.X, vertex.Y);
            }

            var point = obj as IEnginePoint;
            return point != null && IsAt(point.X, point.Y);
        }

        public override int GetHashCode()
        {
            return Round(X).GetHashCode() ^ (Round(Y).GetHashCode() * 31);
        }

        private bool IsAt(double x, double y)
        {
            return Round(X) == Round(x) && Round(Y) == Round(y);
        }

        private static double Round(double value)
        {
            return Math.Round(value, SimplePolygonTopology.ROUNDING_PRECISION);
        }
    }

    /// <summary>
    /// Representing geometry of one input line.
    /// </summary>
    public class ThiessenLineBinding : IThiessenLineBinding
    {
        public ThiessenLineBinding(int oid)
        {
            Oid = oid;
        }

        public int Oid { get; private set; }

        public IEngineGeometry Shape { get; set; }
    }

    /// <summary>
    /// Bindings by oid; the indexer gives null for an unknown oid.
    /// </summary>
    public class ThiessenLineBindingCollection : IThiessenLineBindingCollection
    {
        private readonly List<IThiessenLineBinding> m_bindings = new List<IThiessenLineBinding>();
        private readonly Dictionary<int, IThiessenLineBinding> m_bindingsByOid = new Dictionary<int, IThiessenLineBinding>();

        public IThiessenLineBinding this[int oid]
        {
            get
            {
                IThiessenLineBinding binding;
                m_bindingsByOid.TryGetValue(oid, out binding);
                return binding;
            }
        }

        public void Add(IThiessenLineBinding binding)
        {
            m_bindings.Add(binding);
            m_bindingsByOid[binding.Oid] = binding;
        }

        public IEnumerator<IThiessenLineBinding> GetEnumerator()
        {
            return m_bindings.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
