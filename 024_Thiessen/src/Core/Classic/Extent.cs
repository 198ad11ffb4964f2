using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Thiessen.Core.Classic.Fortune;

namespace Thiessen.Core.Classic.Diagrams
{
    /// <summary>
    /// Represents an extent composed by the minimum and maximum (x,y) coordinates
    /// relating to a geometric area.
    /// </summary>
    [DataContract(Name = "Extent", Namespace = "http://schemas.polygons.example")]
    public sealed class Extent
    {
        /// <summary>
        /// The tolerance, in coordinate units, that clipping uses when it accepts a border
        /// crossing.
        /// </summary>
        const double PROXIMITY_PRECISION = 0.0001d;

        /// <summary>
        /// Initializes a new instance of the Extent class.
        /// </summary>
        public Extent()
        {
            // The default extent covers the whole plane; Width and Height are then infinite.
            XMin = Double.NegativeInfinity;
            YMin = Double.NegativeInfinity;
            XMax = Double.PositiveInfinity;
            YMax = Double.PositiveInfinity;
        }

        /// <summary>
        /// Initializes a new instance of the Extent class.
        /// </summary>
        public Extent(double xMin, double yMin, double xMax, double yMax)
        {
            XMin = xMin;
            YMin = yMin;
            XMax = xMax;
            YMax = yMax;
            // Normalize swaps reversed bounds, so (5,0,1,2) becomes XMin 1 and XMax 5.
            Normalize();
        }

        /// <summary>
        /// Minimum x coordinate value.
        /// </summary>
        [DataMember]
        public double XMin { get; set; }

        /// <summary>
        /// Minimum y coordinate value.
        /// </summary>
        [DataMember]
        public double YMin { get; set; }

        /// <summary>
        /// Maximum x coordinate value.
        /// </summary>
        [DataMember]
        public double XMax { get; set; }

        /// <summary>
        /// Maximum y coordinate value.
        /// </summary>
        [DataMember]
        public double YMax { get; set; }

        /// <summary>
        /// Scales the box about its center: width 10 with xRatio 1.5 becomes 15, growing by 2.5 on
        /// each side. A ratio below 1 shrinks it, and a negative one flips Min and Max.
        /// </summary>
        public void Expand(double xRatio, double yRatio)
        {
            // The sizes and center are read before any bound changes, because the new bounds
            // depend on the old ones.
            double initXDifference = XMax - XMin;
            double initYDifference = YMax - YMin;
            double xCenter = (XMax + XMin) / 2;
            double yCenter = (YMax + YMin) / 2;

            XMin = xCenter - initXDifference * xRatio / 2;
            XMax = xCenter + initXDifference * xRatio / 2;

            YMin = yCenter - initYDifference * yRatio / 2;
            YMax = yCenter + initYDifference * yRatio / 2;
        }

        /// <summary>
        /// The lower-left corner; a new vector is returned on every read.
        /// </summary>
        public FortuneVector FromPoint
        {
            get
            {
                return new FortuneVector(XMin, YMin);
            }
        }

        public FortuneVector ToPoint
        {
            get
            {
                return new FortuneVector(XMax, YMax);
            }
        }

        public FortuneVector Centroid
        {
            get
            {
                // A degenerate extent is a single point, so that point is its centroid.
                if (IsDegenerated)
                {
                    return new FortuneVector(FromPoint);
                }
                else
                {
                    return new FortuneVector((XMin + XMax) / 2, (YMin + YMax) / 2);
                }
            }
        }

        /// <summary>
        /// Exact double comparison; two extents that differ only by rounding are unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as Extent;
            return other != null &&
                   XMax == other.XMax && XMin == other.XMin && YMax == other.YMax && YMin == other.YMin;
        }

        public override string ToString()
        {
            return string.Format("({0};{1})-({2};{3})", XMin, YMin, XMax, YMax);
        }

