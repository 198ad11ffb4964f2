using System;
using System.Collections.Generic;
using Thiessen.CoreGeometry;

namespace Thiessen.Topology
{
    /// <summary>
    /// The purpose of this class is to represent an element that is determined by two distiguishable - from and to - vertices and form a "link" between it.
    /// This element keeps track information about left and right polygons and also maintains Geometry <see cref="IEnginePath"/> - a collection of segments that are build between pair-wise topology vertices
    /// </summary>
    public class SimpleTopologyEdge : ISimpleTopologyEdge
    {
        private SimpleTopologyEdge(ISimpleTopologyVertex fromVertex, ISimpleTopologyVertex toVertex)
        {
            FromVertex = fromVertex;
            ToVertex = toVertex;
            // -1 marks a side with no ring yet; AddEdgeWithBindingToPolygon fills the sides in
            // later.
            Left = -1;
            Right = -1;
            SegmentCoordinates = new List<ITopologyCoordinate>();
        }

        /// <summary>
        /// Create new instance of <see cref="SimpleTopologyEdge"/>
        /// </summary>
        /// <param name="fromVertex">from topology vertex</param>
        /// <param name="toVertex">to topology vertex </param>
        /// <param name="connectingGeometries">Series of ordered segments connected in series, the order of which should go by direction from <paramref name="fromVertex"/> to <paramref name="toVertex"/>(ordered clock-wise)</param>
        /// <exception cref="ArgumentException">when list of segments is empty</exception>
        public SimpleTopologyEdge(ISimpleTopologyVertex fromVertex, ISimpleTopologyVertex toVertex, IList<IEngineSegment> connectingGeometries)
            : this(fromVertex, toVertex)
        {
            // At least one segment is needed, because the first one decides what kind of path is
            // created.
            if (connectingGeometries.Count == 0) 
            { 
                throw new ArgumentException("Empty segment list", "connectingGeometries");
            }

            IEnginePath newEdgeShape = EngineGeometryFactory.Default.CreateCompatiblePath(connectingGeometries[0]);
            foreach (IEngineSegment segment in connectingGeometries)
            {
                // Segments are cloned, so later edge edits leave the caller's list as it was.
                newEdgeShape.AddSegment(segment.CreateClone<IEngineSegment>());
            }
            InitializeGeometry(newEdgeShape);
        }

        /// <summary>
        /// Create new instance of <see cref="SimpleTopologyEdge"/> with just one segment geometry
        /// </summary>
        /// <param name="fromVertex">from topology vertex</param>
        /// <param name="toVertex">to topology vertex </param>
        /// <param name="connectingGeometry">The geometry is cloned into the new edge</param>
        public SimpleTopologyEdge(ISimpleTopologyVertex fromVertex, ISimpleTopologyVertex toVertex, IEngineSegment connectingGeometry)
            : this(fromVertex, toVertex)
        {
            IEnginePath newEdgeShape = EngineGeometryFactory.Default.CreateCompatiblePath(connectingGeometry);
            newEdgeShape.AddSegment(connectingGeometry.CreateClone<IEngineSegment>());
            InitializeGeometry(newEdgeShape);
        }

        /// <summary>
        /// Create new instance of <see cref="SimpleTopologyEdge"/> with specified shape. This constructor cached for possibilities for normalization/optimization
        /// </summary>
        /// <param name="fromVertex">from topology vertex</param>
        /// <param name="toVertex">to topology vertex </param>
        /// <param name="connectringGeometry">The geometry is just referenced so that the edge referes to the same instance that was passed</param>
        public SimpleTopologyEdge(ISimpleTopologyVertex fromVertex, ISimpleTopologyVertex toVertex, IEnginePath connectringGeometry)
            : this(fromVertex, toVertex)
        {
            // No clone is made: changes to this edge's geometry also change the caller's path.
            InitializeGeometry(connectringGeometry);
        }

        protected void InitializeCoordinates(IEnumerable<ITopologyCoordinate> coordinates)
        {
            foreach (ITopologyCoordinate topologyCoordinate in coordinates)
            {
                SegmentCoordinates.Add(topologyCoordinate);
            }
        }

        /// <summary>
        /// Segment Coordinates are the points that are the start and end points of edge geometry. There is one coordinate more than geometry segment count
        /// </summary>
        public IList<ITopologyCoordinate> SegmentCoordinates { get; set; }
        
        /// <summary>
        /// ID of a left ring. 
        /// </summary>
        public int Left { get; set; }
        /// <summary>
        /// ID of a right ring.
        /// </summary>
        public int Right { get; set; }
        /// <summary>
        /// The starting vertex (i.e., topology vertex) of the edge geometry.
        /// </summary>
        public ISimpleTopologyVertex FromVertex { get; set; }
        /// <summary>
        /// The ending topology vertex of the edge geometry.
        /// </summary>
        public ISimpleTopologyVertex ToVertex { get; set; }
        
