/*
 * A chart tool that passes mouse input to the GraphicControlTool base class and, once the base
 * handling returns true, raises its own events with a point. Down and double-click send the drag
 * start point, and move sends the drag finish point. Up sends the finish point only while a drag
 * is in progress, and this event is raised before the base handler runs. AcceptMouseEvent limits
 * the tool to up/down handling with the left or middle button. ToolsManager uses this check to
 * decide whether a tool registered as a default for a mouse button takes an event.
 */
using System.Windows.Forms;
using System.Drawing;
using FOG.Interfaces;

namespace FOG.GraphControls.Controls.Utilities.Tools
{
    public class MouseDownMoveUpTool: GraphicControlTool
    {
        public MouseDownMoveUpTool(FogChartToolCode mode)
            :base(mode)
        { }

        #region Implementation

        #region Partial Implementation: MouseEventControlListnerBase

        public delegate void OnToolDown(MouseDownMoveUpTool sender, Point point);
        public delegate void OnToolMove(MouseDownMoveUpTool sender, Point point);
        public delegate void OnToolUp(MouseDownMoveUpTool sender, Point point);
        public delegate void OnDoubleClick(MouseDownMoveUpTool sender, Point point);

        public event OnToolDown ToolDown;
        /// <summary>
        /// ToolUp and ToolMove use the OnToolDown delegate, so handlers for all three events share
        /// the (sender, point) signature.
        /// </summary>
        public event OnToolDown ToolUp;
        public event OnToolDown ToolMove;
        public event OnDoubleClick ToolDoubleClick;

        public override bool OnMouseMove(Control sender, MouseEventArgs e)
        {
            bool result = base.OnMouseMove(sender, e);

            if (result)
            {
                if (ToolMove != null)
                {
                    ToolMove(this, m_finishDragPoint);
                }
      
            }
            return result;
        }

        public override bool OnMouseUp(Control sender, MouseEventArgs e)
        {
            // The event is raised before base.OnMouseUp runs, so handlers see m_isMouseDrag and
            // m_finishDragPoint as they were before the base handles the release. The base result
            // is returned unchanged.
            if (m_isMouseDrag)
            {
                if (ToolUp != null)
                {
                    ToolUp(this, m_finishDragPoint);
                }
            }

            return base.OnMouseUp(sender, e);
        }

        public override bool OnMouseDown(Control sender, MouseEventArgs e)
        {

            bool result = base.OnMouseDown(sender, e);

            if (result)
            {
                if (ToolDown != null)
                {
                    ToolDown(this, m_startDragPoint);
                }
            }

            return result;
        }

        public override bool OnMouseDoubleClick(Control sender, MouseEventArgs e)
        {
            bool result = base.OnMouseDoubleClick(sender, e);
            if(result)
            {
                if (ToolDoubleClick != null)
                {
                    // Double-click sends the start point, not the finish point.
                    ToolDoubleClick(this, m_startDragPoint);
                }
            }
            return result;
        }

        public override bool AcceptMouseEvent(object sender, MouseEventArgs e, MouseEventType eventType)
        {
            // Example: the left button with MouseUpDown gives true. The right button, or any other
            // event type, gives false, and ToolsManager then passes the event to the current tool.
            return eventType == MouseEventType.MouseUpDown 
                && (e.Button == MouseButtons.Left || e.Button == MouseButtons.Middle);
        }
        #endregion

        #endregion //Implementation
    }
}
