/*
 * Represents a segment between two integer points together with its inverse slope dx/dy. It
 * answers line questions on that segment: X for a given Y, Y for a given X, the crossing with
 * another segment, and whether it touches a rectangle. Clipping moves the stored ends into a
 * rectangle or an X range, while the unclipped start anchor keeps the line equation fixed, so
 * clipped ends stay on the original line. The constructor and each setter recompute the slope.
 * Draw clips the object in place, so later calls see the clipped segment.
 */
using System;
using System.Drawing;
using FOG.Common;
using FOG.Interfaces.Settings;
using System.Drawing.Drawing2D;

namespace FOG.GraphControls
{
    /// <summary>
    /// Drawing Line class.
    /// </summary>
    public class DrawingLine
    {
        #region Fields (4) 

        private Point m_start;
        private Point m_end;
        
        /// <summary>
        /// Captured in the constructor and kept in step by SetStartX and SetStartY; clipping moves
        /// the end points but not this anchor, so GetX and GetY use the unclipped start.
        /// </summary>
        private double m_startX;
        private double m_startY;
        /// <summary>
        /// dx/dy from UpdateCoefficient: 0 for a vertical segment, and positive infinity for a
        /// horizontal one, including a zero-length segment.
        /// </summary>
        private double m_coefficient = 1;

        #endregion Fields 

        public DrawingLine(Point start, Point end)
        {
            m_start = start;
            m_end = end;
            m_startX = m_start.X;
            m_startY = m_start.Y;
            UpdateCoefficient();
        }

        #region Properties (3) 

        public Point Start
        {
            get { return m_start; }
        }

        public Point End
        {
            get { return m_end; }
        }

        public double Coefficient
        {
            get { return m_coefficient; }
        }


        #endregion Properties 

        #region Methods (24) 

        /// <summary>
        /// Setting a start coordinate also moves the anchor used by GetX and GetY; setting an end
        /// coordinate only changes the slope.
        /// </summary>
        public void SetStartY(int newValue)
        {
            m_start.Y = newValue;
            m_startY = newValue;
            UpdateCoefficient();
        }

        public void SetEndY(int newValue)
        {
            m_end.Y = newValue;
            UpdateCoefficient();
        }

        public void SetStartX(int newValue)
        {
            m_start.X = newValue;
            m_startX = newValue;
            UpdateCoefficient();
        }

        public void SetEndX(int newValue)
        {
            m_end.X = newValue;
            UpdateCoefficient();
        }



        /// <summary>
        /// A horizontal segment has no single X for a given Y, so its start X is returned.
        /// Otherwise X moves by the coefficient per unit of Y from the anchor.
        /// </summary>
        public double GetX(double yValue)
        {
            if (double.IsInfinity(m_coefficient))
                return m_start.X;
            return m_startX + m_coefficient * (yValue - m_startY);
        }

        /// <summary>
        /// Horizontal and vertical segments both return the start Y, because there is no usable
        /// slope to divide by. For (0,0)-(10,20), the coefficient is 0.5 and GetY(2) is 0 + 2/0.5 =
        /// 4.
        /// </summary>
        public double GetY(double xValue)
        {
            if (double.IsInfinity(m_coefficient) || m_coefficient == 0)
                return m_start.Y;
            return m_startY + (xValue - m_startX) / m_coefficient;
        }

        /// <summary>
        /// Each end is clipped on its own, so both can move.
        /// </summary>
        public void ClipByRectangleF(RectangleF rectangle)
        {
            ClipPointF(ref m_start, rectangle);
            ClipPointF(ref m_end, rectangle);
        }

        public void ClipByX(double minX, double maxX)
        {
            ClipPointByX(ref m_start, minX, maxX);
            ClipPointByX(ref m_end, minX, maxX);
        }


        /// <summary>
        /// A vertical segment has constant X and is left unchanged. A horizontal one only has X
        /// clamped. A sloped one slides along the line: for (0,0)-(10,20) with range 2..8, the
        /// start becomes (2,4) and the end becomes (8,16).
        /// </summary>
        public void ClipPointByX(ref Point point, double minX, double maxX)
        {
            if (m_coefficient == 0)
                return;
            if (double.IsInfinity(m_coefficient))
            {
                if (point.X < minX)
                    point.X = RoundForDrawing(minX);
                if (point.X > maxX)
                    point.X = RoundForDrawing(maxX);
            }
            else
            {
                if (minX > point.X)
                {
                    point.Y = RoundForDrawing(GetY(minX));
                    point.X = RoundForDrawing(minX);
                }
                if (maxX < point.X)
                {
                    point.Y = RoundForDrawing(GetY(maxX));
                    point.X = RoundForDrawing(maxX);
                }
            }
        }

