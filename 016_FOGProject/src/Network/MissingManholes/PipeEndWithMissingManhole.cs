/*
 * Describes one end of a pipe that needs a manhole. IsLogicalFromNodeEnd selects the logical end,
 * and IsEndAtGeometryToPoint maps it onto the geometric start or end of the pipe's calculation
 * line, which the point and direction queries use. The setter and hint methods act only while the
 * pipe's missing manhole for that end is unset, so the first manhole assigned to an end is kept.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Common;


namespace FOG.Project.Network.MissingManholes
{
    internal class PipeEndWithMissingManhole
    {
        public PipeEndWithMissingManhole(PipeWithMissingManholes pipe)
        {
            Pipe = pipe;
        }

        public PipeWithMissingManholes Pipe { get; set; }
        public bool IsLogicalFromNodeEnd { get; set; }

        public IPoint GetEndPoint()
        {
            if (IsEndAtGeometryToPoint)
                return Pipe.LineForCalculations.ToPoint;
            else
                return Pipe.LineForCalculations.FromPoint;
        }

        /// <summary>
        /// This is true for the logical from end of a pipe digitized against its direction and for
        /// the logical to end of one digitized along it. Otherwise the end is the geometric From
        /// point.
        /// </summary>
        private bool IsEndAtGeometryToPoint
        {
            get
            {
                return IsLogicalFromNodeEnd && Pipe.IsPipeDigitizedAgainstLogicalDirection ||
                       (!IsLogicalFromNodeEnd && !Pipe.IsPipeDigitizedAgainstLogicalDirection);
            }
        }

        public IPoint GetStartPoint()
        {
            if (IsEndAtGeometryToPoint) return Pipe.LineForCalculations.FromPoint;

            return Pipe.LineForCalculations.ToPoint;
        }

        /// <summary>
        /// Returns the vertex next to the end, walking inward past vertices no farther than
        /// double.Epsilon from it. The far end vertex is returned even when it coincides, and the
        /// end itself only when the line has a single vertex.
        /// </summary>
        private IPoint GetPreEndPoint()
        {
            IPointCollection pipePoints = (IPointCollection)Pipe.LineForCalculations;
            if (IsEndAtGeometryToPoint)
            {
                IPoint endPoint = pipePoints.Point[pipePoints.PointCount - 1];
                int iPointIdx = pipePoints.PointCount - 1;
                while (--iPointIdx >= 0)
                {
                    IPoint point2ndLast = pipePoints.Point[iPointIdx];
                    double dist = GeometryUtils.GetDistanceBetweenTwoPoints(endPoint, point2ndLast);
                    if (dist > double.Epsilon || iPointIdx == 0)
                        return point2ndLast;
                }
                return endPoint;
            }
            else
            {
                IPoint startPoint = pipePoints.Point[0];
                int iPointIdx = 0;
                while (++iPointIdx < pipePoints.PointCount)
                {
                    IPoint point2nd = pipePoints.Point[iPointIdx];
                    double dist = GeometryUtils.GetDistanceBetweenTwoPoints(startPoint, point2nd);
                    if (dist > double.Epsilon || iPointIdx == pipePoints.PointCount - 1)
                        return point2nd;
                }
                return startPoint;
            }
        }

        /// <summary>
        /// Gives the unit vector from the end toward the neighbouring vertex, or zero when the two
        /// coincide; e.g. end (0, 0) and neighbour (3, 4) give dist 5, dx 0.6 and dy 0.8.
        /// </summary>
        public void GetDirectionVectorFromEnd(out double dx, out double dy)
        {
            IPoint lastPoint = GetEndPoint();
            IPoint anteLastPoint = GetPreEndPoint();
            double dist = GeometryUtils.GetDistanceBetweenTwoPoints(lastPoint, anteLastPoint);
            if (dist == 0)
            {
                dx = 0;
                dy = 0;
            }
            else
            {
                dx = (anteLastPoint.X - lastPoint.X) / dist;
                dy = (anteLastPoint.Y - lastPoint.Y) / dist;
            }
        }

        public void SetEndManhole(MissingManhole manhole)
        {
            if (IsLogicalFromNodeEnd)
            {
                if (Pipe.MissingFromManhole == null)
                    Pipe.MissingFromManhole = manhole;
            }
            else
            {
                if (Pipe.MissingToManhole == null)
                    Pipe.MissingToManhole = manhole;
            }
        }

        /// <summary>
        /// Returns the ID the pipe already records for this end, or null once a manhole is assigned
        /// there.
        /// </summary>
        public string GetNameHintForNewEndManhole()
        {
            if (IsLogicalFromNodeEnd)
            {
                if (Pipe.MissingFromManhole == null)
                    return Pipe.FromManholeID;
            }
            else
            {
                if (Pipe.MissingToManhole == null)
                    return Pipe.ToManholeID;
            }
            return null;
        }

        /// <summary>
        /// Gives the pipe's level at this end in the same way, or null when a manhole is already
        /// assigned.
        /// </summary>
        public double? GetLevelForEndManhole()
        {
            if (IsLogicalFromNodeEnd)
            {
                if (Pipe.MissingFromManhole == null)
                    return Pipe.FromLevel;
            }
            else
            {
                if (Pipe.MissingToManhole == null)
                    return Pipe.ToLevel;
            }
            return null;
        }
    }
}
