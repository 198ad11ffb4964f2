/*
 * Reports each accepted left-button click as a Click event that carries the point stored by the
 * base class, using an arrow cursor and the tool code the caller passes in.
 */
namespace FOG.GraphControls.Controls.Utilities.Tools
{
    using System.Windows.Forms;

	public class PointGraphicControlTool : GraphicControlTool
	{

        public PointGraphicControlTool(FOG.Interfaces.FogChartToolCode mode)
			: base(mode)
		{
			Cursor = Cursors.Arrow;
		}

		public override bool AcceptMouseEvent(object sender, MouseEventArgs e, MouseEventType eventType)
		{
			return eventType == MouseEventType.Click && e.Button==MouseButtons.Left;
		}
		
		public override bool OnMouseClick(Control sender, MouseEventArgs e)
		{
			bool returnValue = base.OnMouseClick(sender, e);
			if (returnValue) 
			{
				// Fires only when the base class accepted the click.
				InvokeClick(this, m_startDragPoint);
			}
			return returnValue;
		}
	}
}