        private static int RoundForDrawing(double value)
        {
            return DrawGp.Simple.RoundForDrawing(value);
        }

        /// <summary>
        /// Returns Point.Empty, which is (0,0), when the lines are parallel (equal coefficients) or
        /// their crossing lies outside the tested ranges.
        /// </summary>
        public Point GetIntersection(DrawingLine line)
        {
            if (m_coefficient == line.Coefficient)
                return Point.Empty;

            // When this segment is vertical, the other line is evaluated at this X and the result
            // is accepted only strictly between the ends and where this X lies within the other segment.
            if (m_coefficient == 0)
            {
                double y = line.GetY(Start.X);
                if (((y > Start.Y && y < End.Y) || (y < Start.Y && y > End.Y))
                    && Start.X >= Math.Min(line.Start.X, line.End.X) && Start.X <= Math.Max(line.Start.X, line.End.X))
                    return new Point(Start.X, (int)y);
            }
            else if (double.IsInfinity(m_coefficient))
            {
                // This segment is horizontal, so the other line is evaluated at its Y. The point
                // is kept only strictly between this segment's X ends and within the other
                // segment's Y range.
                double x = line.GetX(Start.Y);
                if (((x > Start.X && x < End.X) || (x < Start.X && x > End.X))
                    && Start.Y >= Math.Min(line.Start.Y, line.End.Y) && Start.Y <= Math.Max(line.Start.Y, line.End.Y))
                    return new Point((int)x, Start.Y);
            }
            else if (double.IsInfinity(line.Coefficient))
            {
                // Only the other segment is horizontal; the X found on this line is accepted when
                // it lies strictly between the other segment's X ends.
                double x = GetX(line.Start.Y);
                if ((x > line.Start.X && x < line.End.X) || (x < line.Start.X && x > line.End.X))
                    return new Point((int)x, line.Start.Y);
            }
            else
            {
                // This comes from equating x = sx1 + k1(y - sy1) with x = sx2 + k2(y - sy2).
                // Example: (0,0)-(10,10) with k = 1, and (0,10)-(10,0) with k = -1, gives y =
                // (1/(-2))*(0 - 0 + 10*(-1) - 0) = 5 and x = 5.
                double y = (1 / (line.Coefficient - Coefficient)) * (m_startX - line.Start.X + line.Start.Y * line.Coefficient - m_startY * Coefficient);
                double x = GetX(y);
                int iy = (int)Math.Round(y);
                int ix = (int)Math.Round(x);

                // The rounded Y must fall inside both segments' Y ranges, ends included; X is not
                // range-checked in this branch.
                if ((iy >= Start.Y && iy <= End.Y) || (iy <= Start.Y && iy >= End.Y))
                {
                    if ((iy >= line.Start.Y && iy <= line.End.Y) || (iy <= line.Start.Y && iy >= line.End.Y))
                    {
                        return new Point(ix, iy);
                    }
                }
            }

            return Point.Empty;
        }

        /// <summary>
        /// RectangleF.Contains includes the left and top edges and excludes the right and bottom
        /// ones.
        /// </summary>
        public bool IntersectsRectangleF(RectangleF rectangle)
        {
            if (rectangle.Contains(m_start.X, m_start.Y) || rectangle.Contains(m_end.X, m_end.Y))
                return true;
            // These four tests reject segments lying wholly on one outer side of the rectangle.
            if ((rectangle.Left > m_start.X) && (rectangle.Left > m_end.X))
                return false;
            if ((rectangle.Right < m_start.X) && (rectangle.Right < m_end.X))
                return false;
            if ((rectangle.Top > m_start.Y) && (rectangle.Top > m_end.Y))
                return false;
            if ((rectangle.Bottom < m_start.Y) && (rectangle.Bottom < m_end.Y))
                return false;

            // For horizontal and vertical segments, GetY returns the start Y, which always lies in
            // the Y range. Any such segment that survives the rejections is therefore reported as
            // intersecting.
            var left = GetY(rectangle.Left);
            if ((left >= m_end.Y && left <= m_start.Y) || (left <= m_end.Y && left >= m_start.Y))
                return true;
            var right = GetY(rectangle.Right);
            if ((right >= m_end.Y && right <= m_start.Y) || (right <= m_end.Y && right >= m_start.Y))
                return true;
            var top = GetX(rectangle.Top);
            if ((top >= m_end.X && top <= m_start.X) || (top <= m_end.X && top >= m_start.X))
                return true;

            var bottom = GetX(rectangle.Bottom);
            if ((bottom >= m_end.X && bottom <= m_start.X) || (bottom <= m_end.X && bottom >= m_start.X))
                return true;
            return false;
        }