        /// <summary>
        /// The reference-based hash does not match value Equals, so equal extents can hash
        /// differently.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Shifts all exstent in specified spase
        /// </summary>
        /// <param name="xOffset">Offset on  x axis</param>
        /// <param name="yOffset">Offset on  y axis</param>
        public void ShiftExtent(double xOffset, double yOffset)
        {
            // validation on double.NaN and double.PositiveInfinity
            if (double.IsInfinity(xOffset)
                || double.IsNaN(xOffset)
                || double.IsInfinity(yOffset) 
                || double.IsNaN(yOffset))
            {
                // A non-finite offset leaves the extent unchanged.
                return;
            }

            // The offset is subtracted: a shift of (2,3) moves the box 2 left and 3 down.
            XMin -= xOffset;
            XMax -= xOffset;
            YMin -= yOffset;
            YMax -= yOffset;
        }

        /// <summary>
        /// Corrects extent to mathematic form
        /// </summary>
        public void Normalize()
        {
            // Both mins and maxes are computed before any property is written, so a swapped pair
            // is read correctly.
            double xMin = Math.Min(XMax, XMin);
            double xMax = Math.Max(XMax, XMin);

            double yMin = Math.Min(YMax, YMin);
            double yMax = Math.Max(YMax, YMin);

            XMin = xMin;
            YMin = yMin;
            XMax = xMax;
            YMax = yMax;
        }

        /// <summary>
        /// Indicates whether the extret is matches mathematic form:
        /// XMax > XMin and YMax > YMin
        /// </summary>
        public bool IsNormalized
        {
            get
            {
                // Equal bounds count as normalized, so a zero-width extent passes.
                return XMin <= XMax && YMin <= YMax;
            }
        }

        /// <summary>
        /// Indicates whether the entent is degenrated
        /// </summary>
        public bool IsDegenerated
        {
            get
            {
                // Degenerate only when both axes collapse; a line-shaped extent is not degenerate.
                return (XMin == XMax && YMin == YMax);
            }
        }

        public bool ContainsPoint(double x, double y)
        {
            // Borders are inclusive, with no tolerance.
            return x >= XMin && x <= XMax && y >= YMin && y <= YMax;
        }

        public bool ContainsPointWithPrecision(double x, double y, double proximityPrecision)
        {
            // True only near a corner: x must be within the tolerance of XMin or XMax, and y
            // within it of YMin or YMax.
            return (Math.Abs(XMax - x) <= proximityPrecision || Math.Abs(XMin - x) <= proximityPrecision) &&
                   (Math.Abs(YMax - y) <= proximityPrecision || Math.Abs(YMin - y) <= proximityPrecision);
        }

        public bool ContainsPoint(FortuneVector point)
        {
            if (point == null)
            {
                // ContainsPoint rejects null; CrossesPoint does not check it.
                throw new ArgumentNullException("point");
            }

            return ContainsPoint(point.X, point.Y);
        }

        /// <summary>
        /// True only for points on the border, with exact comparison.
        /// </summary>
        public bool CrossesPoint(double x, double y)
        {
            // Return true if any point of the extent, e.g. verteces or boundary points,
            // fits block XMin - XMax if point y equals to YMin or YMax
            if (((x == XMin || x == XMax) && (y >= YMin && y <= YMax)) ||
                ((y == YMin || y == YMax) && (x >= XMin && x <= XMax)))
            {
                return true;
            }

            return false;
        }

        public bool CrossesPoint(FortuneVector point)
        {
            return CrossesPoint(point.X, point.Y);
        }

        public static List<FortuneVector> GetInfinityAndExtentIntersection(
            FortuneVector gradient, FortuneVector fixedPoint, Extent extent)
        {
            // Normalize writes to the passed extent, so this call can change the caller's object.
            if (!extent.IsNormalized)
            {
                extent.Normalize();
            }

            var crosses = GetIntersectionPointsForLineAndExtent(gradient.X, gradient.Y, fixedPoint.X, fixedPoint.Y, extent, PROXIMITY_PRECISION);

            return crosses;
        }

