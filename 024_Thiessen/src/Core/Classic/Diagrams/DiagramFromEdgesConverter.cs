using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Thiessen.Core.Classic.Fortune;

namespace Thiessen.Core.Classic.Diagrams
{
    /// <summary>
    /// Performs diagram construction operation
    /// on Thiessen area from separate edges
    /// </summary>
    internal class DiagramFromEdgesConverter
    {
        /// <summary>
        /// Contains modes of new point location.
        /// If new point has common coordinates with area last point after
        /// equality testing, we need to add it to the end of area node collection.
        /// In the opposite case we need to add it to the begin of the node collection.
        /// </summary>
        private enum NextNodeLocationMode
        {
            /// <summary>
            /// Add new point to the end of node collection
            /// </summary>
            Direct = 1,

            /// <summary>
            /// Add new point to the beginning of node collection
            /// </summary>
            Reverse = 2,

            /// <summary>
            /// Unable to locate new points automatically
            /// </summary>
            Puzzled = 3,
        }

        /// <summary>
        /// Used to construct voronoi diagram
        /// </summary>
        private class DiagramAreaConstructor
        {
            /// <summary>
            /// Initializes new instance of DiagramAreaConstructor class
            /// </summary>
            /// <param name="owner">Thiessen area owner</param>
            public DiagramAreaConstructor(FortuneVector owner)
            {
                // The owner is copied so the area does not share the caller's site vector, which
                // is also the dictionary key.
                DiagramArea = new VoronoiDiagramArea
                                        {
                                            Owner = new FortuneVector(owner),
                                        };
            }

            /// <value>
            /// Area that constructing on current moment
            /// </value>
            public VoronoiDiagramArea DiagramArea { get; private set; }

            /// <summary>
            /// Tries to add vertices of passed edge to the diagram area
            /// </summary>
            /// <param name="edge">Edges to retrieve vertices</param>
            public void TryAddEdge(FortuneVoronoiEdge edge)
            {
                // From is added before To, so a fresh area keeps the edge's own direction; a
                // duplicate endpoint is skipped by the hash test.
                TryAddNode(edge.FromVertex);
                TryAddNode(edge.ToVertex);
            }

            /// <summary>
            /// Tries to add specified point to the end of the node 
            /// collection of voronoi area. Also performs testing point on equality.
            /// </summary>
            /// <param name="point">Point to add</param>
            public void TryAddNode(FortuneVector point)
            {
                TryAddNode(point, true);
            }

            /// <summary>
            /// Tries to add specified point to the node 
            /// collection of voronoi area. Also performs testing point on equality.
            /// If the specified points has already in the collection, returns false.
            /// </summary>
            /// <param name="point">Point to add</param>
            /// <param name="addToEnd">Location mode of new node</param>
            public bool TryAddNode(FortuneVector point, bool addToEnd)
            {
                // testing current point on equality
                if (m_verticesHash.Contains(point))
                {
                    // current vertex is already in collection;
                    // return the symbolic indicator of process  completetion
                    return false;
                }
                else
                {
                    // adding point to the end or at the start
                    // of voronoi diagram node collection
                    if (addToEnd)
                    {
                        // Direct mode appends at the end, following the chain forward from the
                        // last traced point.
                        DiagramArea.AddPoint(point);
                    }
                    else
                    {
                        // Reverse mode grows the chain from its first point, so the finished ring
                        // still comes out in one consistent order.
                        DiagramArea.AddPointToStart(point);
                    }

                    // The hash is updated only after a successful insert, so it always mirrors the
                    // area's current points.
                    m_verticesHash.Add(point);
                    return true;
                }
            }

            /// <summary>
            /// Clears collection of vertices.
            /// This method is used when some references have beed founded
            /// within point assigning to diagram area.
            /// </summary>
            public void ClearDiagram()
            {
                // Both the area and the hash must be reset together; clearing only one would make
                // later adds skip or duplicate points.
                DiagramArea.DetachAllPoints();
                m_verticesHash.Clear();
            }

