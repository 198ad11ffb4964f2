/*
 * Draws a rubber-band selection frame while the mouse is dragged and reports the final screen
 * rectangle through RectangleSelected. Each accepted move first erases the previous frame by
 * drawing the same reversible frame again. It then builds a normalized rectangle from the drag
 * points, clips it to the drawing bounds, and for single-axis modes stretches it across the other
 * axis before drawing the new frame. Mouse up erases the last frame before raising the event.
 */
namespace FOG.GraphControls.Controls.Utilities.Tools
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	public class RectangleGraphicControlTool : GraphicControlTool
	{
		public delegate void OnRectangleSelected(RectangleGraphicControlTool sender, Rectangle screenRectange);
		
		protected FrameStyle m_frameStyle;
		protected DragAreaType m_dragAreaType;
		private Rectangle m_selectScreenRect = Rectangle.Empty;
		public event OnRectangleSelected RectangleSelected;

		public RectangleGraphicControlTool(FOG.Interfaces.FogChartToolCode mode, FrameStyle frameStyle, DragAreaType dragAreaType)
			: base(mode)
		{
			this.m_frameStyle = frameStyle;
			this.m_dragAreaType = dragAreaType;
		}

		public override bool OnMouseDown(Control sender, MouseEventArgs e)
		{
			bool accept = base.OnMouseDown(sender, e);
			if (accept)
			{
				// Resets the frame to the press point, so the erase step on the first move starts
				// from an empty rectangle.
				m_selectScreenRect = new Rectangle(m_startDragPoint, Size.Empty);
			}
			return accept;
		}

		public override bool OnMouseMove(Control sender, MouseEventArgs e)
		{
			bool accept = base.OnMouseMove(sender, e);
			if (accept)
			{
				ControlPaint.DrawReversibleFrame(m_selectScreenRect, sender.BackColor, m_frameStyle);
				m_selectScreenRect = GetNormalizedRectangle(m_startDragPoint, m_finishDragPoint);
				m_selectScreenRect = CutRectangleOutOfContainer(ScreenDrawAreaBound, m_selectScreenRect, m_dragAreaType);
				ControlPaint.DrawReversibleFrame(m_selectScreenRect, sender.BackColor, m_frameStyle);
			}
			return accept;
		}
		
		public override bool OnMouseUp(Control sender, MouseEventArgs e)
		{
			try
			{
				if (m_isMouseDrag)
				{
					ControlPaint.DrawReversibleFrame(m_selectScreenRect, sender.BackColor, m_frameStyle);
					if (RectangleSelected!=null)
					{
						RectangleSelected(this, m_selectScreenRect);
					}
				}
			}
			catch {}
			return base.OnMouseUp(sender, e);
		}

		/// <summary>
		/// Builds a rectangle with non-negative size from two corners dragged in any direction. For
		/// example, (50,80) and (20,30) give X 20, Y 30, width 30 and height 50.
		/// </summary>
		private Rectangle GetNormalizedRectangle(Point point1, Point point2)
		{
			int xLenght = Math.Abs(point1.X-point2.X);
			int yLenght = Math.Abs(point1.Y-point2.Y);
			int startLeft = Math.Min(point1.X, point2.X);
			int startTop = Math.Min(point1.Y, point2.Y);
			return new Rectangle(startLeft, startTop, xLenght, yLenght);
		}

		private Rectangle CutRectangleOutOfContainer(Rectangle mainRectangle, Rectangle internalRectangle, DragAreaType dragSelectorType)
		{
			//Normalize rect
			Rectangle normilizedSelectionRect = Rectangle.Intersect(mainRectangle, internalRectangle);
			// OnlyX keeps the clipped horizontal span and covers the full container height. OnlyY
			// keeps the vertical span and covers the full width. Any other type returns the plain
			// intersection with the container.
			switch (dragSelectorType)
			{
				case DragAreaType.OnlyX: 
					normilizedSelectionRect.Y = mainRectangle.Y; 
					normilizedSelectionRect.Height = mainRectangle.Height;
					break;
				case DragAreaType.OnlyY:
					normilizedSelectionRect.X = mainRectangle.X; 
					normilizedSelectionRect.Width = mainRectangle.Width;
					break;
			}
			return normilizedSelectionRect;
		}
	}
}
