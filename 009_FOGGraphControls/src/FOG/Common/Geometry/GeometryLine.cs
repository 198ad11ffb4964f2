using System;

namespace FOG.Common.Geometry
{
    /// <summary>
    /// Straight line segment in plain coordinates.
    /// </summary>
    public class GeometryLine
    {
        public GeometryLine(double startX, double startY, double endX, double endY)
        {
            StartX = startX;
            StartY = startY;
            EndX = endX;
            EndY = endY;
        }

        public double StartX { get; private set; }

        public double StartY { get; private set; }

        public double EndX { get; private set; }

        public double EndY { get; private set; }

        /// <summary>
        /// Foot of the perpendicular from the point to the segment. Returns the distance from the
        /// point to the foot, or -1 (foot set to the point) when the foot lies outside the segment
        /// or the segment has no length.
        /// </summary>
        public double GetNormalParametersIfAny(double x, double y, out double footX, out double footY)
        {
            footX = x;
            footY = y;
            double dx = EndX - StartX;
            double dy = EndY - StartY;
            double squaredLength = dx * dx + dy * dy;
            if (squaredLength == 0)
                return -1;
            double t = ((x - StartX) * dx + (y - StartY) * dy) / squaredLength;
            if (t < 0 || t > 1)
                return -1;
            footX = StartX + t * dx;
            footY = StartY + t * dy;
            return Math.Sqrt((x - footX) * (x - footX) + (y - footY) * (y - footY));
        }

        /// <summary>
        /// True when the two points lie strictly on opposite sides of the line through the segment.
        /// </summary>
        public bool SeparatesTwoPoints(double x1, double y1, double x2, double y2)
        {
            double side1 = Side(x1, y1);
            double side2 = Side(x2, y2);
            return (side1 > 0 && side2 < 0) || (side1 < 0 && side2 > 0);
        }

        private double Side(double x, double y)
        {
            return (EndX - StartX) * (y - StartY) - (EndY - StartY) * (x - StartX);
        }
    }
}