            // Collection of currently added voronoi diagram vertices
            private readonly HashSet<FortuneVector> m_verticesHash = new HashSet<FortuneVector>();
        }

        /// <summary>
        /// Represents class that constructs vertex collection of the specified diagram area
        /// with equality algorithm
        /// </summary>
        private class EqualityBasedPointAssigner
        {
            /// <summary>
            /// Current point of area
            /// </summary>
            private FortuneVector m_lastPoint;

            /// <summary>
            /// Initializes new instance of EqualityBasedPointAssigner class
            /// </summary>
            public EqualityBasedPointAssigner()
            {
                // Tracing always starts forward; Reverse is tried only once Direct can no longer
                // continue.
                LocationMode = NextNodeLocationMode.Direct;
            }

            /// <value>
            /// Collection of edges that are used by construction algorithm
            /// </value>
            public IList<FortuneVoronoiEdge> Edges { get; set; }

            /// <value>
            /// The constructor of the voronoi area
            /// </value>
            public DiagramAreaConstructor DiagramConstructor { get; set; }

            /// <summary>
            /// Represents the node location mode of voronoi area
            /// </summary>
            public NextNodeLocationMode LocationMode { get; private set; }

            /// <summary>
            /// Assigns voronoi points from edges and constructs Thiessen area
            /// </summary>
            public void Assign()
            {
                // Each successful step removes exactly one edge, so this loop ends either when all
                // edges are used or when a step fails.
                while (Edges.Count > 0)
                {
                    // if algorithm was interrupted with referencing, LocationMode 
                    // property will has NextNodeLocationMode.Puzzled;
                    // It's necessary to cancell the constructing operation
                    if (!TryAssignNext())
                    {
                        // A failure leaves LocationMode as Puzzled, which tells the caller to fall
                        // back to angular ordering.
                        return;
                    }
                }
            }

            /// <summary>
            /// Tries to find the next point in voronoi diagram area.
            /// This method does not change location mode of node collection
            /// when it can not find the next point in the diagram area with
            /// current location setting. If algorithm has been interrupted because
            /// of referencing, the following code
            /// <code>
            /// LocationMode = NextNodeLocationMode.Reverse;
            /// return TryAssignNext();
            /// </code>
            /// will change the location mode of the next point and
            /// try to find the point with new setting.
            /// </summary>
            private bool TryAssignNext()
            {
                // trying to locate the point with current mode
                if (TryLocateNextNotChangingMode())
                {
                    // the next point has found
                    return true;
                }
                else
                {
                    // attempt to change mode of the next point locating
                    if (LocationMode == NextNodeLocationMode.Direct
                        && DiagramConstructor.DiagramArea.PointCount > 0)
                    {
                        // try to reverse location of next vertex
                        m_lastPoint = DiagramConstructor.DiagramArea[0];
                        // Tracing switches to the chain's first point and runs backwards, which
                        // handles areas whose ring was opened at a boundary gap.
                        LocationMode = NextNodeLocationMode.Reverse;
                        // The recursion goes at most one level deep: on the second failure the
                        // mode is already Reverse, so the else branch ends it.
                        return TryAssignNext();
                    }
                    else
                    {
                        // all attempts to locate the next point are unsuccessful
                        LocationMode = NextNodeLocationMode.Puzzled;
                        // Puzzled is final; Assign stops and the partly built area is discarded by
                        // the caller.
                        return false;
                    }
                }
            }

