/*
 * Selection tool that drags a dashed rectangle limited to an X range spanning the full height. It
 * turns accepted clicks and double-clicks into Click and DoubleClick events at the stored start
 * point.
 */
namespace FOG.GraphControls.Controls.Utilities.Tools
{
	using System.Drawing;
	using System.Windows.Forms;

	public class SelectGraphicsControlTool : RectangleGraphicControlTool
	{
		public delegate void OnPan(PanGraphicControlTool sender, Point startPanPoint, Point finishPanPoint);
		
		public SelectGraphicsControlTool() : base(FOG.Interfaces.FogChartToolCode.Select, FrameStyle.Dashed, DragAreaType.OnlyX)
		{
		}

		public override bool  OnMouseClick(Control sender, MouseEventArgs e)
		{
			if (base.OnMouseClick(sender, e))
			{
                InvokeClick(this, m_startDragPoint);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns false and raises nothing when the base class rejects the double-click.
		/// </summary>
		public override bool OnMouseDoubleClick(Control sender, MouseEventArgs e)
		{
			if(base.OnMouseDoubleClick(sender, e))
			{
                InvokeDoubleClick(this, m_startDragPoint);
				return true;
			}
			return false;
		}
	}
}
