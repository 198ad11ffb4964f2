/*
 * Multi-vertex polyline selection: the first left press starts a line feedback at ActivePoint and
 * later left presses add ActivePoint as a vertex. Between presses the base OnMouseMove moves the
 * point with no button held. A double click stops the feedback, simplifies the line and sends it
 * to the tool if non-empty.
 */
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using System;
using System.Diagnostics;

namespace FOG.Common.ArcGisSystem.MapSelection
{
    public sealed class FogMapSimpleSelectionByPolyline : FogMapSimpleSelection<INewLineFeedback>
    {
        public FogMapSimpleSelectionByPolyline(IMxApplication app, IFOGMapSelectionTool tool)
            : base(app, tool, false)
        { }
        public FogMapSimpleSelectionByPolyline(IMxApplication app, IFOGMapSelectionTool tool, bool respectSnapAgents)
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
                        DisplayFeedback = new NewLineFeedbackClass { Display = MxApplication.Display.FocusScreen, Constraint = esriLineConstraints.esriLineConstraintsNone };
                        // The start vertex is the point from the last mouse move, and there is no
                        // fallback to the press coordinates.
                        DisplayFeedback.Start(ActivePoint);
                        NotifyToolThatStartHappened();
                    }
                    else
                    {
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
                // The finally block runs BreakSelect even if Stop, Simplify or the tool throws.
                // The exception itself is not caught here.
                try
                {
                    IPolyline selection = DisplayFeedback.Stop();
                    GeometryUtils.Simplify(selection, true);
                    if (!GeometryUtils.IsNullOrEmpty(selection))
                    {
                        NotifyToolThatStopHappened(selection);
                    }
                }
                finally
                {
                    BreakSelect();
                }
            }
        }
    }
}