        public static List<FortuneVector> GetIntersectionPointsForLineAndExtent(double lineGradX, double lineGradY, double lineFixedX, double lineFixedY, Extent extent, double proximityPrecision)
        {
            // A line crosses a rectangle at most twice, so two slots are reserved.
            var points = new List<FortuneVector>(2);

            // when a line does not have any angular coefficient, i.e parallel
            // to the ordinate axis
            if (lineGradX == 0)
            {
                // testing for extent top border
                var topPoint = new FortuneVector(lineFixedX, extent.YMin);
                if (CoordinateFitsRange(extent.XMin, extent.XMax, topPoint.X, proximityPrecision))
                {
                    points.Add(topPoint);
                }

                // testing for extent bottom border
                topPoint = new FortuneVector(lineFixedX, extent.YMax);
                if (CoordinateFitsRange(extent.XMin, extent.XMax, topPoint.X, proximityPrecision))
                {
                    points.Add(topPoint);
                }

                return points;
            }

            // when a line is parallel
            // to the abscissa axis
            if (lineGradY == 0)
            {
                // testing for extent left border
                var leftPoint = new FortuneVector(extent.XMin, lineFixedY);
                if (CoordinateFitsRange(extent.YMin, extent.YMax, leftPoint.Y, proximityPrecision))
                {
                    points.Add(leftPoint);
                }

                // testing for extent right border
                leftPoint = new FortuneVector(extent.XMax, lineFixedY);
                if (CoordinateFitsRange(extent.YMin, extent.YMax, leftPoint.Y, proximityPrecision))
                {
                    points.Add(leftPoint);
                }

                return points;
            }

            // general case:
            double kCoefficient = lineGradY / lineGradX;

            // F2(x) = kCoefficient * x
            // F(x) = kCoefficient * x + FreeWeight;
            // FreeWeight = F(x) - F2(x) = F(x) - kCoefficient * x
            // at the concrete point X = x0, Y = y0 => FreeWeight = y0 - kCoefficient * x0
            // F3(x) = kCoefficient * x + (y0 - kCoefficient * x0) = kCoefficient * (x - x0) + y0
            double freeCoefficient = lineFixedY - lineFixedX * kCoefficient;

            // left border verification
            var borderPoint = new FortuneVector(extent.XMin, F(extent.XMin, kCoefficient, freeCoefficient));
            // The side crossings are tested first; when both hit, the line runs across between
            // XMin and XMax.
            if (CoordinateFitsRange(extent.YMin, extent.YMax, borderPoint.Y, proximityPrecision))
            {
                points.Add(borderPoint);
            }

            // right border verification
            borderPoint = new FortuneVector(extent.XMax, F(extent.XMax, kCoefficient, freeCoefficient));
            if (CoordinateFitsRange(extent.YMin, extent.YMax, borderPoint.Y, proximityPrecision))
            {
                points.Add(borderPoint);
            }

            // testing for top and bottom borders crossing
            if (points.Count < 2)
            {
                // useless to test bottom and top borders of extent making a cross
                // if the f(x) cross already found, for it ever will cross bottom
                // and top borders also

                // the hash to find equal points
                var pointsHash = new Dictionary<FortuneVector, FortuneVector>();
                foreach (var point in points)
                {
                    // Add throws on a duplicate key; points holds at most one entry here, so it
                    // cannot.
                    pointsHash.Add(point, point);
                }

                // top border verification
                borderPoint = new FortuneVector(InverseF(extent.YMin, kCoefficient, freeCoefficient), extent.YMin);
                // The hash check skips a corner already found as a side crossing, provided the
                // vector type compares by value.
                if (!pointsHash.ContainsKey(borderPoint) && CoordinateFitsRange(extent.XMin, extent.XMax, borderPoint.X, proximityPrecision))
                {
                    points.Add(borderPoint);
                }

                // bottom border verification 
                borderPoint = new FortuneVector(InverseF(extent.YMax, kCoefficient, freeCoefficient), extent.YMax);
                // The count check caps the result at two points when a corner was matched on both
                // border kinds.
                if (!pointsHash.ContainsKey(borderPoint) && points.Count < 2 &&
                    CoordinateFitsRange(extent.XMin, extent.XMax, borderPoint.X, proximityPrecision))
                {
                    points.Add(borderPoint);
                }
            }

            return points;
        }