        public bool IsRemoved
        {
            get
            {
                // An edge counts as removed as soon as a replacement is set; it stays in the
                // registry enumeration but Generalize skips it.
                return Replacement != null;
            }
        }
        /// <summary>
        /// Topology edge will be replaced with the new edge if oscillation on an edge is detected.
        /// </summary>
        public ISimpleTopologyEdge Replacement { get; set; }

        /// <summary>
        /// The geometry of the edge
        /// </summary>
        public IEnginePath Geometry { get; set; }

        /// <summary>
        /// Appends this edge geometry by the geomertry of another edge directly. 
        /// It is intended that otherEdge should have the same FromVertex as this ToVertex
        /// </summary>
        /// <param name="otherEdge">Append geometry of the edge</param>
        public void AppendEdgeGeometry(ISimpleTopologyEdge otherEdge)
        {
            //to correspond '.NET reference parameter value semantics' we need to copy-paste the argument value
            IEnginePath otherEdgeShape = otherEdge.Geometry.CreateClone<IEnginePath>();
            Geometry.AppendPathToEnd(otherEdgeShape);
            // Only Geometry and the end vertex change; SegmentCoordinates keep old values until
            // UpdateSegmentCoordinatesByGeometry runs.
            ToVertex = otherEdge.ToVertex;
        }

        /// <summary>
        /// Appends this edge geometry by the geomertry of another edge by reverting the other edge geometry order. 
        /// It is intended that otherEdge should have the same ToVertex as this ToVertex
        /// </summary>
        /// <param name="otherEdge">Append geometry of the edge</param>
        public void AppendRevertedEdgeGeometry(ISimpleTopologyEdge otherEdge)
        {
            //causes phisical allocations
            IEnginePath otherEdgeShape = GetRevertedShape(otherEdge);
            Geometry.AppendPathToEnd(otherEdgeShape);
            // The other edge is joined at its ToVertex, so this edge now ends at that edge's
            // FromVertex.
            ToVertex = otherEdge.FromVertex;
        }

        /// <summary>
        /// Inserts the geometry of another edge directly to the beginning of this edge geometry. 
        /// It is intended that otherEdge should have the same ToVertex as this FromVertex
        /// </summary>
        /// <param name="otherEdge">Edge to insert</param>
        public void InsertEdgeGeometryToBeginning(ISimpleTopologyEdge otherEdge)
        {
            //to correspond '.NET reference parameter value semantics' we need to copy-paste the argument value
            IEnginePath otherEdgeShape = otherEdge.Geometry.CreateClone<IEnginePath>();
            Geometry.AppendPathToBeginning(otherEdgeShape);
            FromVertex = otherEdge.FromVertex;
        }

        /// <summary>
        /// Inserts the geometry of another edge into the beginning of this edge geometry by the reverted edge geometry. 
        /// It is intended that otherEdge should have the same FromVertex as this FromVertex
        /// </summary>
        /// <param name="otherEdge">Append geometry of the edge</param>
        public void InsertRevertedEdgeGeometryToBeginning(ISimpleTopologyEdge otherEdge)
        {
            IEnginePath otherEdgeShape = GetRevertedShape(otherEdge);
            Geometry.AppendPathToBeginning(otherEdgeShape);
            // After reversal the other edge ends at this FromVertex, so this edge now starts at
            // that edge's ToVertex.
            FromVertex = otherEdge.ToVertex;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is ISimpleTopologyEdge))
            {
                return false;
            }
            // Two edges match when their end vertices match in the same or the opposite direction.
            var compared = (ISimpleTopologyEdge)obj;
            //ORDER IS IMPORTANT because it normalize SegmentCoordinates to Clockwise orientation
            if (!FromVertex.Equals(compared.FromVertex) || !ToVertex.Equals(compared.ToVertex))
            {
                if(!FromVertex.Equals(compared.ToVertex) || !ToVertex.Equals(compared.FromVertex))
                {
                    return false;
                }
            }

