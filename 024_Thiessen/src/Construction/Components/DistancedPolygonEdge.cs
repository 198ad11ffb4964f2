/*
 * Tracks, for one boundary edge split into sub-edges of length DistanceStep, an upper bound on how
 * far the nearest input line can be from each sub-edge, so that input that cannot come closer can
 * be skipped. PrepareDistances must run first: it fills MinMaxDistances with one Double.MaxValue
 * entry per sub-edge. CalculateDistances then lowers each entry to the smallest maximum distance
 * seen so far from a segment or simplified polyline, and stores the largest entry in
 * MaxDistancePossible. IsCloserThanPrevious asks whether a candidate's minimum distance to any
 * sub-edge beats the stored bound. NoChanceReachingEdge compares a minimum distance against
 * MaxDistancePossible. Edges flagged IsAbsoluteBoundary skip all of this.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thiessen.Utilities;

namespace Thiessen.Construction.Components
{
    public class DistancedPolygonEdge : ThiessenPolygonEdge
    {
        /// <summary>
        /// Scratch line reused by GetSegmentLine. Every call overwrites it, so a returned line is
        /// only valid until the next call.
        /// </summary>
        protected readonly GeometryLine m_segmentTemporaryLine = new GeometryLine();
        /// <summary>
        /// Scratch line reused by GetSubEdgeAtDistance, with the same overwrite rule. The distance
        /// helpers need the segment and the sub-edge to live in different instances.
        /// </summary>
        private readonly GeometryLine m_subedgeTemporaryLine = new GeometryLine();
        public DistancedPolygonEdge()
        {
            MinMaxDistances = new List<double>();
            DistanceStep = 0;
        }

        public bool IsAbsoluteBoundary { get; set; }
        public double DistanceStep { get; set; }
        /// <summary>
        /// Holds one entry per sub-edge, indexed the same way as GetSubEdgeAtDistance.
        /// Double.MaxValue means no input has bounded that sub-edge yet.
        /// </summary>
        protected IList<double> MinMaxDistances { get; private set; }
        /// <summary>
        /// Holds the largest entry of MinMaxDistances after the last recomputation. Double.MinValue
        /// marks it as unknown, and absolute boundaries get 0.
        /// </summary>
        protected double MaxDistancePossible { get; set; }

        public bool NoChanceReachingEdge(double minimumDistance)
        {
            // While the bound is unknown this returns false, so nothing is ruled out. Example: a
            // bound of 40 and a minimum distance of 55 gives true.
            return MaxDistancePossible != Double.MinValue && MaxDistancePossible < minimumDistance;
        }

        public bool IsCloserThanPrevious(IThiessenSegment segment)
        {
            if (IsAbsoluteBoundary)
            {
                return false;
            }
            GeometryLine segmentLine = GetSegmentLine(segment);
            // The 1.010 factor widens each stored bound by one percent. With a stored 100, a
            // segment whose minimum distance to that sub-edge is 100.5 still counts as closer. The
            // index overload of Where pairs each entry with its sub-edge.
            return MinMaxDistances.Where((t, distanceIndex) => (t*1.010) > CalculateMinDistance(distanceIndex, segmentLine)).Any();
        }

        public void CalculateDistances(IThiessenSegment segment)
        {
            if (IsAbsoluteBoundary)
            {
                return;
            }
            // The bounding-box shortcut only runs for more than three sub-edges; with fewer, the
            // full per-sub-edge pass runs directly.
            if (MinMaxDistances.Count > 3)
            {
                double maxx = Math.Max(Start.X, End.X);
                double minx = Math.Min(Start.X, End.X);
                double maxy = Math.Max(Start.Y, End.Y);
                double miny = Math.Min(Start.Y, End.Y);

                double dist = 0;

                var segmentExtent = segment.GetExtent();
                // These four values bound the intersection of the segment's extent with the edge's
                // box. An axis overlaps when its smaller max is at least its larger min.
                double maintal1 = Math.Min(segmentExtent.XMax, maxx);
                double maintal2 = Math.Max(segmentExtent.XMin, minx);
                double maintal3 = Math.Min(segmentExtent.YMax, maxy);
                double maintal4 = Math.Max(segmentExtent.YMin, miny);

                // When the boxes overlap on both axes, dist stays 0. Otherwise it is the gap along
                // the separated axis, or the diagonal when both axes are separated: gaps of 3 in X
                // and 4 in Y give 5.
                if (!(maintal1 >= maintal2) || !(maintal3 >= maintal4))
                {
                    if (maintal1 >= maintal2)
                    {
                        dist = Math.Min(Math.Abs(segmentExtent.YMax - miny), Math.Abs(segmentExtent.YMin - maxy));
                    }
                    else if (maintal3 >= maintal4)
                    {
                        dist = Math.Min(Math.Abs(segmentExtent.XMax - minx), Math.Abs(segmentExtent.XMin - maxx));
                    }
                    else
                    {
                        double distx = Math.Abs(maintal1 - maintal2);
                        double disty = Math.Abs(maintal3 - maintal4);
                        dist = Math.Sqrt(distx * distx + disty * disty);
                    }
                }

                // If the boxes are farther apart than the largest current bound, the pass is
                // skipped and all entries stay as they were.
                if (MaxDistancePossible != Double.MinValue && dist > MaxDistancePossible)
                {
                    return;
                }
            }

            // Reset so the maximum is rebuilt from the updated entries alone.
            MaxDistancePossible = Double.MinValue;

            var segmentLine = GetSegmentLine(segment);

            for (int distanceIndex = 0; distanceIndex < MinMaxDistances.Count; distanceIndex++)
            {
                // Each entry keeps the smaller of its old bound and the segment's maximum distance
                // to that sub-edge, so entries only decrease here.
                MinMaxDistances[distanceIndex] = Math.Min(MinMaxDistances[distanceIndex], CalculateMaxDistance(distanceIndex, segmentLine));
                MaxDistancePossible = Math.Max(MaxDistancePossible, MinMaxDistances[distanceIndex]);
            }
        }

        public void PrepareDistances()
        {
            if (IsAbsoluteBoundary)
            {
                // Absolute boundaries get bound 0 and keep whatever list they had.
                // NoChanceReachingEdge then returns true for any positive minimum distance.
                MaxDistancePossible = 0;
                return;
            }
            double lengthOfEdge = Length;
            MinMaxDistances.Clear();
            MaxDistancePossible = Double.MinValue;
            // Example: length 10 and step 3 adds entries for distances 0, 3, 6 and 9, giving four
            // sub-edges, the last one 1 long. A step that is zero, negative, or not below the
            // length gives a single sub-edge.
            if (DistanceStep > 0 && DistanceStep < lengthOfEdge)
            {
                for (double distance = 0; distance < lengthOfEdge; distance += DistanceStep)
                {
                    MinMaxDistances.Add(Double.MaxValue);
                }
            }
            else
            {
                MinMaxDistances.Add(Double.MaxValue);
            }
        }

        private void GetPointAtDistance(double distance, out double x, out double y)
        {
            // Distances past the end clamp to End, which keeps the last, shorter sub-edge inside
            // the edge.
            double fractionDistance = distance/Length;
            if (fractionDistance > 1.0d)
                fractionDistance = 1.0d;
            

            x = Start.X + (End.X - Start.X)*fractionDistance;
            y = Start.Y + (End.Y - Start.Y) * fractionDistance;
        }

        protected double CalculateMinDistance(int distanceIndex, GeometryLine segmentLine)
        {
            var subEdgeLine = GetSubEdgeAtDistance(distanceIndex);
            return CalculateMinDistance(segmentLine, subEdgeLine);
        }

        protected double CalculateMaxDistance(int distanceIndex, GeometryLine segmentLine)
        {
            var subEdgeLine = GetSubEdgeAtDistance(distanceIndex);
            return CalculateMaxDistance(segmentLine, subEdgeLine);
        }

        /// <summary>
        /// Calaculates the maximum distance between two instances of <see cref="GeometryLine"/>
        /// </summary>
        /// <param name="segmentLine"></param>
        /// <param name="subEdgeLine"></param>
        /// <returns></returns>
        protected static double CalculateMaxDistance(GeometryLine segmentLine, GeometryLine subEdgeLine)
        {
            // Each endpoint of one line is measured to the other line. A zero-length line gives
            // Double.MinValue for its side, so that side never wins the Max. When both lines are
            // zero-length, the result is Double.MinValue.
            var dist1 = subEdgeLine.Length > 0 ? subEdgeLine.GetDistanceFromPoint(segmentLine.StartX, segmentLine.StartY) : Double.MinValue;
            var dist2 = subEdgeLine.Length > 0 ? subEdgeLine.GetDistanceFromPoint(segmentLine.EndX, segmentLine.EndY) : Double.MinValue;
            var dist3 = segmentLine.Length > 0 ? segmentLine.GetDistanceFromPoint(subEdgeLine.StartX, subEdgeLine.StartY) : Double.MinValue;
            var dist4 = segmentLine.Length > 0 ? segmentLine.GetDistanceFromPoint(subEdgeLine.EndX, subEdgeLine.EndY) : Double.MinValue;
            return Math.Max(Math.Max(dist1, dist2), Math.Max(dist3, dist4));
        }

        protected static double CalculateMinDistance(GeometryLine segmentLine, GeometryLine subEdgeLine)
        {
            // This mirrors the maximum: zero-length sides give Double.MaxValue, and when both
            // lines are zero-length the result is Double.MaxValue.
            var dist1 = subEdgeLine.Length > 0 ? subEdgeLine.GetDistanceFromPoint(segmentLine.StartX, segmentLine.StartY) : Double.MaxValue;
            var dist2 = subEdgeLine.Length > 0 ? subEdgeLine.GetDistanceFromPoint(segmentLine.EndX, segmentLine.EndY) : Double.MaxValue;
            var dist3 = segmentLine.Length > 0 ? segmentLine.GetDistanceFromPoint(subEdgeLine.StartX, subEdgeLine.StartY) : Double.MaxValue;
            var dist4 = segmentLine.Length > 0 ? segmentLine.GetDistanceFromPoint(subEdgeLine.EndX, subEdgeLine.EndY) : Double.MaxValue;
            return Math.Min(Math.Min(dist1, dist2), Math.Min(dist3, dist4));
        }

        protected GeometryLine GetSegmentLine(IThiessenSegment segment)
        {
            m_segmentTemporaryLine.Initialize(segment.From.X, segment.From.Y, segment.To.X, segment.To.Y);
            return m_segmentTemporaryLine;
        }

        protected GeometryLine GetSubEdgeAtDistance(int distanceIndex)
        {
            // A non-positive step means a single sub-edge spanning the whole edge.
            double step = DistanceStep > 0 ? DistanceStep : Length;
            // Sub-edge i covers i*step to (i+1)*step along the edge, clamped at End. Example:
            // length 10, step 3, index 3 spans 9 to 10.
            double distance = distanceIndex * step;
            double startX, startY;
            GetPointAtDistance(distance, out startX, out startY);
            double endX, endY;
            GetPointAtDistance(distance + step, out endX, out endY);
            m_subedgeTemporaryLine.Initialize(startX, startY, endX, endY);
            return m_subedgeTemporaryLine;
        }

        public bool IsCloserThanPrevious(SimplifiedPolyline simplifiedPolyline)
        {
            if (IsAbsoluteBoundary)
            {
                return false;
            }
            // Runs the same test as the segment overload, but against the nearest polyline segment
            // and without the one-percent margin.
            return MinMaxDistances.Where((t, distanceIndex) => t > CalculateMinDistance(distanceIndex, simplifiedPolyline)).Any();
        }
        
        private double CalculateMinDistance(int distanceIndex,SimplifiedPolyline simplefiedPolyline)
        {
            var subEdge = GetSubEdgeAtDistance(distanceIndex);
            // Starts at Double.MaxValue, so a polyline with no segments never counts as closer.
            return simplefiedPolyline.Segments.Aggregate(Double.MaxValue, (minDistance, segmentLine) => Math.Min(minDistance, CalculateMinDistance(segmentLine, subEdge)));
        }

        public void CalculateDistances(SimplifiedPolyline simplefiedPolyline)
        {
            var polylineExtent = simplefiedPolyline.PolylineExtent;

            var maxx = Math.Max(Start.X, End.X);
            var minx = Math.Min(Start.X, End.X);
            var maxy = Math.Max(Start.Y, End.Y);
            var miny = Math.Min(Start.Y, End.Y);

            var dist = 0d;
            // Uses a box shortcut like the segment overload's, but with the whole polyline extent.
            // A gap above the largest bound leaves every entry unchanged.
            if (MinMaxDistances.Count > 3)
            {

                var maintal1 = Math.Min(polylineExtent.XMax, maxx);
                var maintal2 = Math.Max(polylineExtent.XMin, minx);
                var maintal3 = Math.Min(polylineExtent.YMax, maxy);
                var maintal4 = Math.Max(polylineExtent.YMin, miny);

                if (!(maintal1 >= maintal2) || !(maintal3 >= maintal4))
                {
                    if (maintal1 >= maintal2)
                    {
                        dist = Math.Min(Math.Abs(polylineExtent.YMax - miny), Math.Abs(polylineExtent.YMin - maxy));
                    }
                    else if (maintal3 >= maintal4)
                    {
                        dist = Math.Min(Math.Abs(polylineExtent.XMax - minx), Math.Abs(polylineExtent.XMin - maxx));
                    }
                    else
                    {
                        var distx = Math.Min(Math.Abs(polylineExtent.YMax - miny), Math.Abs(polylineExtent.YMin - maxy));
                        var disty = Math.Min(Math.Abs(polylineExtent.XMax - minx), Math.Abs(polylineExtent.XMin - maxx));
                        dist = Math.Sqrt(distx * distx + disty * disty);
                    }
                }
                if (MaxDistancePossible != Double.MinValue && dist > MaxDistancePossible)
                {
                    return;
                }
            }

            MaxDistancePossible = Double.MinValue;

           

            var segmentLines = simplefiedPolyline.Segments;

            for (int distanceIndex = 0; distanceIndex < MinMaxDistances.Count; distanceIndex++)
            {
                // The new bound for a sub-edge is the smallest maximum distance over all polyline
                // segments, merged into the entry with Min.
                MinMaxDistances[distanceIndex] = Math.Min(MinMaxDistances[distanceIndex], CalculateMaxDistance(distanceIndex, segmentLines));
                MaxDistancePossible = Math.Max(MaxDistancePossible, MinMaxDistances[distanceIndex]);
            }
        }

        private double CalculateMaxDistance(int distanceIndex,IEnumerable<GeometryLine> lines)
        {
            var subedge = GetSubEdgeAtDistance(distanceIndex);
            // Combines with Min rather than Max, so the result is the best single segment's
            // maximum distance, or Double.MaxValue when there are no segments.
            return lines.Aggregate(Double.MaxValue, (maxDistance, line) => Math.Min(maxDistance, CalculateMaxDistance(line, subedge)));
        }
    }
}
