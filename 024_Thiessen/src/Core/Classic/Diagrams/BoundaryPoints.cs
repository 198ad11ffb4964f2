/*
 * Records points lying on the four edges of a fixed extent and walks the box edge from one such
 * point to the next. Add files points into edge lists kept sorted: top and bottom by X, left and
 * right by Y. Here "top" means Y equals YMin and "bottom" means Y equals YMax.
 * GetBoundaryEdgeVertices steps along those lists and inserts extent corners when it runs off a
 * list's end. BuildEdges chains the resulting vertices into edges. Clear empties the lists but
 * keeps the extent.
 */
using System;
using System.Collections.Generic;
using Thiessen.Core.Classic.Fortune;

namespace Thiessen.Core.Classic.Diagrams {
    class BoundaryPoints {
        /// <summary>
        /// Every edge test compares coordinates to these bounds with exact == equality, so a point
        /// off by any rounding counts as on no edge.
        /// </summary>
        protected Extent m_extent;

        public BoundaryPoints(Extent extent) {
            m_extent = extent;
            TopBoundaryPoints = new List<FortuneVector>();
            BottomBoundaryPoints = new List<FortuneVector>();
            RightBoundaryPoints = new List<FortuneVector>();
            LeftBoundaryPoints = new List<FortuneVector>();
        }

        public List<FortuneVector> TopBoundaryPoints { get; private set; }

        public List<FortuneVector> BottomBoundaryPoints { get; private set; }

        public List<FortuneVector> RightBoundaryPoints { get; private set; }

        public List<FortuneVector> LeftBoundaryPoints { get; private set; }

        /// <summary>
        /// Null points are ignored, as are points rejected by CrossesPoint. The X and Y tests are
        /// independent, so a corner point is stored in two lists. Within each pair, left wins over
        /// right and top wins over bottom.
        /// </summary>
        public void Add(FortuneVector point) {
            if (point == null) {
                return;
            }

            if (m_extent.CrossesPoint(point)) {
                if (point.X == m_extent.XMin) {
                    // InsertPoint's loop never runs on an empty list, so the first point has to be
                    // added directly.
                    if (LeftBoundaryPoints.Count == 0) {
                        LeftBoundaryPoints.Add(point);
                    } else {
                        InsertPoint(LeftBoundaryPoints, point, false);
                    }
                } else if (point.X == m_extent.XMax) {
                    if (RightBoundaryPoints.Count == 0) {
                        RightBoundaryPoints.Add(point);
                    } else {
                        InsertPoint(RightBoundaryPoints, point, false);
                    }
                }

                if (point.Y == m_extent.YMin) {
                    if (TopBoundaryPoints.Count == 0) {
                        TopBoundaryPoints.Add(point);
                    } else {
                        InsertPoint(TopBoundaryPoints, point, true);
                    }
                } else if (point.Y == m_extent.YMax) {
                    if (BottomBoundaryPoints.Count == 0) {
                        BottomBoundaryPoints.Add(point);
                    } else {
                        InsertPoint(BottomBoundaryPoints, point, true);
                    }
                }
            }
        }

        public void Clear() {
            TopBoundaryPoints.Clear();
            BottomBoundaryPoints.Clear();
            RightBoundaryPoints.Clear();
            LeftBoundaryPoints.Clear();
        }

