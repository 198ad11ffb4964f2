/*
 * Generic base for selections that let an ArcObjects display feedback object of type T do the
 * rubber-band drawing. Subclasses create DisplayFeedback on a mouse press and call the Notify
 * methods. This base's OnMouseMove keeps ActivePoint on the cursor, can snap it through the
 * editor's snap environment and shows it as an inverted agent marker, and moves the feedback to
 * it. BreakSelect erases what is on screen, releases the feedback and the point, and reports a
 * cancel to the tool. Subclasses call BreakSelect after a finished selection too, so the tool sees
 * OnStopSelect followed by OnBreakSelect.
 */
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using System;

namespace FOG.Common.ArcGisSystem.MapSelection
{
    public abstract class FogMapSimpleSelection<T> : IFogMapSelection where T : class, IDisplayFeedback
    {
        protected IEditor Editor { get; private set; }

        protected bool RespectSnapAgents { get; private set; }

        protected IPoint ActivePoint { get; set; }

        protected T DisplayFeedback { get; set; }

        /// <summary>
        /// Uses an as-cast, so this is null when the editor does not implement ISnapEnvironment.
        /// </summary>
        protected ISnapEnvironment SnapEnvironment { get { return Editor as ISnapEnvironment; } }

        protected IMxApplication MxApplication { get; private set; }

        private readonly IFOGMapSelectionTool m_tool;

        protected FogMapSimpleSelection(IMxApplication app, IFOGMapSelectionTool tool, bool respectSnapAgents)
        {
            // Only the application is required. The tool may be null, because every Notify method
            // checks it.
            if (app == null) { throw new ArgumentNullException("app"); }
            MxApplication = app;
            m_tool = tool;
            Editor = ApplicationContext.Current.Editor;

            RespectSnapAgents = respectSnapAgents;
            if (respectSnapAgents)
            {
                // With snapping on, ActivePoint starts as an empty point object rather than null,
                // so Refresh skips it until a move fills it in.
                ActivePoint = new PointClass();
            }
        }

        public virtual void BreakSelect()
        {
            // Refresh runs while the feedback and point still exist, so the snap marker is
            // inverted a second time (erasing it) and the feedback can redraw with this handle.
            // Once both are null, Refresh would do nothing.
            Refresh(MxApplication.Display.hDC);

            CommonUtils.ReleaseComObject(DisplayFeedback);
            DisplayFeedback = null;

            // A null ActivePoint makes the next snapping move skip the erase step at 266, because
            // no marker is on screen.
            CommonUtils.ReleaseComObject(ActivePoint);
            ActivePoint = null;

            NotifyToolThatBreakHappened();
        }

        public virtual void OnMouseDown(int button, int shift, int x, int y)
        { }

        public virtual void OnMouseMove(int button, int shift, int x, int y)
        {
            if (RespectSnapAgents)
            {
                if (Editor.Display != null)
                {
                    if (ActivePoint != null)
                    {
                        // Inverts the marker at the old position to erase it before the point
                        // moves.
                        Editor.InvertAgent(ActivePoint, Editor.Display.hDC);
                    }

                    ActivePoint = Editor.Display.DisplayTransformation.ToMapPoint(x, y);

                    // With a shift value of 2 the raw cursor point is kept and no snap is applied.
                    if (shift != 2)
                    {
                        SnapEnvironment.SnapPoint(ActivePoint);
                    }

                    Editor.InvertAgent(ActivePoint, Editor.Display.hDC);
                }
            }
            else
            {
                ActivePoint = MxApplication.Display.DisplayTransformation.ToMapPoint(x, y);
            }

            // Before a press creates the feedback, moves only update ActivePoint. Subclasses read
            // that point when adding vertices.
            if (DisplayFeedback != null)
            {
                DisplayFeedback.MoveTo(ActivePoint);
            }
        }

        public virtual void OnMouseUp(int button, int shift, int x, int y)
        { }

        public virtual void OnDblClick()
        { }


        public virtual void OnKeyDown(int keyCode, int shift)
        {
            if (keyCode == 27)
            {
                BreakSelect();
            }
        }

        public virtual void Refresh(int hdc)
        {
            // Checks for an empty point as well as null, because of the empty point created by the
            // constructor.
            if (RespectSnapAgents && !GeometryUtils.IsNullOrEmpty(ActivePoint) && Editor.Display != null)
            {
                Editor.InvertAgent(ActivePoint, Editor.Display.hDC);
            }

            if (DisplayFeedback != null)
            {
                DisplayFeedback.Refresh(hdc);
            }
        }

        protected void NotifyToolThatDeactivationHappened()
        {
            if (m_tool != null)
            {
                m_tool.OnDeactiveTool();
            }
        }

        /// <summary>
        /// Every Notify method forwards to the tool only when one was supplied.
        /// </summary>
        protected void NotifyToolThatBreakHappened()
        {
            if (m_tool != null)
            {
                m_tool.OnBreakSelect();
            }
        }

        protected void NotifyToolThatStartHappened()
        {
            if (m_tool != null)
            {
                m_tool.OnStartSelect();
            }
        }

        protected void NotifyToolThatStopHappened(IGeometry selection)
        {
            if (m_tool != null)
            {
                m_tool.OnStopSelect(selection);
            }
        }
    }
}
