/*
 * Two-point line selection: a left press starts a line feedback at the press point, left-button
 * moves stretch it through the base class, and the left release adds the release point and stops
 * the feedback. The simplified line goes to the tool only if it is non-empty and its ends differ.
 * BreakSelect always follows the release.
 */
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using System;
using System.Diagnostics;

namespace FOG.Common.ArcGisSystem.MapSelection
{
    public sealed class FogMapSimpleSelectionByLine : FogMapSimpleSelection<INewLineFeedback>
    {
        public FogMapSimpleSelectionByLine(IMxApplication app, IFOGMapSelectionTool tool)
            : base(app, tool, false)
        { }
        public FogMapSimpleSelectionByLine(IMxApplication app, IFOGMapSelectionTool tool, bool respectSnapAgents)
            : base(app, tool, respectSnapAgents)
        { }

        public override void OnMouseDown(int button, int shift, int x, int y)
        {
            try
            {
                //left button
                if (button == 1)
                {
                    // This is computed on every left press but used only when no line is in
                    // progress.
                    IPoint owPoint = MxApplication.Display.DisplayTransformation.ToMapPoint(x, y);
                    if (DisplayFeedback == null)
                    {
                        DisplayFeedback = new NewLineFeedbackClass { Display = MxApplication.Display.FocusScreen, Constraint = esriLineConstraints.esriLineConstraintsNone };
                        DisplayFeedback.Start(owPoint);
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
                IPoint owPoint = MxApplication.Display.DisplayTransformation.ToMapPoint(x, y);
                // The end vertex comes from the release position rather than ActivePoint, so it is
                // not snapped.
                DisplayFeedback.AddPoint(owPoint);

                IPolyline selection = DisplayFeedback.Stop();
                GeometryUtils.Simplify(selection, true);
                // A click without movement gives a line from, say, (5, 5) to (5, 5). Its ends
                // compare equal, so nothing is sent, though BreakSelect still runs.
                if (!GeometryUtils.IsNullOrEmpty(selection)
                    && !((IRelationalOperator)selection.FromPoint).Equals(selection.ToPoint))
                {
                    NotifyToolThatStopHappened(selection);
                }

                BreakSelect();
            }
        }
    }
}
