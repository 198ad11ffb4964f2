/*
 * Draws the background grid of a graph and then the base drawing. The grid is an optional filled
 * rectangle over the whole area plus lines at the axis marks of the main viewport. Each kind of
 * line has its own flag in Settings. Only the base drawing happens while Settings or the main
 * viewport is missing.
 */
using FOG.GraphControls.Interfaces;
using FOG.GraphControls.WorkArea.Common;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.WorkArea
{
    class BackgroundMarkLinesArea : MultiViewPortGraphArea, IProfileBackgroundMarkLinesArea
    {

        public BackgroundMarkLinesArea()
        {
            m_useStoredBuffer = true;
        }

        public IBackgroundAreaSetting Settings
        {
            get; set;
        }

        /// <summary>
        /// First viewport, or null when there are none; ProfileBackgroundMarkLinesArea overrides
        /// this to select the viewport by unit name.
        /// </summary>
        protected virtual IViewPort2D MainViewPort
        {
            get
            {
                return ViewPorts != null && ViewPorts.Count > 0 ? ViewPorts[0] : null;
            }
        }

        protected override void DrawDirect(ISimpleDrawer simpleDrawer)
        {
            IViewPort2D viewPort = MainViewPort;
            if (Settings != null && viewPort != null)
            {
                if (Settings.IsDrawArea.Value)
                {
                    simpleDrawer.DrawRectangle(AreaBoundary, Settings.Area);
                }
                // X marks use AreaBoundary Top and Bottom as the line extent, and Y marks use Left
                // and Right. Within each axis the signed marks are drawn before the plain marks.
                if (Settings.IsVisibleLineX.Value)
                {
                    if (Settings.IsDrawSignedMarkLineX.Value)
                    {
                        DrawGp.GraphicsObjects.DrawSetLine(simpleDrawer, AreaBoundary, AreaBoundary.Top, AreaBoundary.Bottom,
                                               viewPort.SignedAxisMarkX, TypeAxis.Horizontal, Settings.SignedMarkLineX);
                    }
                    if (Settings.IsDrawMarkLineX.Value)
                    {
                        DrawGp.GraphicsObjects.DrawSetLine(simpleDrawer, AreaBoundary, AreaBoundary.Top, AreaBoundary.Bottom,
                           viewPort.AxisMarkX, TypeAxis.Horizontal, Settings.MarkLineX);
                    }
                }

                if (Settings.IsVisibleLineY.Value)
                {
                    if (Settings.IsDrawSignedMarkLineY.Value)
                    {
                        DrawGp.GraphicsObjects.DrawSetLine(simpleDrawer, AreaBoundary, AreaBoundary.Left, AreaBoundary.Right,
                                            viewPort.SignedAxisMarkY, TypeAxis.Vertical, Settings.SignedMarkLineY);
                    }

                    if (Settings.IsDrawMarkLineY.Value)
                    {
                        DrawGp.GraphicsObjects.DrawSetLine(simpleDrawer, AreaBoundary, AreaBoundary.Left, AreaBoundary.Right,
                                   viewPort.AxisMarkY, TypeAxis.Vertical, Settings.MarkLineY);
                    }
                }
            }

            base.DrawDirect(simpleDrawer);
        }

        /// <summary>
        /// Requires Settings on top of the base conditions; the viewport is only checked while
        /// drawing.
        /// </summary>
        internal override bool CanDrawArea()
        {
            return base.CanDrawArea() && Settings != null;
        }
    }
}
