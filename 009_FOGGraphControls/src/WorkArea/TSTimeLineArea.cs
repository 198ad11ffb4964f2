/*
 * Draws a vertical line across the plot at the device x of TimeLevel and hit-tests device points
 * against it. The line is hidden by default. It is drawn only when ShowTimeLine is on and a line
 * setting exists.
 */
using System;
using System.Drawing;
using FOG.GraphControls.Settings;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.WorkArea
{
    internal class TSTimeLineArea : TimeSeriesArea
    {
        private IFOGLineSetting m_timeLineSetting;

        public TSTimeLineArea()
        {
            m_useStoredBuffer = false;
            m_drawWithoutBuffering = true;

            TimeLevel = 0;
            ShowTimeLine = false;
        }

        public IFOGLineSetting TimeLineSettings
        {
            get { return m_timeLineSetting; }
            set { m_timeLineSetting = value; }
        }

        public bool ShowTimeLine { get; set; }

        public long TimeLevel { get; set; }

        //int x, int y is device x, y.

        public bool OnTheLine(int x, int y, int tolerance)
        {
            // left holds the area's top edge. A hit needs y strictly inside the area, a usable
            // device x for TimeLevel, and x within tolerance of it. Example: with the line at x =
            // 200 and tolerance 3, x from 197 to 203 hits.
            int left = AreaBoundary.Top;
            int plainx;
            if (left < y)
            {
                if (AreaBoundary.Bottom > y)
                {
                    plainx = ViewPort.ConvertToDeviceX(TimeLevel);
                    // ConvertToDeviceX returning int.MinValue or int.MaxValue counts as a miss.
                    if (plainx == int.MinValue || plainx == int.MaxValue)
                    {
                        return false;
                    }
                    if (Math.Abs(x - plainx) <= tolerance)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        protected override void DrawDirect(ISimpleDrawer simpleDrawer)
        {
            if (ShowTimeLine && m_timeLineSetting != null)
            {
                RectangleF visibleRect = simpleDrawer.GetVisibleBoundsRectangle();
                int x = ViewPort.ConvertToDeviceX(TimeLevel);
                // The line is clipped vertically to the overlap of the visible bounds and the
                // area.
                Point startPoint = new Point(x, (int)Math.Max(visibleRect.Top, AreaBoundary.Top));
                Point endPoint = new Point(x, (int)Math.Min(visibleRect.Bottom, AreaBoundary.Bottom));
                simpleDrawer.DrawLine(startPoint, endPoint,
                    m_timeLineSetting);
            }

            base.DrawDirect(simpleDrawer);
        }

        internal override bool CanDrawArea()
        {
            return base.CanDrawArea() && ShowTimeLine && m_timeLineSetting != null;
        }
    }
}