            // Segment count and length rounded to 3 decimals are checked first to reject different
            // edges cheaply before checking coordinates.
            if (CantBeSameEdge(compared))
            {
                return false;
            }
            // When ends are swapped, coordinates of the second edge are read from the back.
            bool areCollectionsInverted = FromVertex.Equals(compared.ToVertex);
            return AreSegmentCoordinatesEqual(SegmentCoordinates, compared.SegmentCoordinates, areCollectionsInverted);
        }
        
        private bool AreSegmentCoordinatesEqual(IList<ITopologyCoordinate> coordinates1, IList<ITopologyCoordinate> coordinates2, bool collectionsAreInverted)
        {
            for (int i = 0; i < coordinates1.Count - 1; i++)
            {
                ITopologyCoordinate c1 = coordinates1[i];
                ITopologyCoordinate c2 = coordinates1[i + 1];
                // For 4 coordinates with inversion, pair i=0 uses compared indices 3 and 2.
                ITopologyCoordinate c3 = coordinates2[collectionsAreInverted ? coordinates1.Count - 1 - i :  i];
                ITopologyCoordinate c4 = coordinates2[collectionsAreInverted ? coordinates1.Count - 1 - i - 1 : i + 1];
                
                // A segment pair also passes when its ends match crossed, so c1 to c4 and c2 to
                // c3.
                if((!c1.EqualWithTopologyPrecision(c3) || !c2.EqualWithTopologyPrecision(c4))
                    && (!c1.EqualWithTopologyPrecision(c4) || !c2.EqualWithTopologyPrecision(c3)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Creates new edge instance based on current geometry and parameters
        /// </summary>
        /// <returns>New instance</returns>
        public ISimpleTopologyEdge CloneAsReplacementEdge()
        {
            ISimpleTopologyEdge replacementEdge = InstantiateClone();
            AssignToReplacementEdge(replacementEdge);
            return replacementEdge;
        }

        private void AssignToReplacementEdge(ISimpleTopologyEdge edge)
        {
            edge.Left = Left;
            edge.Right = Right;
        }

        /// <summary>
        /// Uses the geometry to fill the coordinates list
        /// </summary>
        /// <param name="connectingGeometry">The geometry to use</param>
        protected void InitializeGeometry(IEnginePath connectingGeometry)
        {
            Geometry = connectingGeometry;
            // One coordinate per path point, so a path of n segments gives n+1 coordinates.
            SegmentCoordinates.Clear();
            foreach (var point in Geometry.ToPoints())
            {
                SegmentCoordinates.Add(new TopologyCoordinates(point));
            }
        }

        /// <summary>
        /// Adds more segments to the geometry
        /// </summary>
        /// <param name="additionalSegments">The array of the segments to be added</param>
        /// <param name="toBeginning">If true the segments will be added to the beginning, otherwise - to the end</param>
        public void AddSegmentsToEdge(IList<IEngineSegment> additionalSegments, bool toBeginning)
        {
			if (toBeginning)
			{
				// Going backward while always inserting at 0 keeps the segments in their given
				// order at the front.
				for (int i = additionalSegments.Count - 1; i >= 0; i--)
				{
					// Only FromPoints are added at the front and only ToPoints at the back, since
					// the shared end point is already stored.
					SegmentCoordinates.Insert(0, new TopologyCoordinates(additionalSegments[i].FromPoint));
					Geometry.InsertSegment(0, additionalSegments[i].CreateClone<IEngineSegment>());
				}
				return;
			}
            foreach (IEngineSegment segment in additionalSegments)
            {
				SegmentCoordinates.Add(new TopologyCoordinates(segment.ToPoint));
				Geometry.AddSegment(segment.CreateClone<IEngineSegment>());
            }
        }

        private static IEnginePath GetRevertedShape(ISimpleTopologyEdge otherEdge)
        {
            IEnginePath reversedShape = otherEdge.Geometry.CreateClone<IEnginePath>();
            reversedShape.ReverseOrientation();
            return reversedShape;
        }

        /// <summary>
        /// Reinitializes the SegmentCoordinates by current geometry
        /// </summary>
        public void UpdateSegmentCoordinatesByGeometry()
        {
            InitializeGeometry(Geometry);
        }

        /// <summary>
        /// Quickly checks if two edges cannot be the same by means of quick precision-aware comparison, first by segments and then by length
        /// </summary>
        /// <param name="edge">Another edge to compare</param>
        /// <returns>True if the edges are different because of different number of segments or lengths, otherwise false</returns>
        private bool CantBeSameEdge(ISimpleTopologyEdge edge)
        {
            // Rounding makes lengths equal within 0.001 count as the same, matching GetHashCode.
            return Geometry.SegmentCount != edge.Geometry.SegmentCount
                || (Math.Round(Geometry.Length, SimplePolygonTopology.ROUNDING_PRECISION)
                    != Math.Round(edge.Geometry.Length, SimplePolygonTopology.ROUNDING_PRECISION));
        }

        /// <summary>
        /// Generates hash code that is based on vertices indexes, length and segments count
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // XOR of the two vertex hashes does not depend on direction, so reversed equal edges
            // hash the same. The hash uses only values that Equals also compares.
            return FromVertex.GetHashCode() ^ ToVertex.GetHashCode()
                   ^ Geometry.SegmentCount.GetHashCode() ^ Math.Round(Geometry.Length, SimplePolygonTopology.ROUNDING_PRECISION).GetHashCode();
        }

        /// <summary>
        /// Creates new instance of the same type as this class so that to be correctly overriden by derived class
        /// </summary>
        /// <returns>New instance of a class</returns>
        protected virtual ISimpleTopologyEdge InstantiateClone()
        {
            // The geometry is cloned, so a replacement can grow without changing this edge.
            return new SimpleTopologyEdge(FromVertex, ToVertex, Geometry.CreateClone<IEnginePath>());
        }
    }
}
