/*
 * Draws every time series against the viewport registered for its unit, so series with different
 * units share the device area but each keeps its own scale. Series whose unit has no viewport are
 * skipped. Series without a line setting get a random one on each draw. Samples falling in one
 * pixel column are merged into a pair of points whose y values are widened to the column's min and
 * max, and the DrawPoints flag is passed on to the path drawer.
 */
using FOG.GraphControls.CoordinatePrimitive;
using FOG.GraphControls.Settings;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using System;
using System.Collections.Generic;

namespace FOG.GraphControls.WorkArea
{
    using Point = System.Drawing.Point;

    internal class TSMultiViewDrawArea : MultiViewPortTimeSeriesArea
    {
        public TSMultiViewDrawArea()
        {
            m_useStoredBuffer = false;
            m_drawWithoutBuffering = true;
        }

        private ITSDrawAreaSetting m_settings;

        public ITSDrawAreaSetting Settings
        {
            get { return m_settings; }
            set
            {
                // The previous settings object is disposed on every assignment, so this area owns
                // what it is given.
                if (m_settings != null)
                    m_settings.Dispose();
                m_settings = value;
            }
        }
        public bool DrawPoints { get; set; }

        protected override void DrawDirect(ISimpleDrawer simpleDrawer)
        {
            if (TabularDataSet != null)
            {
                for (int i = 0; i < TabularDataSet.Count; i++)
                {
                    IFOGTabData2D curveData = TabularDataSet.Get(i);
                    IViewPort2D viewPort = ViewPorts[curveData.Unit];
                    if (viewPort != null)
                    {
                        IFOGLineSetting lineSetting = (curveData.LineSetting ?? FOGLineSetting.GetRandomLineSetting());

                        List<IPoint2D> points = new List<IPoint2D>();
                        for (int j = 0; j < curveData.Count; j++)
                        {
                            double[] ds = curveData.Get(j);
                            int x = viewPort.ConvertToDeviceX(ds[0]), y = viewPort.ConvertToDeviceY(ds[1]);
                            // A sample that does not move right either opens a pair in the current
                            // column (next branch) or widens the existing pair (last branch). When
                            // it opens a pair, the first point's y is left unchanged and (x, y) is
                            // appended.
                            if (points.Count == 0 || points[points.Count - 1].X < x)
                            {
                                points.Add(new Point2D(x, y));
                            }
                            else if (points.Count == 1 || points[points.Count - 1].X != points[points.Count - 2].X)
                            {
                                int minY = (int)points[points.Count - 1].Y;
                                int exy = Math.Min(y, minY);
                                if (exy == minY)
                                {
                                    points[points.Count - 1].Y = exy;
                                    points.Add(new Point2D(x, Math.Max(y, minY)));
                                }
                                else
                                {
                                    points[points.Count - 1].Y = Math.Max(y, minY);
                                    points.Add(new Point2D(x, exy));
                                }
                            }
                            else
                            {
                                // The pair keeps its order: the point already holding the lower y
                                // takes the new min and the other takes the new max. Example, x =
                                // 50 with y 10, 14, 8, 12: (50,10); (50,14) added; 8 gives
                                // (50,8),(50,14); 12 changes nothing.
                                double minY = Math.Min(points[points.Count - 1].Y, points[points.Count - 2].Y);
                                if (points[points.Count - 2].Y == minY)
                                {
                                    points[points.Count - 1].Y = Math.Max(y, points[points.Count - 1].Y);
                                    points[points.Count - 2].Y = Math.Min(y, points[points.Count - 2].Y);
                                }
                                else
                                {
                                    points[points.Count - 1].Y = Math.Min(y, points[points.Count - 1].Y);
                                    points[points.Count - 2].Y = Math.Max(y, points[points.Count - 2].Y);
                                }
                            }
                        }

                        // IPoint2D values are truncated back to integer device points for the path
                        // drawer.
                        Point[] p = new Point[points.Count];
                        for (int j = 0; j < points.Count; j++)
                        {
                            p[j] = new Point((int)points[j].X, (int)points[j].Y);
                        }
                        DrawingFunctionPath path = new DrawingFunctionPath(p);
                        path.Draw(simpleDrawer, lineSetting, DrawPoints);
                    }
                }
            }

            base.DrawDirect(simpleDrawer);
        }

        /// <summary>
        /// Only construct settings are pushed here; series data is pushed by the TabularDataSet
        /// setter.
        /// </summary>
        public override void TransferToChildren()
        {
            TransferConstructSettingsToChildren();
        }
    }
}
