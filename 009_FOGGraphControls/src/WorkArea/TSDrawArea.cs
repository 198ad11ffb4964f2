/*
 * Draws each time series of a single viewport as a polyline, using the series' own line setting or
 * else the construct setting's section line. Points are converted to device pixels first. Points
 * that land in the same pixel column are then thinned, so a dense series does not emit one segment
 * per sample. The base area is drawn after the curves.
 */
using System.Collections.Generic;
using System.Drawing;
using FOG.GraphControls.Settings;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.WorkArea
{
    internal class TSDrawArea : TimeSeriesArea
    {
        private ITSDrawAreaSetting m_settings;

        public ITSDrawAreaSetting Settings
        {
            get { return m_settings; }
            set
            {
                // Replacing the settings disposes the previous object, so this area owns what it
                // is given; reassigning the same instance keeps it alive.
                if (m_settings != null && m_settings != value)
                    m_settings.Dispose();
                m_settings = value;
            }
        }

        protected override void DrawDirect(ISimpleDrawer simpleDrawer)
        {
            if (TabularDataSet != null)
            {
                for (int i = 0; i < TabularDataSet.Count; i++)
                {
                    IFOGTabData2D damagesCurve = TabularDataSet.Get(i);
                    IFOGLineSetting lineSetting = damagesCurve.LineSetting ?? ConstructSettings.SectionLine;

                    List<Point> points = new List<Point>();
                    int maxY = 0;
                    int minY = 0;
                    for (int j = 0; j < damagesCurve.Count; j++)
                    {
                        double[] ds = damagesCurve.Get(j);
                        int x = ViewPort.ConvertToDeviceX(ds[0]),
                            y = ViewPort.ConvertToDeviceY(ds[1]);
                        // A new column restarts the running min and max at this point. When a
                        // column's values differ, it ends up as two points holding its lowest and
                        // highest device y, and values inside that range are dropped. Example, x =
                        // 50 with y 10, 14, 8, 12: add (50,10); add (50,14); 8 overwrites the
                        // point holding 10; 12 is dropped, leaving (50,8),(50,14).
                        if (points.Count == 0 || (x != points[points.Count - 1].X))
                        {
                            maxY = minY = y;
                            points.Add(new Point(x, y));
                        }
                        else if (maxY == minY)
                        {
                            if (y > maxY)
                            {
                                maxY = y;
                            }
                            else if (y < minY)
                            {
                                minY = y;
                            }
                            points.Add(new Point(x, y));
                        }
                        else if (y > maxY)
                        {
                            // Whichever of the column's last two points holds the current max is
                            // moved to the new extreme, and the other keeps the min.
                            Point p = points[points.Count - 1];
                            if (p.Y == maxY)
                            {
                                points[points.Count - 1] = new Point(x, y);
                            }
                            else
                            {
                                points[points.Count - 2] = new Point(x, y);
                            }
                            maxY = y;
                        }
                        else if (y < minY)
                        {
                            if (points[points.Count - 1].Y == minY)
                            {
                                points[points.Count - 1] = new Point(x, y);
                            }
                            else
                            {
                                points[points.Count - 2] = new Point(x, y);
                            }
                            minY = y;
                        }
                    }

                    DrawingFunctionPath path = new DrawingFunctionPath(points.ToArray());
                    path.Draw(simpleDrawer, lineSetting, true);
                }
            }

            base.DrawDirect(simpleDrawer);
        }
    }
}