            /// <summary>
            /// Tries to find next point in diagram area.
            /// This method does not change position mode of point tagging.
            /// </summary>
            /// <returns>Indicates whether the point has found</returns>
            private bool TryLocateNextNotChangingMode()
            {
                // Only the first step gets here: the first edge seeds the chain with both of its
                // vertices.
                if (m_lastPoint == null)
                {
                    // if no points are added to diagram area, adds the first point
                    DiagramConstructor.TryAddEdge(Edges[0]);
                    // adds the last point to trace
                    m_lastPoint = Edges[0].ToVertex;
                    // remove used edge
                    Edges.RemoveAt(0);
                    // the next vertex located successfully
                    return true;
                }
                // The scan is linear for each step, so tracing n edges costs about n squared
                // comparisons.
                for (int i = 0; i < Edges.Count; i++)
                {
                    FortuneVector nextPoint = null;

                    // An edge may be stored in either direction, so both endpoints are matched
                    // against the last point.
                    if (Edges[i].FromVertex.Equals(m_lastPoint))
                    {
                        nextPoint = Edges[i].ToVertex;
                    }
                    else
                    {
                        if (Edges[i].ToVertex.Equals(m_lastPoint))
                        {
                            nextPoint = Edges[i].FromVertex;
                        }
                    }

                    // A null here means this edge does not touch the chain end; the scan moves on
                    // to the next edge.
                    if (nextPoint != null)
                    {
                        // when the connection point of last and next points founded
                        // returns true, if the vertex successfully added to diagram area
                        if (DiagramConstructor.TryAddNode(
                            nextPoint,
                            LocationMode == NextNodeLocationMode.Direct))
                        {
                            // The chain end moves forward only when a new vertex was actually
                            // added.
                            m_lastPoint = nextPoint;
                            Edges.RemoveAt(i);
                            return true;
                        }
                        else
                        {
                            // The last remaining edge closing back onto an existing vertex
                            // completes the ring, so it is consumed with success; any other repeat
                            // is left in place.
                            if (Edges.Count == 1)
                            {
                                Edges.RemoveAt(i);
                                return true;
                            }
                        }
                    }
                }

                // No edge continues the chain from the current end in the current mode.
                return false;
            }
        }

        /// <summary>
        /// Represents the class that constructs voronoi
        /// diagramm according to angular sort order
        /// </summary>
        private class EdgePointAssignerAccordingToAngle
        {
            /// <value>
            /// Edges from that necessary to construct diagram area
            /// </value>
            public IList<FortuneVoronoiEdge> Edges { get; set; }

            /// <value>
            /// Object that performs point assigning
            /// </value>
            public DiagramAreaConstructor DiagramConstructor { get; set; }

            /// <summary>
            /// Assigns points of Thiessen area according to angle sort order
            /// </summary>
            public void AssignAllPoints()
            {
                // retrieving the owner of Diagram area
                var owner = DiagramConstructor.DiagramArea.Owner;

                // putting off all unassigned points from edges and sort they according
                // to angle order
                IEnumerable<FortuneVector> sortedPoints = 
                    CollectNodesFronEdges().OrderBy(p => GetPointAngularOrder(p, owner));

                // adding sorted points it the end of DiagramArea collection
                foreach (var point in sortedPoints)
                {
                    // Duplicates are already removed by the collector; TryAddNode still keeps the
                    // area's hash consistent.
                    DiagramConstructor.TryAddNode(point);
                }
            }

            /// <summary>
            /// Collects unassigned vertices
            /// from edges
            /// </summary>
            private IEnumerable<FortuneVector> CollectNodesFronEdges()
            {
                // diagram area node testing hash
                var pointStorage = new HashSet<FortuneVector>();

                // A HashSet is used, so each vertex shared by two edges appears once.
                foreach (var edge in Edges)
                {
                    if (!pointStorage.Contains(edge.FromVertex))
                    {
                        pointStorage.Add(edge.FromVertex);
                    }

                    if (!pointStorage.Contains(edge.ToVertex))
                    {
                        pointStorage.Add(edge.ToVertex);
                    }
                }

                // The set is returned unsorted; its enumeration order carries no meaning, since
                // the caller sorts by angle.
                return pointStorage;
            }

