/*
 * Draws each point set of the visualized object as a polyline in pixel space, with optional
 * markers at segment ends. DrawDirect reads PointsToVisualize from the base class. A lone set is
 * drawn with the line and point sections of ConstructSettings. With several sets, each gets a new
 * line setting colored from the start color ramp using its index, plus a point setting derived
 * from that line setting. DrawCurve converts physical points through the view port's device
 * converter and passes each segment to DrawDeviceLine, which calls the drawer.
 */
using System.Linq;
using System.Drawing;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using FOG.GraphControls.Interfaces;
using FOG.GraphControls.Settings;

namespace FOG.GraphControls.WorkArea.Common
{
    internal sealed class SimpleXyDrawAreaAdvanced : SimpleXySingleViewPortArea
    {
        #region Ctor
        public SimpleXyDrawAreaAdvanced()
        {
            // Nine start colors; in the multi-set path each set's zero-based index is passed with
            // its line setting to TryAssignNextColorToSetting.
            m_startColorSet.AddStartColors(new[]
            {
                Color.Red,
                Color.Lime,
                Color.RoyalBlue,
                Color.DarkViolet,
                Color.Gold,
                Color.Black,
                Color.Silver,
                Color.Crimson,
                Color.Olive
            });
            // Markers at segment ends are on by default; turning this off still leaves a one-point
            // set drawn as a marker, since that path does not check it.
            DrawPoints = true;
        }
        #endregion

        #region Public fields

        public bool DrawPoints { get; set; }

        public ICSDrawAreaSetting Settings
        {
            get { return m_settings; }
            set
            {
                // The old settings are disposed only when a different instance or null replaces
                // them; the cast means the old value must implement ISettingContainer, or the
                // setter throws before the new value is stored.
                if (m_settings != null && m_settings != value)
                {
                    ((ISettingContainer)m_settings).Dispose();
                }
                m_settings = value;
            }
        }
        
        #endregion

        protected override void DrawDirect(ISimpleDrawer simpleDrawer)
        {
            var listOfPointsToVisualize = PointsToVisualize;
            // With no visualized object nothing is drawn, not even the base class content.
            if (listOfPointsToVisualize == null)
            {
                return;
            }
            // Materialized once, so Count, First and the loop do not enumerate
            // VisualRepresentation again.
            listOfPointsToVisualize = listOfPointsToVisualize.ToList();
            // A single set keeps the configured construct settings; only several sets need
            // distinct colors.
            if (listOfPointsToVisualize.Count() == 1)
            {
                DrawCurve(simpleDrawer, listOfPointsToVisualize.First());
            }
            else
            {
                int idx = 0;
                var settingFactory = new GraphicSettingsFactory();
                foreach (var pointsToVisualize in listOfPointsToVisualize)
                {
                    #region Prepare settings
                    // A fresh line setting per set, so the colors assigned here never alter the
                    // shared construct settings.
                    var lineSetting = settingFactory.CreateLineSetting(string.Empty);
                    m_startColorSet.TryAssignNextColorToSetting(idx, lineSetting);

                    var pointSetting = settingFactory.ConstructAreaSettingFromLine(lineSetting, string.Empty);
                    // The marker radius always comes from ConstructSettings, as the single-set
                    // path reads its sections directly; a null ConstructSettings throws in either
                    // path.
                    pointSetting.RadiusSymbol.Value = ConstructSettings.SectionPoint.RadiusSymbol.Value;
                    var curveSettings = new CurveSettings
                    {
                        LineSettings = lineSetting,
                        PointSettings = pointSetting
                    };
                    #endregion
                    DrawCurve(simpleDrawer, pointsToVisualize, curveSettings);
                    idx++;
                }
            }
            base.DrawDirect(simpleDrawer);
        }

        private void DrawCurve(ISimpleDrawer simpleDrawer, IVisualizablePoints pointsToVisualize)
        {
            var curveSettings = new CurveSettings
            {
                LineSettings = ConstructSettings.SectionLine,
                PointSettings = ConstructSettings.SectionPoint
            };
            DrawCurve(simpleDrawer, pointsToVisualize, curveSettings);
        }

