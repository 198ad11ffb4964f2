/*
 * Draws an image into the device rectangle obtained by converting ImageRectangle through the
 * current view port. With no image or no view port, Draw only clears the flags. The area has no
 * children and an empty boundary, and Resize just marks it for redraw.
 */
using System.Collections.Generic;
using System.Drawing;
using FOG.Interfaces;

namespace FOG.GraphControls.WorkArea.Common
{
	internal abstract class BackgroundImageArea: ISingleViewPortGraphArea
	{
		private IViewPort2D m_viewPort;
		private bool m_isNeedResize;
		private bool m_isNeedRedraw;
		#region Constructors
		/// <summary>
		/// Starts with a 0.1 by 0.1 domain at the origin and no image.
		/// </summary>
		protected BackgroundImageArea()
			: this(new CoordinatePrimitive.Domain2D(0, 0, 0.1, 0.1), null)
		{ }

		private BackgroundImageArea(IDomain2D rectangle, Image image)
		{
			ImageRectangle = rectangle;
			Image = image;
		}
		#endregion
		#region IResizableArea Members
		public bool IsNeedResize
		{
			get { return m_isNeedResize; }
			set
			{ m_isNeedResize = value; if (m_isNeedResize) m_isNeedRedraw = true; }
		}
		public bool IsNeedRedraw { get { return m_isNeedRedraw; }
			set { m_isNeedRedraw = value;
				if(ParentArea!=null) ParentArea.CheckIfChildrenNeedRedraw(); }
		}
		public bool IsChildNeedRedraw
		{
			get { return false; }
		}
		public void CheckIfChildrenNeedRedraw()
		{
		}
		public List<IGraphArea> ChildAreas
		{
			get { return null; }
		}
		public IGraphArea ParentArea
		{
			get;
			set;
		}
		public void Draw(ISimpleDrawer simpleDrawer)
		{
			if (Image != null && m_viewPort!=null)
				simpleDrawer.DrawImage(Image, m_viewPort.ConvertToDevice(ImageRectangle));
			// The flags are cleared even when nothing was drawn.
			m_isNeedRedraw = false; m_isNeedResize = false;
		}
		/// <summary>
		/// Nothing to do... Be quitly!
		/// </summary>
		/// <param name="drawer"></param>
		public void Resize(Rectangle rect, ISimpleDrawer simpleDrawer)
		{
			m_isNeedResize = false; m_isNeedRedraw = true;
		}
		public Rectangle AreaBoundary
		{
			get
			{ return Rectangle.Empty; }
		}
		#endregion
		#region Properties
		public IDomain2D ImageRectangle { get; private set; }
		public Image Image { get; set; }
		#endregion
		#region IBoundedToViewPortArea Members
		/// <summary>
		/// Indicates whether the image is drawn with left/bottom/height/width boundaries.
		/// </summary>
		public bool DrawFromLeftBottomCorner { get; set; }



		#endregion

		#region ISingleViewPortArea Members

		public IViewPort2D ViewPort
		{
			get { return m_viewPort; }
			// A new view port changes the converted rectangle, so it flags a resize, which also
			// sets redraw.
			set { m_viewPort = value; IsNeedResize = true;}
		}
		#endregion
	}
}
