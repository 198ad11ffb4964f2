using System;
using System.Drawing;
using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.GraphControls.Controls.Utilities.Tools
{
    /// <summary>
    /// Provides an abstract class for a tool which hosts additional UI for drawing controls
    /// </summary>
    //Needful readings:
    //http://www.codeproject.com/Articles/13510/Create-a-flicker-free-zoom-to-drag-rectangle-tool
    public abstract class GraphicControlTool
    {
        /// <summary>
        /// Control invocation delegate
        /// </summary>
        /// <param name="sender"><c>GraphicControlTool</c></param>
        /// <param name="point">Point within which the event triggered was fired</param>
        public delegate void OnClick(GraphicControlTool sender, Point point);

        /// <summary>
        /// Control double click invocation delegate
        /// </summary>
        /// <param name="sender"><c>GraphicControlTool</c></param>
        /// <param name="point">Point within which the event triggered was fired</param>
        public delegate void OnDoubleClick(GraphicControlTool sender, Point point);

        /// <summary>
        /// Indicates the mouse is being captured
        /// </summary>
        protected Boolean m_isMouseDrag;

        /// <summary>
        /// MainDrawingControl
        /// </summary>
        public FogChart MainDrawingControl
        {
            // Must be set before ScreenDrawAreaBound is read, because that getter dereferences it
            // without a check.
            get;
            set;
        }

        /// <summary>
        /// A point indicating chart control drag start.
        /// </summary>
        protected Point m_startDragPoint = Point.Empty;

        /// <summary>
        /// A point indicating chart control drag finish
        /// </summary>
        protected Point m_finishDragPoint = Point.Empty;

        /// <summary>
        /// Current mode
        /// </summary>
        public FogChartToolCode Mode 
        {
            get;
            private set;
        }

        /// <summary>
        /// Cursor appearing over the chart control
        /// </summary>
        public Cursor Cursor
        {
            get; 
            set;
        }

        /// <summary>
        /// Additional points initialization
        /// </summary>
        /// <param name="mode">mode</param>
        protected GraphicControlTool(FogChartToolCode mode)
        {
            // Every tool starts with a cross cursor; derived tools may replace it.
            Mode = mode;
            Cursor = Cursors.Cross;
        }

        /// <summary>
        /// Forward event processing to develop preview by the tool
        /// This tool otherwise refers to sender as <c>GraphicControlTool</c>. The <c>Control</c> class is used instead beacause WinForms implementation
        /// relays on this class rather than on <c>GraphicControlTool</c>.
        /// </summary>
        /// <param name="sender"><c>GraphicControlTool</c> acceptable, no other type</param>
        /// <param name="e"><c>MouseEventArgs</c> class instance</param>
        public virtual Boolean OnMouseDown(Control sender, MouseEventArgs e)
        {
            // Only an accepted press starts a drag, and the default AcceptMouseEvent accepts only
            // the left button.
            if (AcceptMouseEvent(sender, e, MouseEventType.MouseUpDown))
            {
                m_isMouseDrag = true;

                // Drag points are stored in screen coordinates, not client coordinates.
                m_startDragPoint = GetSelectScreenPoint(sender, e);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Forward event processing to develop preview by the tool
        /// This tool otherwise refers to sender as <c>GraphicControlTool</c>. The <c>Control</c> class is used instead beacause WinForms implementation
        /// relays on this class rather than on <c>GraphicControlTool</c>.
        /// </summary>
        /// <param name="sender"><c>GraphicControlTool</c> acceptable, no other type</param>
        /// <param name="e"><c>MouseEventArgs</c> class instance</param>
        public virtual Boolean OnMouseMove(Control sender, MouseEventArgs e)
        {
            // Moves update the finish point only while a drag is in progress; otherwise this
            // returns false.
            if (m_isMouseDrag)
            {
                m_finishDragPoint = GetSelectScreenPoint(sender, e);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Forward event processing to develop preview by the tool
        /// This tool otherwise refers to sender as <c>GraphicControlTool</c>. The <c>Control</c> class is used instead beacause WinForms implementation
        /// relays on this class rather than on <c>GraphicControlTool</c>.
        /// </summary>
        /// <param name="sender"><c>GraphicControlTool</c> acceptable, no other type</param>
        /// <param name="e"><c>MouseEventArgs</c> class instance</param>
        public virtual Boolean OnMouseWheel(Control sender, MouseEventArgs e)
        {
            //Nothing is additionally done out of that done by barebones forms control
            return true;
        }

        /// <summary>
        /// Forward event processing to develop preview by the tool.
        /// This tool otherwise refers to sender as <c>GraphicControlTool</c>. The <c>Control</c> class is used instead beacause WinForms implementation
        /// relays on this class rather than on <c>GraphicControlTool</c>.
        /// </summary>
        /// <param name="sender"><c>GraphicControlTool</c> acceptable, no other type</param>
        /// <param name="e"><c>MouseEventArgs</c> class instance</param>
        public virtual Boolean OnMouseUp(Control sender, MouseEventArgs e)
        {
            // The drag flag is cleared before the acceptance check, so releasing any button ends
            // the drag even when the event is not accepted.
            m_isMouseDrag = false;
            return AcceptMouseEvent(sender, e, MouseEventType.MouseUpDown);
        }

        /// <summary>
        /// Forward event processing to develop preview by the tool.
        /// This tool otherwise refers to sender as <c>GraphicControlTool</c>. The <c>Control</c> class is used instead beacause WinForms implementation
        /// relays on this class rather than on <c>GraphicControlTool</c>.
        /// </summary>
        /// <param name="sender"><c>GraphicControlTool</c> acceptable, no other type</param>
        /// <param name="e"><c>MouseEventArgs</c> class instance</param>
        public virtual Boolean OnMouseDoubleClick(Control sender, MouseEventArgs e)
        {
            // The double-click location goes into m_startDragPoint, the same field a press uses,
            // but no drag is started.
            if (AcceptMouseEvent(sender, e, MouseEventType.DoubleClick))
            {
                m_startDragPoint = GetSelectScreenPoint(sender, e);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Forward event processing to develop preview by the tool.
        /// This tool otherwise refers to sender as <c>GraphicControlTool</c>. The <c>Control</c> class is used instead beacause WinForms implementation
        /// relays on this class rather than on <c>GraphicControlTool</c>.
        /// </summary>
        /// <param name="sender"><c>GraphicControlTool</c> acceptable, no other type</param>
        /// <param name="e"><c>MouseEventArgs</c> class instance</param>
        public virtual Boolean OnMouseClick(Control sender, MouseEventArgs e)
        {
            if (AcceptMouseEvent(sender, e, MouseEventType.Click))
            {
                // A click also overwrites m_startDragPoint, replacing the start point of any
                // earlier drag.
                m_startDragPoint = GetSelectScreenPoint(sender, e);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Raised when the tool reports a click
        /// </summary>
        public event OnClick Click;

        /// <summary>
        /// Raised when the tool reports a double click
        /// </summary>
        public event OnDoubleClick DoubleClick;

        /// <summary>
        /// Protected code to invoke a type safe event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="point">point</param>
        protected void InvokeClick(GraphicControlTool sender, Point point)
        {
            // Raised only when at least one handler is attached.
            if (Click != null)
            {
                Click(sender, point);
            }
        }

        /// <summary>
        /// PRotected code to invoke a type safe event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="point">Point coordinates</param>
        protected void InvokeDoubleClick(GraphicControlTool sender, Point point)
        {
            if (DoubleClick != null)
            {
                DoubleClick(sender, point);
            }
        }

        /// <summary>
        /// When <c>MouseEvent</c> is to be accepted by the tool
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        /// <param name="eventType">eventtype</param>
        /// <returns>True if accepted</returns>
        /// <remarks>
        /// This method handles the event parameters knoiwng the source type is "<c>Control</c>", CAPTION: the <c>WinForms</c> method.
        /// Actually <c>FogChart</c> linear.
        /// </remarks>
        public virtual Boolean AcceptMouseEvent(Object sender, MouseEventArgs e, MouseEventType eventType)
        {
            // eventType is ignored here; overrides can accept different buttons per event type.
            return e.Button == MouseButtons.Left;
        }

        /// <summary>
        /// Gets the point selected based on the client coordinates
        /// </summary>
        /// <param name="sender"><c>Control</c> came from</param>
        /// <param name="e">Event arguments, <c>MouseEventArgs</c></param>
        /// <returns>Point selected</returns>
        /// <remarks>
        /// This method handles the event parameters knowing the source type is "<c>Control</c>", CAPTION: the <c>WinForms</c> method.
        /// Actually <c>FogChart</c> linear.
        /// </remarks>
        protected Point GetSelectScreenPoint(Control sender, MouseEventArgs e)
        {
            // e.X and e.Y are client coordinates of sender and are converted to screen coordinates
            // here.
            return sender.PointToScreen(new Point(e.X, e.Y));
        }

        /// <summary>
        /// Gets the point selected base on the client coordinates
        /// </summary>
        /// <param name="sender"><c>Control</c> came from</param>
        /// <param name="e">Event arguments, <c>MouseEventArgs</c></param>
        /// <returns>Point selected</returns>
        protected Point GetSelectLocalPoint(Control sender, MouseEventArgs e)
        {
            return new Point(e.X, e.Y);
        }

        /// <summary>
        /// Gets the bound of the virtual surface where drawing occurs
        /// </summary>
        protected Rectangle ScreenDrawAreaBound
        {
            get
            {
                // Delegates to the chart and throws NullReferenceException when MainDrawingControl
                // is null.
                return MainDrawingControl.ScreenDrawAreaBound;
            }
        }
    }
}
