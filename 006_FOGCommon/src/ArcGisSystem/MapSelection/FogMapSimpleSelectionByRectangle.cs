/*
 * Drag-rectangle selection through an envelope feedback. A left press starts the feedback and
 * keeps the start point. The left release turns the result into a polygon and sends it to the
 * tool. If the result is empty, it sends a zero-size rectangle at the start point instead.
 * BreakSelect then always clears the feedback.
 */
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using System;
using System.Diagnostics;

namespace FOG.Common.ArcGisSystem.MapSelection
{
    public sealed class FogMapSimpleSelectionByRectangle : FogMapSimpleSelection<INewEnvelopeFeedback2>
    {
        /// <summary>
        /// Start point kept for the fallback used when the dragged envelope comes back empty.
        /// </summary>
        private IPoint m_startPoint;

        public FogMapSimpleSelectionByRectangle(IMxApplication app, IFOGMapSelectionTool tool)
            : base(app, tool, false)
        { }
        public FogMapSimpleSelectionByRectangle(IMxApplication app, IFOGMapSelectionTool tool, bool respectSnapAgents)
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
                        DisplayFeedback = new NewEnvelopeFeedbackClass { Display = MxApplication.Display.FocusScreen, Constraint = esriEnvelopeConstraints.esriEnvelopeConstraintsNone };
                        IPoint aMapPoint = MxApplication.Display.DisplayTransformation.ToMapPoint(x, y);
                        m_startPoint = GeometryUtils.CreateCopy(aMapPoint);

                        DisplayFeedback.Start(aMapPoint);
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
                IGeometry selection = DisplayFeedback.Stop();
                IGeometry selectionCopy = GeometryUtils.CreateCopy(selection);
                GeometryUtils.Simplify(selectionCopy, true);
                if (!GeometryUtils.IsNullOrEmpty(selectionCopy))
                {
                    IPolygon polygon = null;
                    // Envelopes are converted to a rectangle polygon and polygons pass through.
                    // Any other geometry type leaves polygon null, so nothing is sent.
                    if (selectionCopy.GeometryType == esriGeometryType.esriGeometryEnvelope)
                    {
                        polygon = GeometryUtils.CreateRectanglePolygon(selectionCopy as IEnvelope);
                    }
                    if (selectionCopy.GeometryType == esriGeometryType.esriGeometryPolygon)
                    {
                        polygon = selectionCopy as IPolygon;
                    }
                    if (polygon != null)
                    {
                        NotifyToolThatStopHappened(polygon);
                    }
                }
                else if (!GeometryUtils.IsNullOrEmpty(m_startPoint))
                {
                    IPolygon polygon = GeometryUtils.CreateRectanglePolygon(m_startPoint, m_startPoint);
                    if (polygon != null)
                    {
                        NotifyToolThatStopHappened(polygon);
                    }
                }

                //release existing symbols and feedback resources
                BreakSelect();
            }

        }
    }
}
