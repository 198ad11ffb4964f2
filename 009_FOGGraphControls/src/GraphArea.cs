using System;
using System.Collections.Generic;
using System.Drawing;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.GraphControls
{
	/// <summary>
	/// The implementation of IGraphArea and IResizebleArea.
	/// </summary>
	public class GraphArea:IGraphArea
	{
		protected Rectangle m_areaBoundary;

		protected bool m_isChildrenNeedRedraw;
		protected bool m_useStoredBuffer;
		protected bool m_resizeSubAreaBeforeDraw;
		private readonly FogBitmap m_bufferBitmap = new FogBitmap();
		protected bool m_isNeedRedraw = true;
		protected bool m_isNeedResize = true;
		
		/// <summary>
		/// Indicates wether the area is drawn directly, without intermediate buffer.
		/// Make it true, if all internal are drawn direct.
		/// </summary>
		protected bool m_drawWithoutBuffering = true;
		/// <summary>
		/// Base area constructor;
		/// </summary>
		public GraphArea()
		{
			BackColor=Color.Transparent;
			TransparencyCoefficient = 1;
			ChildAreas = new List<IGraphArea>();
			m_areaBoundary = new Rectangle();
			// The buffer starts as a transparent bitmap; it is replaced or disposed later in
			// DrawViaBufferWithChildren.
			m_bufferBitmap.Bitmap=DrawGp.Bitmaps.GetTransparentBitmap(null);
		}
		/// <summary>
		/// Create the area located in rectangle.
		/// </summary>
		/// <param name="rectangle">area boundary rectangle.</param>
		public GraphArea(Rectangle rectangle)
		{
			// Unlike the parameterless constructor, this one leaves BackColor at its default.
			TransparencyCoefficient = 1;
			ChildAreas = new List<IGraphArea>();
			m_areaBoundary = new Rectangle(rectangle.X,rectangle.Y,rectangle.Width,rectangle.Height);
			m_bufferBitmap.Bitmap=DrawGp.Bitmaps.GetTransparentBitmap(rectangle.Width,rectangle.Height,null);
		}
		/// <summary>
		/// Create the area in bounds,  binded with the specified rectangle [x..x+width, y..y+height
		/// </summary>
		/// <param name="x">x = left border(in pixels) of the area</param>
		/// <param name="y">y = top border of the area</param>
		/// <param name="width">width of the area</param>
		/// <param name="height">height of the area</param>
		public GraphArea(int x, int y, int width, int height)
		{
			TransparencyCoefficient = 1;
			ChildAreas = new List<IGraphArea>();
			m_areaBoundary = new Rectangle(x,y,width,height);
			m_bufferBitmap.Bitmap=DrawGp.Bitmaps.GetTransparentBitmap(width,height,null);
		}
		#region Geometrical propertied of area - X,Y,Width,Height,etc ...
		/// <summary>
		/// Width of the area.
		/// </summary>
		public int Width
		{
			get {return m_areaBoundary.Width;}
			set {m_areaBoundary.Width = value;}
		}
		/// <summary>
		/// Height of the area.
		/// </summary>
		public int Height
		{
			get {return m_areaBoundary.Height;}
			set {m_areaBoundary.Height = value;}
		}
		/// <summary>
		/// X - The left border coordinate.
		/// </summary>
		public int X
		{
			get {return m_areaBoundary.X;}
			set {m_areaBoundary.X = value;}
		}
		/// <summary>
		/// Y - The top border coordinate.
		/// </summary>
		public int Y 
		{
			get {return m_areaBoundary.Y;}
			set {m_areaBoundary.Y = value;}			
		}
		/// <summary>
		/// Location of the area in device-coordinate system.
		/// </summary>
		public Point Location
		{
			get {return new Point(X,Y);}
			set {m_areaBoundary.X=value.X; m_areaBoundary.Y=value.Y;}
		}
		/// <summary>
		/// Middle point of bounds of the area, in device coordinates.
		/// </summary>
		public Point Middle
		{
			// Integer division rounds down: an area at X=10 with Width=5 has Middle.X = 12.
			get {return new Point(X+Width/2,Y+Height/2);}
		}
		/// <summary>
		/// Middle point of the area in local coordinates.
		/// </summary>
		public Point LocalMiddle
		{
			get {return Middle;}
		}
		/// <summary>
		/// Size of the arey in device coordinates.
		/// </summary>
		public Size Size
		{
			get{return new Size(Width,Height);}
			set{m_areaBoundary.Width=value.Width;m_areaBoundary.Height=value.Height;}
		}
		/// <summary>
		/// Boundaries of the area, in device pixel coordinates.
		/// </summary>
		public Rectangle AreaBoundary
		{
			get{return new Rectangle(X,Y,Width,Height);}
			set{m_areaBoundary.X=value.X;m_areaBoundary.Y=value.Y;m_areaBoundary.Width=value.Width;m_areaBoundary.Height=value.Height;}
		}
		//Protected version to define
		protected virtual Rectangle ClipRectangle
		{ get { return AreaBoundary; } }

		/// <summary>
		/// Specifies, wether the area has nonzerro boundaries
		/// </summary>
		public bool IsNotEmpty
		{
			get	{return (Width>0)&&(Height>0);	}
		}
		#endregion
		#region Drawing characteristics - transparency,  BackColor
		/// <summary>
		/// The color of background.
		/// </summary>
		public Color BackColor { get; set; }
		/// <summary>
		/// Transparency of the GraphArea, from 0 to 1.
		/// </summary>
		public float TransparencyCoefficient { get; set; }
		/// <summary>
		/// Returns true whether the area lies in the front, means Transparency is equal to one.
		/// </summary>
		public bool IsFrontArea
		{
			// Exact float comparison; only a coefficient of exactly 1 counts as front.
			get	{return TransparencyCoefficient==1;	}
		}
		#endregion
		/// <summary>
		/// Change area hierachy.
		/// </summary>
		/// <param name="area"></param>
		protected void AddGraphArea(IGraphArea area)
		{
			ChildAreas.Add(area);
			area.ParentArea = this;
		}
		/// <summary>
		/// Move from concrete.
		/// </summary>
		public virtual void TransferToChildren()
		{
		}
		//IGraphArea(hierachy)
		public List<IGraphArea> ChildAreas { get; private set; }

		public virtual IGraphArea ParentArea { get; set; }

		public virtual void TransferToChildrenIsNeedResize()
		{
			// Each child's IsNeedResize setter recurses into its own children, so the flag reaches
			// the whole subtree.
			foreach	(var child in ChildAreas) child.IsNeedResize = IsNeedResize;
		}
		public virtual void TransferToChildrenIsNeedRedraw()
		{
			foreach(var child in ChildAreas) child.IsNeedRedraw = IsNeedRedraw;
		}
		//IResizebleArea(resizing)
		/// <summary>
		/// Determines wether the area need resizing.
		/// If IsNeedResize == true then IsNeedRedraw;
		/// </summary>
		public virtual bool IsNeedResize { get { return m_isNeedResize; }
			// Setting true also marks the area for redraw, but setting false leaves m_isNeedRedraw
			// unchanged.
			set { m_isNeedResize = value;
				if (m_isNeedResize) m_isNeedRedraw = true;
				TransferToChildrenIsNeedResize();
			}
		}
		/// <summary>
		/// Resize the drawing area.
		/// x,y,width,height - are copied to area boundaries and performes inner resize.
		/// </summary>
		/// <param name="drawer">Drawer in current state</param>
		/// <param name="rect">Rectangle for resize to</param>
		public void Resize(Rectangle rect, ISimpleDrawer simpleDrawer)
		{ Resize(rect.X,rect.Y, rect.Width, rect.Height,simpleDrawer); }
		
		/// <summary>
		/// Only the boundary fields are written here; the flags are reset by ResizeSubArea, which
		/// overrides must reach through base.ResizeSubArea.
		/// </summary>
		private void Resize(int x, int y, int width, int height, ISimpleDrawer simpleDrawer)
		{
			X=x;
			Y=y;
			Width=width;
			Height=height;
			ResizeSubArea(simpleDrawer);
		}
		/// <summary>
		/// Here Concrete areas resize themselves in depends on area boundaries.
		/// Areas: Axises, Rulers, Sign, Canvas.
		/// </summary>
		/// <param name="drawer">The drawing handler, if it is needed.</param>
		protected virtual void ResizeSubArea(ISimpleDrawer simpleDrawer)
		{
				// Clearing the resize flag is paired with a forced redraw, because new bounds
				// invalidate what was drawn before.
				m_isNeedResize=false;
				m_isNeedRedraw=true;
		}
		/// <summary>
		/// Zoom physical coordinate system for phys port to covers specified rectangle.
		/// </summary>
		/// <param name="viewPort"></param>
		/// <param name="domain2D"></param>
		protected virtual void ZoomToPhysicalExtent(IViewPort2D viewPort, IDomain2D domain2D)
		{
			try
			{
				IDomain2D physicalDomain = domain2D == null
				                           	? CoordinatePrimitive.ViewPort2D.DefaultPhysicalPort
				                           	: new CoordinatePrimitive.Domain2D(domain2D);
				// Widens the domain by 1.1 so the data has a margin inside the port; any failure
				// leaves the previous PhysicalPort in place.
				physicalDomain.Zoom(1.1);
				viewPort.PhysicalPort = physicalDomain;
			}
			catch(Exception)
			{
				//Nothing to do
			}
		}
		/// <summary>
		/// Normalize(zoom to) the device view port to cover specified rectangle.
		/// After normalizing it is allways undesteable to extend view port,
		/// thus str_Axes can change.
		/// </summary>
		/// <param name="viewPort"></param>
		/// <param name="rect"></param>
		protected void NormalizeDeviceViewPort(IViewPort2D viewPort, Rectangle rect)
		{
			try
			{
				viewPort.DevicePort = rect;
			}catch (Exception) {}
		}
		#region Redrawing area and children
		/// <summary>
		/// if one of the children was redrawn we need to redraw area with all
		/// internal areas(frame, axes,..).
		/// </summary>
		public void CheckIfChildrenNeedRedraw()
		{
			// Recomputed from scratch, so a child whose flag was cleared no longer keeps the
			// parent dirty; the result then propagates upward to the root.
			m_isChildrenNeedRedraw = false;
			foreach (var child in ChildAreas)
				m_isChildrenNeedRedraw|= child.IsNeedRedraw || child.IsChildNeedRedraw;
			if(ParentArea!=null) ParentArea.CheckIfChildrenNeedRedraw();
		}
		public bool IsChildNeedRedraw { get { return m_isChildrenNeedRedraw; } }
		public bool IsNeedRedraw
		{
			get { return m_isNeedRedraw; }
			// Pushes the flag down to all children and asks the parent to recompute its dirty
			// state, so one assignment touches both directions of the tree.
			set { m_isNeedRedraw = value;
				TransferToChildrenIsNeedRedraw();
				if(ParentArea!=null) ParentArea.CheckIfChildrenNeedRedraw(); }
		}
		#endregion
		/// <summary>
		/// draw on the different bitmap via transparency property.
		/// Callee has to dispose the drawer.
		/// </summary>
		/// <param name="drawer"></param>
		public virtual void Draw(ISimpleDrawer simpleDrawer)
		{
			try
			{
				bool isVisible = CanDrawArea();
				// Areas with zero width or height, or that refuse to draw, keep their redraw flags
				// set.
				if (IsNotEmpty &&  isVisible)
				{
					if (m_resizeSubAreaBeforeDraw && IsNeedResize)
						ResizeSubArea(simpleDrawer);
					// Clip is grown one pixel on each side so that edge lines drawn on the
					// boundary are not cut off.
					var clipR = SubAreaUtils.MakeFromRectangle(Rectangle.Inflate(ClipRectangle,1,1));
					using (simpleDrawer.RequestOutputClipingWithIntersection(clipR))
					{
						if (!m_drawWithoutBuffering)
							DrawViaBufferWithChildren(simpleDrawer);
						else
							DrawDirectWithChildren(simpleDrawer);
					}
					// Flags are cleared only after a successful draw; an exception skips this and
					// leaves the area dirty.
					m_isNeedRedraw = false;
					m_isChildrenNeedRedraw=false;
				}
			}
			catch(Exception ){}			
		}
		private void DrawDirectWithChildren(ISimpleDrawer simpleDrawer)
		{
			// The area itself is drawn before its children, so children paint on top.
			DrawDirect(simpleDrawer);
			foreach (var child in ChildAreas)
				child.Draw(simpleDrawer);
		}
		/// <summary>
		/// Draw on the initial bitmap of drawer.
		/// For concrete area override this method.
		/// </summary>
		/// <param name="drawer"></param>
		protected virtual void DrawDirect(ISimpleDrawer simpleDrawer) {}
		/// <summary>
		/// Draw our area on the buffer bitmap and subareas on the initial bitmap
		/// and then place the buffer above the initial bitmap.
		/// </summary>
		/// <param name="initialBitmapDrawer"></param>
		private void DrawViaBufferWithChildren(ISimpleDrawer simpleDrawer)
		{
			using (IOperationToken transparency = simpleDrawer.ApplyTransparency(TransparencyCoefficient))
			{
				DrawMethod areaDraw = CanDrawArea()
				                      	? new DrawMethod(DrawDirectWithChildren)
				                      	: null;
				// The buffer is re-rendered when it is not kept between draws or when this area or
				// a child is dirty; otherwise the stored picture is reused.
				simpleDrawer.DrawViaBuffer(areaDraw, m_bufferBitmap,IsBufferBitmapObsolete(), AreaBoundary);
			}
			// Without m_useStoredBuffer the buffer bitmap is released after every draw.
			if(m_bufferBitmap.Bitmap!=null && !m_useStoredBuffer)
				m_bufferBitmap.Dispose();
		}
		private bool IsBufferBitmapObsolete()
		{
			return !m_useStoredBuffer || m_isNeedRedraw || m_isChildrenNeedRedraw;
		}
		/// <summary>
		/// Returns true if the area can be drawn.
		/// </summary>
		/// <returns></returns>
		internal virtual bool CanDrawArea()
		{
			return true;
		}

		protected delegate IDomain2D UpdateDomainAction(IViewPort2D viewPort, string portName);
	}
}