            /// <summary>
            /// Gets the angle between the horizontal centered 
            /// at the specified point and the specified point
            /// </summary>
            /// <param name="point">Point to calculate angle</param>
            /// <param name="centerPoint">Point of angle buildup</param>
            /// <returns>Angle between horizontal vector centered at centerPoint and the specified point</returns>
            private static double GetPointAngularOrder(FortuneVector point, FortuneVector centerPoint)
            {
                // The direction vector from the site to the point; its angle alone sets the order.
                var vector = new FortuneVector(point.X - centerPoint.X, point.Y - centerPoint.Y);

                var length = Math.Sqrt(vector.X * vector.X + vector.Y * vector.Y);

                // A point that sits on the site has no direction and cannot be ordered.
                if (length == 0)
                {
                    throw new Exception("Thiessen area point is the same as area owner");
                }

                // This is the cosine of the angle from the positive X axis; it falls in [-1, 1].
                var sinus = vector.X / length;

                // second quarter and first quarter correspond to arcsin directly
                if (vector.Y > 0)
                {
                    // The upper half plane maps to (0, 2], with larger values closer to +X: (1,1)
                    // gives about 1.707, (-1,1) gives about 0.293.
                    return sinus + 1;
                }

                // third quarter and the fourth correspond with arcsin 
                // with arcsin(-1) as 180 degree
                return -1 - sinus;
            }
        }

        /// <summary>
        /// Represents the conversion task
        /// for multiprocess doiagram conversion
        /// </summary>
        private class DiagramConversionTask
        {
            /// <value>
            /// Area site owner
            /// </value>
            public FortuneVector DiagramOwner { get; set; }

            /// <value>
            /// Collection of voronoi edges that use for
            /// Diagram construction
            /// </value>
            public IList<FortuneVoronoiEdge> Edges { get; set; }

            /// <value>
            /// Collection of diagrams - output parameter
            /// </value>
            public VoronoiDiagramAreas Diagrams { get; set; }
        }

        /// <summary>
        /// Converts the collection of voronoi edges to Thiessen area diagram
        /// </summary>
        /// <param name="roundedEdges">
        /// Represents collection of Thiessen diagram areas as 
        /// a pair of Voronoi diagram location and
        /// collection of edges derived to this location</param>
        /// <returns>Voronoi diagram areas</returns>
        public VoronoiDiagramAreas ConvertToDiagrams(IDictionary<FortuneVector, IList<FortuneVoronoiEdge>> roundedEdges)
        {
            // The public entry point always uses the parallel path.
            return ConvertToDiagramsViaAsync(roundedEdges);
        }

        /// <summary>
        /// Converts diagram from edge collection without a multiprocessing;
        /// It's the testing method
        /// </summary>
        /// <param name="roundedEdges">Edges that using for construction</param>
        /// <returns>A collection of Thiessen polygons</returns>
        internal VoronoiDiagramAreas ConvertToDiagramsViaSync(IDictionary<FortuneVector, IList<FortuneVoronoiEdge>> roundedEdges)
        {
            // Runs one area at a time on the caller's thread; the results should match the
            // parallel path.
            var diagrams = new VoronoiDiagramAreas();
            foreach (var pair in roundedEdges)
            {
                var diagramPoint = pair.Key;
                // The edge list is copied because conversion removes edges from the list it
                // receives.
                var edges = new List<FortuneVoronoiEdge>(pair.Value);

                VoronoiDiagramArea diagram = ConvertToDiagram(diagramPoint, edges);
                // Areas with fewer than three edges come back null and are left out.
                if (diagram != null)
                {
                    diagrams.AddDiagram(diagram);
                }
            }

            return diagrams;
        }

