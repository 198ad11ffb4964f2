/*
 * Circle selection: a left press starts a circle feedback at the press point, left-button moves
 * drag its radius through the base class, and the left release stops the feedback. A non-empty arc
 * goes to the tool as the selection. BreakSelect then always follows.
 */
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using System;
using System.Diagnostics;

namespace FOG.Common.ArcGisSystem.MapSelection
{
    public sealed class FogMapSimpleSelectionByCircle : FogMapSimpleSelection<INewCircleFeedback>
    {
        public FogMapSimpleSelectionByCircle(IMxApplication app, IFOGMapSelectionTool tool)
            : base(app, tool, false)
        { }
        public FogMapSimpleSelectionByCircle(IMxApplication app, IFOGMapSelectionTool tool, bool respectSnapAgents)
            : base(app, tool, respectSnapAgents)
        { }

        public override void OnMouseDown(int button, int shift, int x, int y)
        {
            try
            {
                //left button
                if (button == 1)
                {
                    // A second press while a circle is in progress is ignored.
                    if (DisplayFeedback == null)
                    {
                        DisplayFeedback = new NewCircleFeedbackClass { Display = MxApplication.Display.FocusScreen };
                        // The centre is read straight from the display rather than from
                        // ActivePoint, so it is never snapped. Only the moving edge follows the
                        // snapped point.
                        IPoint mapPoint = MxApplication.Display.DisplayTransformation.ToMapPoint(x, y);

                        DisplayFeedback.Start(mapPoint);

                        NotifyToolThatStartHappened();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        public override void OnMouseMove(int button, int shift, int x, int y)
        {
            if (button == 1)
            {
                base.OnMouseMove(button, shift, x, y);
            }
        }

        public override void OnMouseUp(int button, int shift, int x, int y)
        {
            if (button == 1 && DisplayFeedback != null)
            {
                ICircularArc selection = DisplayFeedback.Stop();
                if (!GeometryUtils.IsNullOrEmpty(selection))
                {
                    NotifyToolThatStopHappened(selection);
                }

                // Runs whether or not an arc was reported, so the tool receives OnBreakSelect
                // after OnStopSelect.
                BreakSelect();
            }

        }
    }
}
