/*
 * Polygon selection built click by click. The first left press creates a polygon feedback and each
 * later left press adds the current ActivePoint as a vertex. Because OnMouseMove is not
 * overridden, the base tracks the cursor between clicks without any button held. A double click or
 * the space bar stops the feedback, simplifies the polygon and sends it if non-empty. Escape
 * cancels through the base class.
 */
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using System;
using System.Diagnostics;

namespace FOG.Common.ArcGisSystem.MapSelection
{
    public sealed class FogMapSimpleSelectionByPolygon : FogMapSimpleSelection<INewPolygonFeedback>
    {
        public FogMapSimpleSelectionByPolygon(IMxApplication app, IFOGMapSelectionTool tool)
            : base(app, tool, false)
        { }
        public FogMapSimpleSelectionByPolygon(IMxApplication app, IFOGMapSelectionTool tool, bool respectSnapAgents)
            : base(app, tool, respectSnapAgents)
        { }

        public override void OnMouseDown(int button, int shift, int x, int y)
        {
            try
            {
                //left button
                if (button == 1)
                {
                    if (DisplayFeedback == null)
                    {
                        DisplayFeedback = new NewPolygonFeedbackClass { Display = MxApplication.Display.FocusScreen };
                        // The press position is used only when no mouse move has set ActivePoint
                        // yet.
                        if (ActivePoint == null)
                        {
                            ActivePoint = MxApplication.Display.FocusScreen.DisplayTransformation.ToMapPoint(x, y);
                        }
                        DisplayFeedback.Start(ActivePoint);
                        NotifyToolThatStartHappened();
                    }
                    else
                    {
                        // Later vertices are the position recorded by the last OnMouseMove, which
                        // is snapped when snapping is on, not the press coordinates.
                        DisplayFeedback.AddPoint(ActivePoint);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        public override void OnDblClick()
        {
            if (DisplayFeedback != null)
            {
                CompleteSelectionAndSendToClient();
            }
        }

        private void CompleteSelectionAndSendToClient()
        {
            IPolygon selection = DisplayFeedback.Stop();
            // A null result skips Simplify, but BreakSelect below still runs.
            if (selection != null)
            {
                GeometryUtils.Simplify(selection, true);
                if (!GeometryUtils.IsNullOrEmpty(selection))
                {
                    NotifyToolThatStopHappened(selection);
                }
            }
            BreakSelect();
        }

        public override void OnKeyDown(int keyCode, int shift)
        {
            try
            {
                // The base handles Escape first. That nulls DisplayFeedback, so the check below
                // returns and Escape never completes the polygon.
                base.OnKeyDown(keyCode, shift);

                if (DisplayFeedback == null)
                {
                    return;
                }

                //space bar
                if (keyCode == 32)
                {
                    CompleteSelectionAndSendToClient();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
    }
}
