/*
 * Holds a polyline of integer points and its bounding extent, interpolates Y at a given X, and
 * draws the polyline through an ISimpleDrawer. The extent, computed once in the constructor, gates
 * GetYValue. Interpolation walks segments in array order, so it relies on points sorted by
 * ascending X.
 */
using System.Drawing;
using FOG.Interfaces.Settings;
using FOG.Interfaces;

namespace FOG.GraphControls
{
    public class DrawingFunctionPath
    {
        private readonly Point[] m_points;
        private RectangleF m_extent;

        public DrawingFunctionPath(Point[] points)
        {
            m_points = points;
            // The running minimum and maximum start at opposite extremes, so the first point sets
            // both.
            var maxX = float.MinValue;
            var maxY = float.MinValue;
            var minX = float.MaxValue;
            var minY = float.MaxValue;
            foreach (var point in m_points)
            {
                if (point.X > maxX) maxX = point.X;
                if (point.X < minX) minX = point.X;
                if (point.Y > maxY) maxY = point.Y;
                if (point.Y < minY) minY = point.Y;
            }
            m_extent.Y = minY;
            m_extent.X = minX;
            m_extent.Width = maxX - minX;
            m_extent.Height = maxY - minY;
        }

        public float GetYValue(float x)
        {
            // X values outside the extent, and X values the segment walk never reaches, both
            // return NaN.
            if (x > m_extent.Right || x < m_extent.Left)
                return float.NaN;
            for (int i = 1; i < m_points.Length; i++)
            {
                if (x <= m_points[i].X)
                {
                    // The first segment whose end X reaches x is used. For points (0,10) and
                    // (10,30) with x = 4, step is 0.4 and the result is 30*0.4 + 10*0.6 = 18.
                    double step = (x - m_points[i - 1].X) / (m_points[i].X - m_points[i - 1].X);
                    return (float)(m_points[i].Y * step + m_points[i - 1].Y * (1 - step));
                }
            }
            return float.NaN;
        }

        public void Draw(ISimpleDrawer simpleDrawer, IFOGLineSetting settings, bool drawPoints)
        {
            // A single point is drawn as a size-0 point, plus a size-2 marker when drawPoints is
            // set. An empty array draws nothing.
            if (m_points.Length == 1)
            {
                simpleDrawer.DrawPoint(m_points[0], 0, settings);
                if (drawPoints)
                {
                    simpleDrawer.DrawPoint(m_points[0], 2, settings);
                }
            }
            else
            {
                // Each pass draws one segment and marks its start point; the last pass also marks
                // the final point, so every point gets exactly one marker.
                for (int i = 1; i < m_points.Length; i++)
                {
                    simpleDrawer.DrawLine(m_points[i - 1], m_points[i], settings);
                    if (drawPoints)
                    {
                        simpleDrawer.DrawPoint(m_points[i - 1], 2, settings);
                    }
                    if (i == m_points.Length - 1)
                    {
                        if (drawPoints)
                        {
                            simpleDrawer.DrawPoint(m_points[i], 2, settings);
                        }
                    }
                }
            }
        }
    }
}