        private void DrawCurve(ISimpleDrawer simpleDrawer, IVisualizablePoints pointsToVisualize, CurveSettings curveSetting)
        {
            // A null or empty set draws nothing of its own but still runs the base drawing.
            if (pointsToVisualize == null || pointsToVisualize.ShapePointCount == 0)
            {
                base.DrawDirect(simpleDrawer);
                return;
            }
            if (pointsToVisualize.ShapePointCount == 1)
            {
                // One point has no segment to draw, so it is shown as a marker only.
                DrawPoint(simpleDrawer, pointsToVisualize.First(), curveSetting.PointSettings);
            }
            else
            {
                // The previous vertex is kept in pixels, so each point is converted once.
                var point0 = new Point(((IViewPortDeviceConverter)ViewPort).ConvertToDeviceX(pointsToVisualize[0].X),
                               ((IViewPortDeviceConverter)ViewPort).ConvertToDeviceY(pointsToVisualize[0].Y));
                for (int i = 1; i < pointsToVisualize.Count; i++)
                {
                    Point point1 = new Point(((IViewPortDeviceConverter)ViewPort).ConvertToDeviceX(pointsToVisualize[i].X),
                        ((IViewPortDeviceConverter)ViewPort).ConvertToDeviceY(pointsToVisualize[i].Y));
                    // Consecutive points that land on the same pixel are skipped, so the drawer
                    // never gets a zero-length line; for example, if one pixel covers a whole
                    // physical unit, points 0.3 apart can map to one pixel.
                    if (point1.X != point0.X || point1.Y != point0.Y)
                    {
                        DrawDeviceLine(simpleDrawer, point0, point1, curveSetting);
                    }
                    // Advanced even after a skip, so the next segment starts from that shared
                    // pixel.
                    point0 = point1;
                }
            }

            base.DrawDirect(simpleDrawer);
        }



        private void DrawPoint(ISimpleDrawer simpleDrawer, IPoint2D vPoint, IFOGAreaSetting pointSettings)
        {
            this.DrawDevicePoint(simpleDrawer, new Point(((IViewPortDeviceConverter)ViewPort).ConvertToDeviceX(vPoint.X),
                ((IViewPortDeviceConverter)ViewPort).ConvertToDeviceY(vPoint.Y)), pointSettings);
        }

        private void DrawDevicePoint(ISimpleDrawer simpleDrawer, Point devicePoint, IFOGAreaSetting pointSettings)
        {
            simpleDrawer.DrawPoint(devicePoint, pointSettings.RadiusSymbol.Value, pointSettings);
        }

        private void DrawLine(ISimpleDrawer simpleDrawer, IPoint2D point1, IPoint2D point2, CurveSettings curveSetting)
        {
            Point device1 = new Point(((IViewPortDeviceConverter)ViewPort).ConvertToDeviceX(point1.X), ((IViewPortDeviceConverter)ViewPort).ConvertToDeviceY(point1.Y));
            Point device2 = new Point(((IViewPortDeviceConverter)ViewPort).ConvertToDeviceX(point2.X), ((IViewPortDeviceConverter)ViewPort).ConvertToDeviceY(point2.Y));
            this.DrawDeviceLine(simpleDrawer, device1, device2, curveSetting);

        }

        /// <summary>
        /// Each segment marks both of its ends, so an inner vertex is drawn once by the segment
        /// before it and once by the segment after it.
        /// </summary>
        private void DrawDeviceLine(ISimpleDrawer simpleDrawer, Point start, Point end, CurveSettings curveSetting)
        {
            simpleDrawer.DrawLine(start, end, curveSetting.LineSettings);
            if (!DrawPoints)
            {
                return;
            }
            DrawDevicePoint(simpleDrawer, start, curveSetting.PointSettings);
            DrawDevicePoint(simpleDrawer, end, curveSetting.PointSettings);
        }
        private ICSDrawAreaSetting m_settings;
        private readonly FogColorRamp m_startColorSet = new FogColorRamp();

        /// <summary>
        /// Pairs the line and marker settings that travel together through the draw calls.
        /// </summary>
        class CurveSettings
        {
            public IFOGLineSetting LineSettings { get; set; }
            public IFOGAreaSetting PointSettings { get; set; }
        }
    }
}
