/*
 * Turns a left or middle button drag into a pan. While the mouse moves, it asks the main drawing
 * control to redraw its bitmap shifted by the drag offset. On release, it raises Pan with the
 * start and finish points, but only if a drag took place.
 */
namespace FOG.GraphControls.Controls.Utilities.Tools
{
	using System.Drawing;
	using System.Windows.Forms;

	public class PanGraphicControlTool : GraphicControlTool
	{
		public delegate void OnPan(PanGraphicControlTool sender, Point startPanPoint, Point finishPanPoint);

		public event OnPan Pan;
		
		public PanGraphicControlTool()
			: base(FOG.Interfaces.FogChartToolCode.Pan)
		{
			Cursor = Cursors.Hand;
		}

		public override bool OnMouseMove(Control sender, MouseEventArgs e)
		{
			bool accept = base.OnMouseMove(sender, e);
			if (accept)
			{
				// The shift is finish minus start. For example, a start of (100,50) and a finish
				// of (130,40) shift the bitmap by (30,-10).
				MainDrawingControl.DrawBitmap(m_finishDragPoint.X-m_startDragPoint.X, 
				                              m_finishDragPoint.Y-m_startDragPoint.Y);
			}
			return accept;
		}
		
		public override bool OnMouseUp(Control sender, MouseEventArgs e)
		{
			if (m_isMouseDrag && Pan!=null)
			{
				Pan(this, m_startDragPoint, m_finishDragPoint);
			}
			return base.OnMouseUp(sender, e);
		}

		public override bool AcceptMouseEvent(object sender, MouseEventArgs e, MouseEventType eventType)
		{
			return eventType == MouseEventType.MouseUpDown && (e.Button == MouseButtons.Left || e.Button==MouseButtons.Middle);
		}


	}
	
}
