/*
 * Draws the tabular data of a cross section as polylines. The consecutive rows of each data set
 * become line segments in the viewport's device coordinates, with a point symbol at both ends of
 * every segment. Line and point styles come from ConstructSettings.
 */
using System.Drawing;
using FOG.GraphControls.CoordinatePrimitive;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.WorkArea
{
    internal class CrossSectionDrawArea : CrossSectionArea
    {
        private ICSDrawAreaSetting m_settings;

        public ICSDrawAreaSetting MSettings
        {
            get
            {
                return m_settings;
            }
            // Replacing the settings with a different object disposes the old one, which must
            // implement ISettingContainer or the cast throws. Assigning the same object again
            // keeps it alive.
            set
            {
                if (m_settings != null && m_settings != value)
                {
                    ((ISettingContainer)m_settings).Dispose();
                }
                m_settings = value;
            }
        }

        protected override void DrawDirect(ISimpleDrawer simpleDrawer)
        {
            if (TabularDataSet != null)
            {
                for (int index = 0; index < TabularDataSet.Count; index++)
                {
                    IFOGTabData2D tabData2D = TabularDataSet.Get(index);
                    // Rows are read in pairs, row i with row i+1, using the first two columns as X
                    // and Y. A data set with three rows yields two segments and four point draws,
                    // with its middle point drawn twice. One with fewer than two rows draws
                    // nothing.
                    for (int i = 0; i < tabData2D.Count - 1; i++)
                    {
                        double[] vector = tabData2D.Get(i);
                        double[] vector2 = tabData2D.Get(i+1);
                        IPoint2D vPoint = new Point2D(vector[0], vector[1]);
                        IPoint2D vPoint2 = new Point2D(vector2[0], vector2[1]);
                        DrawLine(simpleDrawer, vPoint, vPoint2);
                    }
                }
            }
            base.DrawDirect(simpleDrawer);
        }

        private void DrawPoint(ISimpleDrawer simpleDrawer, IPoint2D vPoint)
        {
            simpleDrawer.DrawPoint(new Point(ViewPort.ConvertToDeviceX(vPoint.X), ViewPort.ConvertToDeviceY(vPoint.Y)),
                ConstructSettings.SectionPoint.RadiusSymbol.Value, ConstructSettings.SectionPoint);
        }

        private void DrawLine(ISimpleDrawer simpleDrawer, IPoint2D vPoint1, IPoint2D vPoint2)
        {
            DrawLine(simpleDrawer, vPoint1, vPoint2, ConstructSettings.SectionLine);
        }

        /// <summary>
        /// The line is drawn first and both end points after it, each converted from physical to
        /// device coordinates by ViewPort.
        /// </summary>
        private void DrawLine(ISimpleDrawer simpleDrawer,IPoint2D point1, IPoint2D point2, IFOGLineSetting vSettings)
        {
            simpleDrawer.DrawLine(
                new Point(ViewPort.ConvertToDeviceX(point1.X), ViewPort.ConvertToDeviceY(point1.Y)),
                new Point(ViewPort.ConvertToDeviceX(point2.X), ViewPort.ConvertToDeviceY(point2.Y)),
                vSettings);
            DrawPoint(simpleDrawer, point1);
            DrawPoint(simpleDrawer, point2);
        }
    }
}