        /// <summary>
        /// Converts edges to Voronoi diagram section
        /// </summary>
        /// <param name="owner">Thiessen diagram area owner</param>
        /// <param name="edges">Thiessen area derivative edges</param>
        /// <returns>areadiagram</returns>
        private static VoronoiDiagramArea ConvertToDiagram(FortuneVector owner, IList<FortuneVoronoiEdge> edges)
        {
            // leaving unpainted all areas with two connection vertices
            // they don't have valid absolute form
            if (edges.Count < 3)
            {
                // Fewer than three edges cannot enclose a polygon, so no area is produced.
                return null;
            }

            // Declare visible constructor
            var diagramConstructor = new DiagramAreaConstructor(owner);

            // A reference is kept because a clear after a failed trace empties this same object
            // rather than replacing it.
            var diagram = diagramConstructor.DiagramArea;

            // Try to construct an area with equality algorithm.
            // The algorithm will break if any reference existed in edge collection
            // these reference are not yet handled
            var pointAssigner = new EqualityBasedPointAssigner
                                    {
                                        DiagramConstructor = diagramConstructor,
                                        Edges = new List<FortuneVoronoiEdge>(edges),
                                    };
            // The assigner traces a copy of the edges, so the original list stays whole for the
            // angular fallback.
            pointAssigner.Assign();
            if (pointAssigner.LocationMode != NextNodeLocationMode.Puzzled)
            {
                // Direct or Reverse here means tracing used up every edge without getting stuck.
                return diagram;
            }

            // construct an area according to angular algorithm
            diagramConstructor.ClearDiagram();

            // test what algorithm does not allows to
            // construct a diagram
            var angularPointAssigner = new EdgePointAssignerAccordingToAngle
                                         {
                                             Edges = edges,
                                             DiagramConstructor = diagramConstructor,
                                         };
            // The angular result is a fallback ordering of every distinct vertex and is not
            // checked for adjacency.
            angularPointAssigner.AssignAllPoints();

            // Marks that the area came from the fallback so that consumers can treat it as
            // approximate.
            diagram.Errors.IsConstructedWithError = true;
            return diagram;
        }

        /// <summary>
        /// Converts diagram from edge collection with a multiprocessing
        /// </summary>
        /// <param name="roundedEdges">Edges that using for construction</param>
        /// <returns>A collection of Thiessen polygons</returns>
        internal VoronoiDiagramAreas ConvertToDiagramsViaAsync(IDictionary<FortuneVector, IList<FortuneVoronoiEdge>> roundedEdges)
        {
            // One shared collection receives results from all tasks; writes go through
            // AddDiagramThreadSafe.
            var diagrams = new VoronoiDiagramAreas();
            if (roundedEdges.Count == 0)
            {
                // no need to create threads for convertation
                return diagrams;
            }

            // One task per site; the order in which areas are added depends on when tasks finish,
            // not on dictionary order.
            var tasks = new List<Task>();
            foreach (var pair in roundedEdges)
            {
                var task = new DiagramConversionTask
                               {
                                   DiagramOwner = pair.Key,
                                   Diagrams = diagrams,
                                   Edges = new List<FortuneVoronoiEdge>(pair.Value),
                               };

                // Each task gets its own edge copy, so the tasks share no mutable lists except the
                // result collection.
                tasks.Add(Task.Factory.StartNew(ConvertToDiagramCallback, task));
            }

            // WaitAll rethrows task failures, such as a point that coincides with its site, as an
            // AggregateException.
            Task.WaitAll(tasks.ToArray());

            return diagrams;
        }

        /// <summary>
        /// Describes the task execution method
        /// </summary>
        private void ConvertToDiagramCallback(object status)
        {
            // The state object carries the owner, the edges and the output collection into the
            // task.
            var task = (DiagramConversionTask)status;

            var diagram = ConvertToDiagram(task.DiagramOwner, task.Edges);

            // Null results from short edge lists are filtered inside the lock helper.
            AddDiagramThreadSafe(diagram, task.Diagrams);
        }

        /// <summary>
        /// Thread-safely inserts the diagram to the passed collection
        /// </summary>
        /// <param name="diagram">Diagram to add</param>
        /// <param name="diagrams">Diagram collection</param>
        private void AddDiagramThreadSafe(VoronoiDiagramArea diagram, VoronoiDiagramAreas diagrams)
        {
            // The result collection itself is the lock object; other code writing to it at the
            // same time must lock on the same instance.
            lock (diagrams)
            {
                if (diagram != null)
                {
                    diagrams.AddDiagram(diagram);
                }
            }
        }
    }
}
