/*
 * Turns a left-button drag on the map into a rectangle selection and lets a right-button release
 * recenter the view. A left press records the start point and a zero-size rectangle, and tells the
 * tool a selection has started. Left-button moves rebuild the rectangle from that start point and
 * redraw its outline. A left release sends a copy of the rectangle to the tool and clears the
 * outline. A right release pans the visible extent so it centres on the clicked point. Every
 * handler traces and swallows its exceptions, so a failure leaves the current state in place.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using System;
using System.Diagnostics;

namespace FOG.Common.ArcGisSystem.MapSelection
{
    public sealed class FogMapSelectAndClickRectangularSelection : FogMapSelection
    {
        /// <summary>
        /// Anchor corner of the rectangle; it is overwritten on each left press and read by every
        /// later left-button move.
        /// </summary>
        private IPoint m_startPoint;

        public FogMapSelectAndClickRectangularSelection(IApplication application, IFOGMapSelectionTool selectionTool)
            : this(application, selectionTool, null)
        { }

        public FogMapSelectAndClickRectangularSelection(IApplication application, IFOGMapSelectionTool selectionTool, ISymbol symbol)
            : base(application, selectionTool, symbol)
        { }

        public override void OnMouseDown(int button, int shift, int x, int y)
        {
            try
            {
                //left
                if (button == 1)
                {
                    // The mouse position is turned into a map point and passed through
                    // GeometryUtils.Project with the focus map before it is used, so the anchor
                    // and the moving corner are handled the same way.
                    IPoint mapPoint = m_appContext.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
                    GeometryUtils.Project(mapPoint, m_appContext.FocusMap);
                    m_startPoint = mapPoint;
                    m_isInSelectByRectangleMode = true;
                    // A zero-area rectangle makes m_selection non-null at once, so a click with no
                    // drag is still reported on release. For example, a press and release at map
                    // point (100, 200) sends the rectangle 100,200 to 100,200.
                    m_selection = GeometryUtils.CreateRectanglePolygon(mapPoint.X, mapPoint.Y, mapPoint.X, mapPoint.Y, m_appContext.FocusMap.SpatialReference);
                    m_tool.OnStartSelect();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        public override void OnMouseMove(int button, int shift, int x, int y)
        {
            try
            {
                // After one finished drag this flag stays false until the next left press or BreakSelect,
                // so moves in between draw no outline.
                if (button == 1 && m_isInSelectByRectangleMode)
                {
                    IPoint mapPoint = m_appContext.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
                    GeometryUtils.Project(mapPoint, m_appContext.FocusMap);
                    m_selection = GeometryUtils.CreateRectanglePolygon(m_startPoint, mapPoint);

                    // The screen is refreshed before drawing so the previous outline is wiped and
                    // only the current rectangle is shown.
                    m_appContext.DefaultMapContext.UpdateScreen();
                    m_appContext.DefaultMapContext.DrawGeometry(m_selection, m_symbol);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Starts true, is cleared by each left release and is set again by each left press and by
        /// BreakSelect; only OnMouseMove reads it.
        /// </summary>
        private bool m_isInSelectByRectangleMode = true;
        public override void OnMouseUp(int button, int shift, int x, int y)
        {
            try
            {
                //left click up
                if (m_selection != null && button == 1)
                {
                    m_isInSelectByRectangleMode = false;

                    //make copy of selection to keep in memory
                    IPolygon selection = GeometryUtils.CreateCopy(m_selection);

                    //erase old selection, mark as no selection being shown
                    CommonUtils.ReleaseComObject(m_selection);
                    m_selection = null;

                    m_appContext.DefaultMapContext.UpdateScreen();

                    m_tool.OnStopSelect(selection);
                }

                // A release with button 2 pans the view and leaves any rectangle selection
                // untouched.
                if (button == 2)
                {
                    IPoint centerMapPoint = m_appContext.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
                    IActiveView activeView = m_appContext.DefaultMapContext.ActiveView;
                    IEnvelope visibleBounds = GeometryUtils.CreateCopy(activeView.ScreenDisplay.DisplayTransformation.VisibleBounds);
                    IPoint oldCenter = GeometryUtils.GetCenterPoint(visibleBounds);
                    GeometryUtils.Project(centerMapPoint, m_appContext.FocusMap);
                    GeometryUtils.Project(oldCenter, m_appContext.FocusMap);
                    // CenterAt keeps the width and height. For example, bounds 0..100 by 0..50
                    // with a click at (300, 300) become 250..350 by 275..325. Because the envelope
                    // is a copy, the view changes only when it is assigned back on the next line.
                    visibleBounds.CenterAt(centerMapPoint);
                    activeView.ScreenDisplay.DisplayTransformation.VisibleBounds = visibleBounds;

                    m_appContext.DefaultMapContext.Refresh();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        public override void BreakSelect()
        {
            base.BreakSelect();
            // Re-enables outline drawing after a cancel, so the next left-button move draws even
            // if no press came between them.
            m_isInSelectByRectangleMode = true;
        }
    }
}