        private void ClipPointF(ref Point point, RectangleF rectangle)
        {
            // Vertical segment: only Y can leave the rectangle, so Y is clamped. The top edge is
            // truncated and the bottom edge rounded.
            if (m_coefficient == 0)
            {
                if (point.Y < rectangle.Top)
                    point.Y = (int)rectangle.Top;
                if (point.Y > rectangle.Bottom)
                    point.Y = DrawGp.Simple.RoundForDrawing(rectangle.Bottom);
            }
            else if (double.IsInfinity(m_coefficient))
            {
                if (point.X < rectangle.Left)
                    point.X = DrawGp.Simple.RoundForDrawing(rectangle.Left);
                if (point.X > rectangle.Right)
                    point.X = DrawGp.Simple.RoundForDrawing( rectangle.Right);
            }
            else
            {
                // The checks run in sequence, so a point fixed against a side edge can be moved
                // again by the top or bottom checks. For (0,0)-(20,10), with k = 2, clipped to
                // left 5, right 15, top 0, bottom 20: GetY(5) = 2.5 rounds to 2, giving (5,2), and
                // GetY(15) = 7.5 rounds to 8, giving (15,8).
                if (rectangle.Left > point.X)
                {
                    point.Y = DrawGp.Simple.RoundForDrawing(GetY(rectangle.Left));
                    point.X = DrawGp.Simple.RoundForDrawing(rectangle.Left);
                }
                if (rectangle.Right < point.X)
                {
                    point.Y = DrawGp.Simple.RoundForDrawing(GetY(rectangle.Right));
                    point.X = DrawGp.Simple.RoundForDrawing(rectangle.Right);
                }
                if (rectangle.Top > point.Y)
                {
                    point.Y = DrawGp.Simple.RoundForDrawing(rectangle.Top);
                    point.X = DrawGp.Simple.RoundForDrawing(GetX(rectangle.Top));
                }
                if (rectangle.Bottom < point.Y)
                {
                    point.Y = DrawGp.Simple.RoundForDrawing(rectangle.Bottom);
                    point.X = DrawGp.Simple.RoundForDrawing(GetX(rectangle.Bottom));
                }
            }
        }

        /// <summary>
        /// Draws the specified graphics.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        /// <param name="visibleBounds"> </param>
        /// <param name="setting">The setting.</param>
        public void Draw(Graphics graphics, RectangleF visibleBounds, IFOGLineSetting setting)
        {
            try
            {
                // A segment that misses visibleBounds is neither clipped nor drawn.
                if (IntersectsRectangleF(visibleBounds))
                {
                    // The end is copied before clipping, so the arrow cap is added only when
                    // clipping left the real end in place. A segment cut at the viewport edge gets
                    // no arrow.
                    Point arrowEnd = new Point(End.X, End.Y);
                    ClipByRectangleF(visibleBounds);
                    using (Pen pen = new Pen(setting.Color, (float)setting.Width))
                    {
                        pen.DashStyle = setting.DashStyle;

                        // AdjustableArrowCap(4, 5) sizes the head by width and height in multiples
                        // of the pen width.
                        if (setting.AddArrowToEnd && arrowEnd.X==End.X && arrowEnd.Y==End.Y)
                        {
                            var arrowCap = new AdjustableArrowCap(4F, 5F);
                            pen.CustomEndCap = arrowCap;
                        }

                        // In GDI+ a zero-width Pen still draws a one-pixel line, so a width of 0
                        // suppresses drawing. Any exception, for example from a null setting, is
                        // discarded.
                        if (setting.Width>0)
                        {
                            graphics.DrawLine(pen, Start, End);
                        }
                    }
                }
            }
            catch { }
        }

        #endregion Methods 

        #region Private Methods

        private void UpdateCoefficient()
        {
            // Equal Y values, including a zero-length segment, give positive infinity, which the
            // other methods treat as horizontal.
            if (m_start.Y == m_end.Y)
            {
                m_coefficient = double.PositiveInfinity;
                return;
            }
            // Inverse slope dx/dy: (0,0)-(4,2) gives 2, and (3,0)-(3,9) gives 0, meaning vertical.
            m_coefficient = (double)(m_end.X - m_start.X) / (double)(m_end.Y - m_start.Y);
        }

        #endregion Private Methods
    }
}