        internal void ClipLineByExtent(FortuneVoronoiEdge edge)
        {
            // Clips this edge in place against this extent.
            ClipLineByExtent(edge, this);
        }

        internal static void ClipLineByExtent(FortuneVoronoiEdge edge, Extent extent)
        {
            if (edge == null)
            {
                throw new ArgumentNullException("edge");
            }

            // this case will be handled correctly in the polygon construction part;
            // it needs to cancell site dividing in this case
            if (extent.IsDegenerated)
            {
                // A single-point extent cannot clip anything, so the edge is left as it is.
                return;
            }

            var fixedPoint = edge.FixedPoint;
            var gradient = edge.DirectionVector;

            double proximityPrecision = PROXIMITY_PRECISION;

            FortuneVector leftCross;
            FortuneVector rightCross;

            // when edge is infinite(lies between two infinite points) perform the specific hadling
            if (edge.IsInfinite)
            {
                // A fully infinite edge keeps only its two border crossings, or is dropped.
                var crosses = GetInfinityAndExtentIntersection(gradient, fixedPoint, extent);
                if (crosses.Count == 2)
                {
                    // Comparing the X coordiantes of crossed points,
                    // identifying what it is left and right;
                    
                    // gradX is non-zero
                    if (gradient.X != 0)
                    {
                        // The crossings are ordered along the gradient so that From comes before
                        // To in the edge's direction.
                        if ((gradient.X > 0 && crosses[0].X > crosses[1].X) ||
                            (gradient.X < 0 && crosses[0].X < crosses[1].X))
                        {
                            edge.FromVertex = crosses[1];
                            edge.ToVertex = crosses[0];
                        }
                        else
                        {
                            edge.FromVertex = crosses[0];
                            edge.ToVertex = crosses[1];
                        }
                    }
                    else // case then gradX = 0 and gradY is non-zero necessarily
                    {
                        // For a vertical edge the Y values decide the order.
                        if ((gradient.Y > 0 && crosses[0].Y > crosses[1].Y) ||
                            (gradient.Y < 0 && crosses[0].Y < crosses[1].Y))
                        {
                            edge.FromVertex = crosses[1];
                            edge.ToVertex = crosses[0];
                        }
                        else
                        {
                            edge.FromVertex = crosses[0];
                            edge.ToVertex = crosses[1];
                        }
                    }
                }
                else
                {
                    // A line that misses the box or only touches it once is marked to be ignored
                    // instead of removed.
                    edge.NeedIgnore = true;
                }
            }
            else
            {
                if (edge.IsPartlyInfinite)
                {
                    var borderPoints = new List<FortuneVector>();

                    var cutCrosses = GetInfinityAndExtentIntersection(gradient, fixedPoint, extent);
                    foreach (var cross in cutCrosses)
                    {
                        // A crossing counts only if it lies on the ray's side of the fixed point
                        // on both axes, with tolerance; crossings behind the ray are dropped.
                        if (((edge.DirectionVector.X > 0) && (cross.X > edge.FixedPoint.X - proximityPrecision)) ||
                            ((edge.DirectionVector.X < 0) && (cross.X < edge.FixedPoint.X + proximityPrecision)) ||
                            ((edge.DirectionVector.X == 0) && (Math.Abs(cross.X - edge.FixedPoint.X) < proximityPrecision)))
                        {
                            if (((edge.DirectionVector.Y > 0) && (cross.Y > edge.FixedPoint.Y - proximityPrecision)) ||
                                ((edge.DirectionVector.Y < 0) && (cross.Y < edge.FixedPoint.Y + proximityPrecision)) ||
                                ((edge.DirectionVector.Y == 0) && (Math.Abs(cross.Y - edge.FixedPoint.Y) < proximityPrecision)))
                            {
                                // Marks that the vertex is a clipping point, not a true vertex of
                                // the diagram.
                                cross.WasOutExtent = true;
                                borderPoints.Add(cross);
                            }
                        }
                    }

                    // One valid crossing replaces whichever endpoint is infinite.
                    if (borderPoints.Count == 1)
                    {
                        if (edge.ToVertex == FortuneComputation.InfiniteVector)
                        {
                            edge.ToVertex = borderPoints[0];
                            return;
                        }
                        else
                        {
                            if (edge.FromVertex == FortuneComputation.InfiniteVector)
                            {
                                edge.FromVertex = borderPoints[0];
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Two crossings mean the fixed point lies outside the box and the ray
                        // passes through it; the order follows the finite endpoint.
                        if (borderPoints.Count == 2)
                        {
                            // trying to identify the current direction vector
                            if (((edge.FromVertex != FortuneComputation.InfiniteVector)
                                    && (FortuneComputation.Dist(edge.FromVertex, borderPoints[0]) < FortuneComputation.Dist(edge.FromVertex, borderPoints[1])))
                                || 
                                ((edge.ToVertex != FortuneComputation.InfiniteVector)
                                    && (FortuneComputation.Dist(edge.ToVertex, borderPoints[0]) > FortuneComputation.Dist(edge.ToVertex, borderPoints[1]))))
                            {
                                // correct form
                                edge.FromVertex = borderPoints[0];
                                edge.ToVertex = borderPoints[1];
                            }
                            else
                            {
                                // inversed form
                                edge.ToVertex = borderPoints[0];
                                edge.FromVertex = borderPoints[1];
                            }

                            return;
                        }

                        // line needs to be removed for nullified config of extent
                        edge.NeedIgnore = true;
                    }
                }
                else
                {
                    // The bounding box of the finite segment, used to keep only crossings that lie
                    // on the segment itself.
                    double minX = Math.Min(edge.FromVertex.X, edge.ToVertex.X);
                    double minY = Math.Min(edge.FromVertex.Y, edge.ToVertex.Y);
                    double maxX = Math.Max(edge.FromVertex.X, edge.ToVertex.X);
                    double maxY = Math.Max(edge.FromVertex.Y, edge.ToVertex.Y);

                    // if line lies completely in the extent, no need to cross it or to do anything else
                    if (minX >= extent.XMin && maxX <= extent.XMax && minY >= extent.YMin && maxY <= extent.YMax)
                    {
                        // A segment fully inside the box needs no clipping.
                        return;
                    }

                    var borderPoints = new List<FortuneVector>();

                    var otherCross = GetIntersectionPointsForLineAndExtent(
                        gradient.X, gradient.Y, edge.FixedPoint.X, edge.FixedPoint.Y, extent, proximityPrecision);
                    
                    foreach (var point in otherCross)
                    {
                        // The tolerance keeps crossings that fall just outside the segment because
                        // of rounding.
                        if (PointFitsExtent(minX, minY, maxX, maxY, point.X, point.Y, proximityPrecision))
                        {
                            // marking the point in order to denote that this point has not intersect diagram
                            // only for computation deciding on how to treat the line
                            point.WasOutExtent = true;
                            borderPoints.Add(point);
                        }
                    }

                    // No crossing on the segment means the whole segment is outside the box.
                    if (borderPoints.Count == 0)
                    {
                        // the line should be nullified, for it lies out of exent
                        edge.NeedIgnore = true;
                        return;
                    }
                    else
                    {
                        // One crossing: the endpoint outside the box is replaced. If both or
                        // neither lie inside, the edge is left unchanged.
                        if (borderPoints.Count == 1)
                        {
                            // if to vertex falls into the extent, and from vertex does not, 
                            // sets the cross with extent border to from vertex
                            if (extent.ContainsPoint(edge.ToVertex) && !extent.ContainsPoint(edge.FromVertex))
                            {
                                edge.FromVertex = borderPoints[0];
                                return;
                            }

                            // if from vertex falls into the extent, and to vertex does not,
                            // sets the cross with extent border to to vertex
                            if (!extent.ContainsPoint(edge.ToVertex) && extent.ContainsPoint(edge.FromVertex))
                            {
                                edge.ToVertex = borderPoints[0];
                                return;
                            }

                            return;
                        }
                        else
                        {
                            // Two crossings: the segment passes through the box, so both endpoints
                            // are replaced, with the nearer crossing becoming From.
                            if (borderPoints.Count == 2)
                            {
                                // assigning crosses to this variables to perform the following calculations
                                leftCross = borderPoints[0];
                                rightCross = borderPoints[1];

                                // if the distance from start point to first cross is smaller than
                                // this cross and to the second one, then put first cross to from vertex
                                // and the last one to the end of an edge
                                if (FortuneComputation.Dist(edge.FromVertex.X, edge.FromVertex.Y, leftCross.X, leftCross.Y)
                                    < FortuneComputation.Dist(
                                        edge.FromVertex.X, edge.FromVertex.Y, rightCross.X, rightCross.Y))
                                {
                                    edge.FromVertex = leftCross;
                                    edge.ToVertex = rightCross;
                                    return;
                                }
                                else
                                {
                                    // if the distance from start point to first cross is
                                    // larger than point to second cross, then invert cross points positions
                                    // the connection line

                                    // put the last cross to from vertex
                                    // and the first one to the end of an edge
                                    edge.ToVertex = leftCross;
                                    edge.FromVertex = rightCross;
                                }
                            }
                        }
                    }
                }
            }
        }

        private static double F(double x, double k, double b)
        {
            // y = kx + b; k is never 0 here because horizontal lines return earlier.
            return k * x + b;
        }

        private static double InverseF(double y, double k, double b)
        {
            // x = (y - b) / k, solved for a known border y.
            return (y - b) / k;
        }

        /// <summary>
        /// Tests on whether the point fits the line made
        /// with to vertices. This case is used when the edge
        /// is cutting and two cross points are founded; in this case
        /// we don't need the random assinging, for the cutting
        /// was performed within second and third half A B C processing.
        /// </summary>
        /// <param name="fromPoint">Starting point of line</param>
        /// <param name="toPoint">Ending point of line</param>
        /// <param name="point">Point to test</param>
        /// <param name="precision">Precision of point to line proximity</param>
        /// <returns>
        /// <code>true</code> when the point fits into the line,
        /// <code>false</code> in other case
        /// </returns>
        public static bool LineContainsPoint(
            FortuneVector fromPoint, FortuneVector toPoint, FortuneVector point, double precision)
        {
            if (fromPoint == null)
            {
                throw new ArgumentNullException("fromPoint");
            }

            if (toPoint == null)
            {
                throw new ArgumentNullException("toPoint");
            }

            if (point == null)
            {
                throw new ArgumentNullException("point");
            }

            return LineContainsPoint(fromPoint.X, fromPoint.Y, toPoint.X, toPoint.Y, point.X, point.Y, precision);
        }

        public static bool PointFitsExtent(double minX, double minY, double maxX, double maxY, double x, double y, double precision)
        {
            return CoordinateFitsRange(minX, maxX, x, precision) && CoordinateFitsRange(minY, maxY, y, precision);
        }

        /// <summary>
        /// Inclusive range widened by the tolerance on both ends: with range [0,10] and precision
        /// 0.0001, the value 10.00005 fits.
        /// </summary>
        public static bool CoordinateFitsRange(double minCoord, double maxCoord, double coord, double precision)
        {
            return coord >= minCoord - precision && coord <= maxCoord + precision;
        }

        /// <summary>
        /// Tests on whether the point fits the line made
        /// with to vertices. This case is used when the edge
        /// is cutting and two cross points are founded; in this case
        /// we don't need the random assinging, for the cutting
        /// was performed within second and third half A B C processing.
        /// </summary>
        /// <param name="fromPointX">X-coordinate of "from" point of line</param>
        /// <param name="fromPointY">Y-coordinate of "from" point of line</param>
        /// <param name="toPointX">X-coordinate of "to" point of line</param>
        /// <param name="toPointY">Y-coordinate of "to" point of line</param>
        /// <param name="point">Point to test</param>
        /// <param name="precision">Precision of point to line proximity</param>
        /// <returns>
        /// <code>true</code> when the point fits into the line,
        /// <code>false</code> in other case
        /// </returns>
        public static bool LineContainsPoint(
            double fromPointX, double fromPointY, double toPointX, double toPointY, 
            FortuneVector point, double precision)
        {
            if (point == null)
            {
                throw new ArgumentNullException("point");
            }

            return LineContainsPoint(fromPointX, fromPointY, toPointX, toPointY, point.X, point.Y, precision);
        }

        public static bool LineContainsPoint(
            double fromPointX, double fromPointY, double toPointX, double toPointY, 
            double pointX, double pointY, double precision)
        {
            // k is the share of the from point in the point's position along X; from (0,0), to
            // (10,10), point (5,5) gives k = 0.5.
            double k = (pointX - toPointX) / (fromPointX - toPointX);
            // A vertical segment gives 0/0 = NaN on the X axis, so Y is used instead.
            if (double.IsNaN(k))
            {
                k = (pointY - toPointY) / (fromPointY - toPointY);
            }

            // Only the Y gap to the interpolated point is measured, not the true perpendicular
            // distance.
            var distance = Math.Abs(k * fromPointY + (1 - k) * toPointY - pointY);
            // k must lie in [0,1] so the point sits between the two endpoints.
            return distance <= precision && 0 <= k && k <= 1;
        }

        /// <summary>
        /// Tests on whether the point fits the line made
        /// with to vertices. This case is used when the edge
        /// is cutting and two cross points are founded; in this case
        /// we don't need the random assinging, for the cutting
        /// was performed within second and third half A B C processing.
        /// </summary>
        /// <param name="edge">Edge to test</param>
        /// <param name="point">Point to test</param>
        /// <param name="precision">Precision of point to line proximity</param>
        /// <returns>
        /// <code>true</code> when the point fits into the line,
        /// <code>false</code> in other case
        /// </returns>
        internal static bool LineContainsPoint(FortuneVoronoiEdge edge, FortuneVector point, double precision)
        {
            if (edge == null)
            {
                throw new ArgumentNullException("edge");
            }

            if (point == null)
            {
                throw new ArgumentNullException("point");
            }

            // A segment with an infinite end has no finite endpoints to interpolate, so it never
            // contains a point.
            if (edge.IsPartlyInfinite)
            {
                return false;
            }

            return LineContainsPoint(edge.FromVertex, edge.ToVertex, point, precision);
        }

        /// <summary>
        /// Gets the extent of series of points
        /// </summary>
        /// <param name="points">Collection of vertices to retrieve extent</param>
        /// <returns>Minimum and maximum coordinates of points</returns>
        public static Extent GetExtent(IList<FortuneVector> points)
        {
            // A null or empty list yields the default whole-plane extent.
            var extent = new Extent();

            // retriewing the extend of outer data sites
            if (points != null && points.Count > 0)
            {
                double xMin = points[0].X;
                double yMin = points[0].Y;
                double xMax = points[0].X;
                double yMax = points[0].Y;

                for (int i = 1; i < points.Count; i++)
                {
                    FortuneVector currSite = points[i];

                    xMin = Math.Min(currSite.X, xMin);
                    xMax = Math.Max(currSite.X, xMax);
                    yMin = Math.Min(currSite.Y, yMin);
                    yMax = Math.Max(currSite.Y, yMax);
                }

                // The bounds are assigned directly, with no Normalize, because min never exceeds
                // max here.
                extent.XMin = xMin;
                extent.XMax = xMax;
                extent.YMin = yMin;
                extent.YMax = yMax;
            }

            return extent;
        }

        public double Width
        {
            get
            {
                return XMax - XMin;
            }
        }

        public double Height
        {
            get
            {
                return YMax - YMin;
            }
        }
    }
}