        /// <summary>
        /// Returns the vertices met while walking along the edge from boundaryPoint, up to and
        /// including the next stored point. With isRight set, the walk moves to larger X on top,
        /// larger Y on right, smaller X on bottom and smaller Y on left; with isRight false, each
        /// direction is reversed. Returns null for a point rejected by CrossesPoint.
        /// </summary>
        public FortuneVector[] GetBoundaryEdgeVertices(FortuneVector boundaryPoint, bool isRight) {
            if (boundaryPoint == null) {
                throw new ArgumentNullException("boundaryPoint");
            }

            if (!m_extent.CrossesPoint(boundaryPoint)) {
                return null;
            }

            var result = new List<FortuneVector>();
            bool isOnTop = boundaryPoint.Y == m_extent.YMin;
            bool isOnLeft = boundaryPoint.X == m_extent.XMin;
            bool isOnBottom = boundaryPoint.Y == m_extent.YMax;
            bool isOnRight = boundaryPoint.X == m_extent.XMax;

            // A corner belongs to two edges, and isRight picks the edge the walk leaves along. For
            // example, the (XMin, YMin) corner uses the top list when isRight is set and the left
            // list otherwise.
            int position = 0;
            if (isOnTop && isOnLeft) {
                position = isRight ? 1 : 2;
            } else if (isOnLeft && isOnBottom) {
                position = isRight ? 2 : 3;
            } else if (isOnBottom && isOnRight) {
                position = isRight ? 3 : 4;
            } else if (isOnRight && isOnTop) {
                position = isRight ? 4 : 1;
            } else if (isOnTop) {
                position = 1;
            } else if (isOnLeft) {
                position = 2;
            } else if (isOnBottom) {
                position = 3;
            } else if (isOnRight) {
                position = 4;
            }

            List<FortuneVector> list = new List<FortuneVector>();
            if (position == 1) {
                list = TopBoundaryPoints;
            } else if (position == 2) {
                list = LeftBoundaryPoints;
            } else if (position == 3) {
                list = BottomBoundaryPoints;
            } else if (position == 4) {
                list = RightBoundaryPoints;
            }
            // A point found in its list steps to its neighbour. A point not stored there, such as
            // a generated corner, starts at the list end nearest it along the walk.
            int index = list.IndexOf(boundaryPoint);
            if (index >= 0) {
                if (position == 1) {
                    index += isRight ? 1 : -1;
                } else if (position == 2) {
                    index += isRight ? -1 : 1;
                } else if (position == 3) {
                    index += isRight ? -1 : 1;
                } else if (position == 4) {
                    index += isRight ? 1 : -1;
                }
            } else {
                if (position == 1) {
                    index = isRight ? 0 : (list.Count - 1);
                } else if (position == 2) {
                    index = isRight ? (list.Count - 1) : 0;
                } else if (position == 3) {
                    index = isRight ? (list.Count - 1) : 0;
                } else if (position == 4) {
                    index = isRight ? 0 : (list.Count - 1);
                }
            }

            // Stepping before the first entry passes the edge's low-end corner, which is added
            // before the walk continues from it. Example: extent 0 to 10 on both axes, top list
            // [(3,0), (7,0)], start (3,0) with isRight false. Index 0 becomes -1, so corner (0,0)
            // is added and the walk goes on along the left list.
            if (index == -1) {
                FortuneVector addBoundaryPoint = null;
                if (position == 1) {
                    addBoundaryPoint = new FortuneVector(m_extent.XMin, m_extent.YMin);
                } else if (position == 2) {
                    addBoundaryPoint = new FortuneVector(m_extent.XMin, m_extent.YMin);
                } else if (position == 3) {
                    addBoundaryPoint = new FortuneVector(m_extent.XMin, m_extent.YMax);
                } else if (position == 4) {
                    addBoundaryPoint = new FortuneVector(m_extent.XMax, m_extent.YMin);
                }

                result.Add(addBoundaryPoint);
                result.AddRange(GetBoundaryEdgeVertices(addBoundaryPoint, isRight));
            } else if (index == list.Count || ((index == 0) && (list.Count == 0))) {
                FortuneVector addBoundaryPoint = null;
                if (position == 1) {
                    addBoundaryPoint = new FortuneVector(m_extent.XMax, m_extent.YMin);
                } else if (position == 2) {
                    addBoundaryPoint = new FortuneVector(m_extent.XMin, m_extent.YMax);
                } else if (position == 3) {
                    addBoundaryPoint = new FortuneVector(m_extent.XMax, m_extent.YMax);
                } else if (position == 4) {
                    addBoundaryPoint = new FortuneVector(m_extent.XMax, m_extent.YMax);
                }

                result.Add(addBoundaryPoint);
                result.AddRange(GetBoundaryEdgeVertices(addBoundaryPoint, isRight));
            } else {
                // A stored neighbour ends the walk as the last vertex of the result.
                result.Add(list[index]);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Chains firstPoint and the given points into one edge per additional point: first A with
        /// [B, C] yields A to B and B to C. An empty array returns null rather than an empty array.
        /// </summary>
        public FortuneVoronoiEdge[] BuildEdges(FortuneVector firstPoint, FortuneVector[] additionalPoints) {
            if (firstPoint == null) {
                throw new System.ArgumentNullException("firstPoint");
            }

            if (additionalPoints == null) {
                throw new System.ArgumentNullException("additionalPoints");
            }

            if (additionalPoints.Length == 0) {
                return null;
            }

            List<FortuneVoronoiEdge> edgeList = new List<FortuneVoronoiEdge>();
            for (int i = 0; i < additionalPoints.Length; i++) {
                FortuneVoronoiEdge edge = new FortuneVoronoiEdge();
                edge.FromVertex = (i == 0) ? firstPoint : additionalPoints[i - 1];
                edge.ToVertex = additionalPoints[i];
                edgeList.Add(edge);
            }

            return edgeList.ToArray();
        }

        /// <summary>
        /// Keeps the list ascending by the chosen coordinate using a linear scan. A candidate equal
        /// to an entry in that coordinate is dropped; otherwise it goes before the first larger
        /// entry or at the end. Example: Y values [1, 5] with candidate 3 give [1, 3, 5], candidate
        /// 5 is dropped and candidate 7 is appended. An empty list is left unchanged.
        /// </summary>
        protected void InsertPoint(List<FortuneVector> existentPoints, FortuneVector candidatePoint, bool compareByX) {
            for (int i = 0, length = existentPoints.Count; i < length; i++) {
                if (compareByX) {
                    double existentX = existentPoints[i].X;
                    if (candidatePoint.X == existentX) {
                        break;
                    } else if (candidatePoint.X < existentX) {
                        existentPoints.Insert(i, candidatePoint);
                        break;
                    } else if (i + 1 == length) {
                        existentPoints.Add(candidatePoint);
                        break;
                    }
                } else {
                    double existentY = existentPoints[i].Y;
                    if (candidatePoint.Y == existentY) {
                        break;
                    } else if (candidatePoint.Y < existentY) {
                        existentPoints.Insert(i, candidatePoint);
                        break;
                    } else if (i + 1 == length) {
                        existentPoints.Add(candidatePoint);
                        break;
                    }
                }
            }
        }
    }
}
