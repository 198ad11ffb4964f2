/*
 * Holds a device-space polygon with its bounding box and draws it with GDI+ only when it touches a
 * visible rectangle. The public Draw overloads run IntersectsRectangleF before filling. It uses
 * cheap rejects first, then vertex and edge tests, then a ray-parity test for a rectangle lying
 * fully inside the polygon. The private Draw overloads do the pen or brush work.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls
{
    public class DrawingPolygon
    {
        private readonly Point[] m_points;
        private readonly RectangleF m_extent;

        /// <summary>
        /// Keeps the given array, not a copy, and computes its bounding box in one pass over the
        /// vertices.
        /// </summary>
        public DrawingPolygon(Point[] points)
        {
            m_points = points;

            float maxX = float.MinValue;
            float maxY = float.MinValue;
            float minX = float.MaxValue;
            float minY = float.MaxValue;
                
            foreach (Point p in m_points)
            {
                if (p.X > maxX)
                    maxX = p.X;
                if (p.X < minX)
                    minX = p.X;

                if (p.Y > maxY)
                    maxY = p.Y;
                if (p.Y < minY)
                    minY = p.Y;                
            }

            m_extent.Y = minY;
            m_extent.X = minX;
            m_extent.Width = maxX - minX;
            m_extent.Height = maxY - minY;
        }

        #region Public Methods
        
        public void ClipByRectangleF(RectangleF rectangle)
        {
            return;

        }
        /// <summary>
        /// A true result means the polygon and the rectangle share some area: a vertex inside the
        /// rectangle, an edge crossing it, or the rectangle's top-left corner inside the polygon.
        /// </summary>
        public bool IntersectsRectangleF(RectangleF rectangle)
        {
            if (m_points.Length == 0)
                return false;

            if (!rectangle.IntersectsWith(m_extent))
                return false;

            foreach (Point p in m_points)
            {
                if (rectangle.Contains(p.X, p.Y))
                    return true;
            }

            int intersectionCount = 0;
            for (int i = 0; i < m_points.Length; i++)
            {
                // The last edge wraps from the final vertex back to the first, closing the
                // polygon.
                DrawingLine edge = (i == m_points.Length - 1)
                                       ? new DrawingLine(m_points[i], m_points[0])
                                       : new DrawingLine(m_points[i], m_points[i + 1]);

                if (edge.IntersectsRectangleF(rectangle))
                    return true;

                // Crossings of the ray from the rectangle's top-left corner; they only matter once
                // no vertex or edge has touched the rectangle.
                if (CountIntersectionWithPositiveYRay(edge, rectangle.Left, rectangle.Top))
                    intersectionCount++;
            }

            // even-odd based detection algorithm:
            if (2 * (intersectionCount / 2) != intersectionCount)
                return true;

            return false;
        }

        #endregion

        #region Drawing

        private void Draw(Graphics graphics, IFOGLineSetting setting)
        {
            try
            {
                using (Pen pen = new Pen(setting.Color, setting.Width))
                {
                    pen.DashStyle = setting.DashStyle;
                    graphics.DrawPolygon(pen, m_points);
                }
            }
            catch (Exception)
            {           
            }           
        }

        private void Draw(Graphics graphics, IFOGColorSetting setting)
        {
            try
            {
                using (SolidBrush brush = new SolidBrush(setting.Color))
                {
                    graphics.FillPolygon(brush, m_points);
                }
            }
            catch (Exception)
            {
            }            
        }

        public void Draw(Graphics graphics, RectangleF visibleBounds, IFOGAreaSetting setting)
        {
            try
            {
                if (IntersectsRectangleF(visibleBounds))
                {
                    ClipByRectangleF(visibleBounds);

                    // The fill is drawn before the border, so the border lies on top; a border of
                    // width zero or less is skipped.
                    Draw(graphics, setting.BackColor);

                    if (setting.Border.Width > 0)
                        Draw(graphics, setting.Border);
                }
            }
            catch (Exception)
            {
            }
            
        }

        public void Draw(Graphics graphics, RectangleF visibleBounds, IFOGGradientAreaSetting setting)
        {
            try
            {
                if (IntersectsRectangleF(visibleBounds))
                {
                    ClipByRectangleF(visibleBounds);

                    // The bounding box is computed again in ints; the sentinels are replaced by
                    // the first vertex.
                    int xmin = 32767;
                    int ymin = 32767;
                    int xmax = -32768;
                    int ymax = -32768;

                    int i;

                    for (i = 0; i < m_points.Length; i++)
                    {
                        if (m_points[i].X < xmin)
                            xmin = m_points[i].X;
                        if (m_points[i].Y < ymin)
                            ymin = m_points[i].Y;
                        if (m_points[i].X > xmax)
                            xmax = m_points[i].X;
                        if (m_points[i].Y > ymax)
                            ymax = m_points[i].Y;
                    }


                    // Start and end share X, so the gradient runs top to bottom: FromColor at the
                    // smallest Y, ToColor at the largest.
                    Point start = new Point(xmin, ymin);
                    Point end = new Point(xmin, ymax);
                    using (LinearGradientBrush brush = new LinearGradientBrush(start, end, setting.FromColor.Color, setting.ToColor.Color))
                    {
                        graphics.FillPolygon(brush, m_points);
                    }
                }
            }
            catch (Exception)
            {
            }
            
        }

        #endregion

        #region Standart Helpers

        /// <summary>
        /// The span test is half-open, counting xValue &gt; one end and &lt;= the other. A vertex
        /// shared by two edges is then counted only once. Example: edges from X 0 to 5 and 5 to 9
        /// with xValue 5 count only the first.
        /// </summary>
        private static bool CountIntersectionWithPositiveYRay(DrawingLine edge, double xValue, double yValue)
        {
            // This function answers the question of whether a given edge
            // crosses the positive-y ray from a point (xValue, yValue).

            // First, eliminate edges whose slope is zero
            if (edge.Start.Y == edge.End.Y)
                    return false;

            // Second, eliminate edges that do not span xValue
            if (!(((xValue > edge.Start.X) && (xValue <= edge.End.X))
                    || ((xValue <= edge.Start.X) && (xValue > edge.End.X))))
                return false;

            // Y of the edge at xValue; only crossings at or below the start point, with larger Y,
            // count toward the parity.
            double yIntersection = edge.GetY(xValue);

            // Third, eliminate intersections with negative 'y'
            if (yIntersection < yValue)
                return false;
            else
                return true;        
        }

        #endregion

    }
}
