/*
 * Runs the Thiessen polygon builders for points and for lines on a 100 by 100 square catchment and
 * checks the areas of the cells they return. The builders create geometry through
 * EngineGeometryFactory.Default, which the constructor points at PlaneFactory before each test.
 * PlaneFactory makes PlaneShape objects, a planar implementation of the engine geometry interfaces
 * that keeps every shape as lists of coordinate pairs and clips with Sutherland-Hodgman. Line
 * tasks are built by ExternalThiessenTaskDefinitionConstructor with a tolerance of 1.
 * PlaneReference does no projection, because PlaneShape.Project does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thiessen;
using Thiessen.Core.Classic.Diagrams;
using Thiessen.Core.Classic.Fortune;
using Thiessen.CoreGeometry;
using Thiessen.Definition;
using Xunit;

namespace FOG.Tests
{
    public class ThiessenTests
    {
        private static readonly IEngineSpatialReference Reference = new PlaneReference();

        /// <summary>
        /// xUnit creates a new instance for every test, so the static default factory is set again
        /// before each one; it is shared with all code that uses EngineGeometryFactory.Default.
        /// </summary>
        public ThiessenTests()
        {
            EngineGeometryFactory.Default = new PlaneFactory();
        }

        [Fact]
        public void PointsInASquareGetOnePolygonEachThatTogetherCoverTheSquare()
        {
            // four points on one circle and its centre: four cells meet in single vertices
            var points = new[] { P(25, 25), P(75, 25), P(25, 75), P(75, 75), P(50, 50) };
            var builder = new ThiessenPolygonBuilderForPoints
            {
                CatchmentPolygon = Square(),
                CalculationSpatialReference = Reference,
                OutputSpatialReference = Reference,
                Points = points
            };

            IThiessenResultPolygonsCollection result = builder.BuildPolygons();

            // The centre cell is bounded by the bisectors x+y=75, x+y=125, x−y=25 and y−x=25, a
            // diamond with half-diagonal 25 and area 2·25·25 = 1250. The remaining 8750 splits
            // into four equal corner cells of 2187.5; result[4] and result[0] are the cells of
            // (50,50) and (25,25).
            Assert.Equal(5, result.PolygonCount);
            Assert.Equal(10000, result.Polygons.Sum(p => p.Shape.Area), 6);
            Assert.Equal(1250, result[4].Shape.Area, 6);
            Assert.Equal(2187.5, result[0].Shape.Area, 6);
        }

        [Fact]
        public void PointsOnOneLineAcrossTheSweepGetStripes()
        {
            // all sites start on the sweep line, so no cell is closed by a circle event
            var builder = new ThiessenPolygonBuilderForPoints
            {
                CatchmentPolygon = Square(),
                CalculationSpatialReference = Reference,
                OutputSpatialReference = Reference,
                Points = new[] { P(20, 50), P(50, 50), P(80, 50) }
            };

            IThiessenResultPolygonsCollection result = builder.BuildPolygons();

            // The bisectors x = 35 and x = 65 cut the square into stripes 35, 30 and 35 wide,
            // giving 3500, 3000 and 3500. Rounding to 6 digits makes the exact comparison
            // possible.
            Assert.Equal(new[] { 3500.0, 3000.0, 3500.0 }, result.ToSorted().Values.Select(p => Math.Round(p.Shape.Area, 6)));
        }

        [Fact]
        public void LinesInASquareGetOnePolygonEachThatTogetherCoverTheSquare()
        {
            var lines = new[] { Line(11, 10, 20, 90, 20), Line(12, 10, 50, 90, 50), Line(13, 10, 80, 90, 80) };
            var builder = new ThiessenPolygonBuilderForLines { TaskDefinition = LinesTask(lines) };

            IThiessenResultPolygonsCollection result = builder.BuildPolygons();

            // The result's oids are the input ids 11, 12 and 13; they are sorted because the
            // builder's order is not part of the check.
            Assert.Equal(new[] { 11, 12, 13 }, result.Oids.OrderBy(o => o));
            Assert.Equal(10000, result.Polygons.Sum(p => p.Shape.Area), 6);
            // the lines lie 30 apart, so the borders run halfway between them
            Assert.Equal(3000, result[12].Shape.Area, 6);
        }

        [Fact]
        public void ALineNoLongerThanTwiceTheToleranceIsLeftOutAndTheOthersShareTheSquare()
        {
            var lines = new[] { Line(21, 10, 20, 90, 20), Line(22, 40, 50, 41.5, 50), Line(23, 10, 80, 90, 80) };
            var builder = new ThiessenPolygonBuilderForLines { TaskDefinition = LinesTask(lines) };

            IThiessenResultPolygonsCollection result = builder.BuildPolygons();

            Assert.Equal(new[] { 22 }, builder.ExcludedOids);
            Assert.Equal(new[] { 5000.0, 5000.0 }, result.ToSorted().Values.Select(p => Math.Round(p.Shape.Area, 6)));
        }

        private static IEnginePoint P(double x, double y)
        {
            return PlaneShape.Point(x, y);
        }

        private static IEnginePolygon Square()
        {
            // The corners run counterclockwise and the ring is left open, so SignedArea gives
            // +10000.
            return new PlaneShape(PlaneKind.Polygon, new[] { P(0, 0), P(100, 0), P(100, 100), P(0, 100) });
        }

        private static ExternalThiessenTaskDefinition LinesTask(ExternalThiessenTaskDefinitionConstructor.InputLine[] lines)
        {
            // Tolerance 1 is the value the short-line test measures against, and "{0}/{1}" is a
            // composite format template for the progress message.
            var constructor = new ExternalThiessenTaskDefinitionConstructor
            {
                CatchmentPolygon = Square(),
                Options = new ExtendedThiessenForLineConstructionOptions
                {
                    Tolerance = 1,
                    ProgressTemplateMessage = "{0}/{1}",
                    CalculationSpatialReference = Reference,
                    OutputSpatialReference = Reference
                }
            };
            return constructor.Construct(lines);
        }

        private static ExternalThiessenTaskDefinitionConstructor.InputLine Line(int oid, double x1, double y1, double x2, double y2)
        {
            // An open two-point shape; oid is the id that the result and ExcludedOids report.
            return new ExternalThiessenTaskDefinitionConstructor.InputLine(oid, new PlaneShape(PlaneKind.Open, new[] { P(x1, y1), P(x2, y2) }));
        }

        /// <summary>
        /// An empty marker; because PlaneShape.Project does nothing, no spatial reference ever
        /// changes coordinates.
        /// </summary>
        private class PlaneReference : IEngineSpatialReference
        {
        }

        /// <summary>
        /// Each shape carries its kind, but it is only read by ToSegments, where Polygon adds the
        /// closing segment.
        /// </summary>
        private enum PlaneKind
        {
            Open,
            Polygon,
            Multipoint
        }

        /// <summary>
        /// Plain planar stand-in for the host's geometry: every shape is a list of point chains
        /// (a polygon's chains are its rings, closed implicitly). Clipping expects a convex clip
        /// polygon. Members the builders do not reach throw NotSupportedException.
        /// </summary>
        private sealed class PlaneShape : IEnginePoint, IEngineMultipoint, IEngineSegment, IEnginePath, IEngineRing, IEnginePolyline, IEnginePolygon
        {
            private readonly PlaneKind m_kind;
            /// <summary>
            /// Each part is a list of [x, y] arrays: a point is one part with one coordinate, a
            /// segment or path is one part with two or more, and a polygon has one part per ring
            /// with no repeated closing vertex. Empty parts are dropped in the constructor, so
            /// IsEmpty means there are no coordinates at all.
            /// </summary>
            private List<List<double[]>> m_parts;

            public PlaneShape(PlaneKind kind, IEnumerable<IEnginePoint> points)
                : this(kind, new List<List<double[]>> { points.Select(p => new[] { p.X, p.Y }).ToList() })
            {
            }

            private PlaneShape(PlaneKind kind, List<List<double[]>> parts)
            {
                m_kind = kind;
                m_parts = parts.Where(p => p.Count > 0).ToList();
            }

            public static PlaneShape Point(double x, double y)
            {
                return new PlaneShape(PlaneKind.Open, new List<List<double[]>> { new List<double[]> { new[] { x, y } } });
            }

            /// <summary>
            /// The first part. The members for points, segments and paths read only this one, and
            /// on an empty shape the list index throws ArgumentOutOfRangeException.
            /// </summary>
            private List<double[]> Chain
            {
                get { return m_parts[0]; }
            }

            public double X => Chain[0][0];
            public double Y => Chain[0][1];
            public bool IsEmpty => m_parts.Count == 0;
            /// <summary>
            /// The extent covers the coordinates of all parts, not only the first chain.
            /// </summary>
            public Extent ShapeExtent => new Extent(All.Min(p => p[0]), All.Min(p => p[1]), All.Max(p => p[0]), All.Max(p => p[1]));
            /// <summary>
            /// Sums the distances between consecutive vertices of the first chain without a closing
            /// edge; for (10,20)–(90,20) this gives 80.
            /// </summary>
            public double Length => Chain.Zip(Chain.Skip(1), Dist).Sum();
            /// <summary>
            /// Each ring's shoelace area is counted positive whatever its orientation.
            /// </summary>
            public double Area => m_parts.Sum(r => Math.Abs(SignedArea(r)));
            public bool IsLineSegment => true;
            public bool IsConsistingOfSingleSegment => Chain.Count == 2;
            public bool IsClosed => true;
            public bool HasExteriorRings => !IsEmpty;
            /// <summary>
            /// The setters replace the first or the last coordinate of the first chain in place.
            /// </summary>
            public IEnginePoint FromPoint { get => Point(Chain[0][0], Chain[0][1]); set => Chain[0] = new[] { value.X, value.Y }; }
            public IEnginePoint ToPoint { get => Point(Chain.Last()[0], Chain.Last()[1]); set => Chain[Chain.Count - 1] = new[] { value.X, value.Y }; }
            private IEnumerable<double[]> All => m_parts.SelectMany(p => p);

            /// <summary>
            /// Each coordinate array is cloned, so changes to the copy never reach the original.
            /// </summary>
            public IEngineGeometry CreateClone() => new PlaneShape(m_kind, m_parts.Select(p => p.Select(c => (double[])c.Clone()).ToList()).ToList());
            public T CreateClone<T>() where T : IEngineGeometry => (T)CreateClone();
            public void Project(IEngineSpatialReference spatialReference) { }
            /// <summary>
            /// Every added point becomes its own part, which is how an empty multipoint from
            /// PlaneFactory fills up.
            /// </summary>
            public void AddPoint(IEnginePoint point) => m_parts.Add(new List<double[]> { new[] { point.X, point.Y } });
            public double GetDistanceToPoint(FortuneVector point) => SegmentDistance(point.X, point.Y);
            public double GetDistanceToPoint(IEnginePoint point) => SegmentDistance(point.X, point.Y);
            public IEnginePoint GetPointAtAbsoluteDistance(double distance) => GetPointAtRelativeDistance(distance / Length);
            /// <summary>
            /// Interpolates between the first two vertices: t = 0.5 on (10,20)–(90,20) gives
            /// (50,20).
            /// </summary>
            public IEnginePoint GetPointAtRelativeDistance(double t) => Point(X + (Chain[1][0] - X) * t, Y + (Chain[1][1] - Y) * t);
            /// <summary>
            /// Compares every coordinate of all parts exactly and in order, using
            /// CoordinateComparer.
            /// </summary>
            public bool IsEqualToPolyline(IEnginePolyline other) => All.SequenceEqual(((PlaneShape)other).All, new CoordinateComparer());
            public IEnumerable<IEngineSegment> ToSegments() => Pieces(m_kind == PlaneKind.Polygon);
            /// <summary>
            /// Each part is returned as a ring polygon of its own.
            /// </summary>
            public IEnumerable<IEngineRing> GetExteriorRings() => m_parts.Select(r => new PlaneShape(PlaneKind.Polygon, new List<List<double[]>> { r }));
            public IEnumerable<IEngineRing> GetInteriorRings(IEngineRing exteriorRing) => new IEngineRing[0];
            public Thiessen.Construction.Components.SimplifiedPolyline ConvertToSimplifiedPolyline() => Thiessen.Construction.Components.SimplifiedPolylineConverter.Default.ConvertToSimplifiedPolyline(this);
            /// <summary>
            /// The other polygon's part lists are added by reference, not copied.
            /// </summary>
            public void AppendPolygon(IEnginePolygon otherPolygon) => m_parts.AddRange(((PlaneShape)otherPolygon).m_parts);
            /// <summary>
            /// Rings whose area is 1e-9 or less are dropped.
            /// </summary>
            public void Simplify() => m_parts = m_parts.Where(r => Math.Abs(SignedArea(r)) > 1e-9).ToList();
            /// <summary>
            /// A clone of the argument is clipped by this shape, so this shape must be a convex
            /// polygon. Only a positive overlapping area counts; shapes touching at an edge or a
            /// point do not.
            /// </summary>
            public bool IsAnyhowIntersecting(IEngineGeometry geometry) => ((PlaneShape)geometry.CreateClone()).ClippedBy(this).Area > 0;
            public void ClipBy(IEnginePolygon polygon) => m_parts = ClippedBy((PlaneShape)polygon).m_parts;

            private PlaneShape ClippedBy(PlaneShape clip)
            {
                // Sutherland-Hodgman against the first ring of the clip polygon, turned counterclockwise
                List<double[]> window = SignedArea(clip.Chain) < 0 ? Enumerable.Reverse(clip.Chain).ToList() : clip.Chain;
                var parts = new List<List<double[]>>();
                foreach (List<double[]> ring in m_parts)
                {
                    // Each ring is clipped against every window edge in turn, and an empty output
                    // stops the loop early.
                    List<double[]> output = ring;
                    for (int i = 0; i < window.Count && output.Count > 0; i++)
                    {
                        // a→b is one window edge; the modulo wraps the last vertex back to the
                        // first.
                        double[] a = window[i], b = window[(i + 1) % window.Count];
                        List<double[]> input = output;
                        output = new List<double[]>();
                        for (int j = 0; j < input.Count; j++)
                        {
                            double[] p = input[j], q = input[(j + 1) % input.Count];
                            // Side is the cross product: positive to the left of a→b, which is
                            // inside a counterclockwise window, and zero on the edge.
                            double sp = Side(a, b, p), sq = Side(a, b, q);
                            if (sp >= 0) output.Add(p);
                            // When p and q lie on different sides, sp − sq is nonzero, and the
                            // crossing is added at the fraction sp/(sp−sq) along p→q; for example
                            // sp = 2 and sq = −6 give 0.25.
                            if ((sp >= 0) != (sq >= 0)) output.Add(new[] { p[0] + (q[0] - p[0]) * sp / (sp - sq), p[1] + (q[1] - p[1]) * sp / (sp - sq) });
                        }
                    }

                    // A ring with fewer than three vertices or almost no area has vanished or only
                    // touches the window, so it is dropped.
                    if (output.Count > 2 && Math.Abs(SignedArea(output)) > 1e-9) parts.Add(output);
                }

                return new PlaneShape(PlaneKind.Polygon, parts);
            }

            private IEnumerable<IEngineSegment> Pieces(bool closed)
            {
                // Closed chains add the edge from the last vertex back to the first: four square
                // vertices give four segments when closed and three when open.
                int count = closed ? Chain.Count : Chain.Count - 1;
                for (int i = 0; i < count; i++)
                {
                    yield return new PlaneShape(PlaneKind.Open, new List<List<double[]>> { new List<double[]> { Chain[i], Chain[(i + 1) % Chain.Count] } });
                }
            }

            private double SegmentDistance(double x, double y)
            {
                double dx = Chain[1][0] - X, dy = Chain[1][1] - Y;
                // t is the projection parameter clamped to [0,1]. For the segment (0,0)–(10,0) and
                // the point (15,3), t = 1.5 is clamped to 1, so the distance is measured to (10,0)
                // and equals √34 ≈ 5.83.
                double t = Math.Max(0, Math.Min(1, ((x - X) * dx + (y - Y) * dy) / (dx * dx + dy * dy)));
                return Dist(new[] { x, y }, new[] { X + t * dx, Y + t * dy });
            }

            private static double Dist(double[] a, double[] b) => Math.Sqrt((a[0] - b[0]) * (a[0] - b[0]) + (a[1] - b[1]) * (a[1] - b[1]));
            private static double Side(double[] a, double[] b, double[] p) => (b[0] - a[0]) * (p[1] - a[1]) - (b[1] - a[1]) * (p[0] - a[0]);
            /// <summary>
            /// Shoelace formula with wrap-around, positive for counterclockwise rings.
            /// </summary>
            private static double SignedArea(List<double[]> ring) => ring.Select((p, i) => p[0] * ring[(i + 1) % ring.Count][1] - ring[(i + 1) % ring.Count][0] * p[1]).Sum() / 2;

            /// <summary>
            /// These members throw, so any builder path that reaches one fails the test with
            /// NotSupportedException.
            /// </summary>
            public bool Contains(IEngineGeometry geometry) => throw new NotSupportedException();
            public bool IsStrongOverlapping(IEnginePolyline polyline) => throw new NotSupportedException();
            public void AddRing(IEngineRing ring) => throw new NotSupportedException();
            public IEnginePolyline Intersect(IEngineSegment segment) => throw new NotSupportedException();
            public IEnginePolygon Intersect(IEnginePolygon polygon) => throw new NotSupportedException();
            public IEnginePolygon Intersect(Extent envelope) => throw new NotSupportedException();
            public IEnumerable<IEnginePoint> GetCrossingPoints(IEnginePolyline other) => throw new NotSupportedException();
            public IEnginePoint GetClosestCurvePoint(IEnginePoint point, out double distance) => throw new NotSupportedException();
            public IEnginePoint GetSelfDisposableClosestCurvePoint(IEnginePoint point, out double distance) => throw new NotSupportedException();
            public void SplitAtPointIfRequired(IEnginePoint point, double tolerance) => throw new NotSupportedException();
            public IEnginePolygon Buffer(double distance) => throw new NotSupportedException();
            public bool IsCrossingPolyline(IEnginePolyline otherPolyline) => throw new NotSupportedException();
            public IEnginePoint CreateCompatiblePoint() => throw new NotSupportedException();
            public void SplitAtAbsoluteDistance(double distance, out IEngineSegment fromSegment, out IEngineSegment toSegment) => throw new NotSupportedException();
            public void ReverseOrientation() => throw new NotSupportedException();
            public void AddSegment(IEngineSegment segment) => throw new NotSupportedException();
            public void InsertSegment(int beforeIndex, IEngineSegment segment) => throw new NotSupportedException();
            public void AppendPathToBeginning(IEnginePath otherPath) => throw new NotSupportedException();
            public void AppendPathToEnd(IEnginePath otherPath) => throw new NotSupportedException();
            public int SegmentCount => throw new NotSupportedException();
            public IEngineSegment GetSegment(int index) => throw new NotSupportedException();
            public IEnumerable<IEnginePoint> ToPoints() => throw new NotSupportedException();
            public void Generalize(double tolerance) => throw new NotSupportedException();
            public void ReplaceSegments(int segmentIndex, int segmentsToRemoveCount, params IEngineSegment[] newSegments) => throw new NotSupportedException();
            public void ReplaceSegment(int segmentIndex, params IEngineSegment[] newSegments) => throw new NotSupportedException();
            public double GetDistanceFromPoint(IEnginePoint point, out double distanceAlongRing) => throw new NotSupportedException();
            public IEngineRing CloneEmpty() => throw new NotSupportedException();
            public bool IsExterior => throw new NotSupportedException();
            public void AddEdge(IEnginePath path) => throw new NotSupportedException();

            private class CoordinateComparer : IEqualityComparer<double[]>
            {
                /// <summary>
                /// Coordinates are compared exactly, and the XOR hash stays consistent with that
                /// equality.
                /// </summary>
                public bool Equals(double[] a, double[] b) => a[0] == b[0] && a[1] == b[1];
                public int GetHashCode(double[] a) => a[0].GetHashCode() ^ a[1].GetHashCode();
            }
        }

        private sealed class PlaneFactory : IEngineGeometryFactory
        {
            public IEngineSpatialReference CreateSpatialReference() => new PlaneReference();
            public IEnginePoint CreatePoint(double x, double y, IEngineSpatialReference spatialReference) => PlaneShape.Point(x, y);
            /// <summary>
            /// The multipoint starts empty and is filled through AddPoint.
            /// </summary>
            public IEngineMultipoint CreateCompatibleMultipoint(IEngineGeometry originalShape) => new PlaneShape(PlaneKind.Multipoint, new IEnginePoint[0]);
            /// <summary>
            /// The points are copied into CoordinateSystemIgnorantEnginePoint and passed to the
            /// other overload, so the closing vertex is dropped here as well.
            /// </summary>
            public IEnginePolygon CreatePolygon(IEnumerable<IEnginePoint> points) => CreatePolygon(points.Select(p => new CoordinateSystemIgnorantEnginePoint { X = p.X, Y = p.Y }), null);
            public IEngineSegment CreateLineSegment(IEnginePoint start, IEnginePoint end) => new PlaneShape(PlaneKind.Open, new[] { start, end });
            /// <summary>
            /// Meters and geometry units are treated as one to one, so tolerances apply directly in
            /// plane units.
            /// </summary>
            public double ConvertFromMetersToGeometryUnits(double distanceInMeters, IEngineGeometry geometry) => distanceInMeters;

            public IEnginePolygon CreatePolygon(IEnumerable<CoordinateSystemIgnorantEnginePoint> points, IEngineSpatialReference spatialReference)
            {
                // the ring comes closed; the stand-in keeps it open
                List<IEnginePoint> ring = points.Select(p => PlaneShape.Point(p.X, p.Y)).ToList<IEnginePoint>();
                // The last point is removed only when it matches the first exactly; five points
                // with the last equal to the first give a four-vertex ring.
                if (ring.Count > 1 && ring[0].X == ring[ring.Count - 1].X && ring[0].Y == ring[ring.Count - 1].Y)
                {
                    ring.RemoveAt(ring.Count - 1);
                }

                return new PlaneShape(PlaneKind.Polygon, ring);
            }

            public IEnginePoint CreatePoint() => throw new NotSupportedException();
            public IEngineMultipoint CreateMultipoint() => throw new NotSupportedException();
            public IEnginePolyline CreatePolyline() => throw new NotSupportedException();
            public IEngineSegment CreateSegment() => throw new NotSupportedException();
            public IEnginePath CreatePath() => throw new NotSupportedException();
            public IEnginePath CreateCompatiblePath(IEngineGeometry originalShape) => throw new NotSupportedException();
            public IEngineRing CreateRing() => throw new NotSupportedException();
            public IEnginePolygon CreatePolygon() => throw new NotSupportedException();
        }
    }
}
