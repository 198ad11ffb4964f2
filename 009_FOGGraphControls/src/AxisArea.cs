/*
 * Axis builds a title and a ruler child area, passes its type, marks, settings and mark side down
 * to them, and splits its boundary between them when resized. AxisList keeps axes in insertion
 * order with a name lookup and applies shared settings to each axis. It places axes beside an
 * extent: SetFromExtent stacks axes with right-side marks inward from the extent's right edge, and
 * SetToExtent stacks the others from the left edge. Required widths are title width plus ruler
 * width, or zero when settings are missing or not visible. The list's own Resize does nothing, so
 * axes are placed only through those two methods before Draw.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using FOG.Common;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls
{
namespace AxisArea
{
	/// <summary>
	/// Represents axis.
	/// </summary>
	internal sealed class Axis:GraphArea,IAxisArea,IVerticalArea
	{
		private TypeAxis m_type;
		private IAxisMarkArray m_minorMarks;
		private ISignedAxisMarkArray m_signedMarks;
		/// <summary>
		/// Chooses which sub-rectangle the ruler gets in ResizeSubArea, and whether AxisList places
		/// the axis through SetFromExtent (true) or SetToExtent (false).
		/// </summary>
		private bool m_isRightPositionedMarks = true; 
		#region Children
		public Axis():base()
		{
			Ruler = new AxisRuler();
			Title = new AxisTitle();
			// Title is added before Ruler, so the base direct draw paints the title first and the
			// ruler over it; both get this axis as ParentArea.
			AddGraphArea(Title);
			AddGraphArea(Ruler);
			// Keeps the buffer bitmap between draws on the buffered path, so it is repainted only
			// when a redraw flag is set.
			m_useStoredBuffer = true;
		}
		public Axis(TypeAxis axisType)
			:this()
		{ Type = axisType;}
		/// <summary>
		/// The label line count is set after the type has already reached the children.
		/// </summary>
		public Axis(TypeAxis axisType,short amountOfLabelLines)
			:this(axisType)
		{ Ruler.MarkTitle.AmountOfLinesInLabel = amountOfLabelLines; }
		#endregion
		public bool RightPositionedMarks
		{
			get { return m_isRightPositionedMarks; }
			set
			{
				// Only the ruler is told the side; the title's position changes only at the next
				// ResizeSubArea.
				m_isRightPositionedMarks = value;
				if(Ruler!=null) Ruler.RightPositionedMarks = m_isRightPositionedMarks;
			}
		}
		public AxisTitle Title { get; private set; }
		public AxisRuler Ruler { get; private set; }
		#region IAxisArea - Type,Unit,regular and sign marks, ToString, Settings, GetRequired..
		public TypeAxis Type
		{
			get
			{ return m_type; }
			set
			{ 	m_type = value; TransferTypeToChildren();
				IsNeedResize = true;
			}
		}
		public string Unit
		{
			get
			{ return Ruler.Unit; }
			set
			{ Ruler.Unit = value; }
		}
		/// <summary>
		/// Regular marks.
		/// </summary>
		public IAxisMarkArray ArrayMarks 
		{
			get { return m_minorMarks; }
			set
			{
				m_minorMarks = value;
				// New marks change only what is drawn, not the layout, so a redraw is flagged but
				// not a resize.
				TransferMarksToChildren();
				IsNeedRedraw = true;
			}
		}
		/// <summary>
		/// Sign marks.
		/// </summary>
		public ISignedAxisMarkArray ArraySignedMarks
		{
			get { return m_signedMarks; }
			set
			{
				m_signedMarks = value;
				TransferSignedMarksToChildren();
				IsNeedRedraw = true;
			}
		}
		private IAxisAreaSetting m_settings;
		public IAxisAreaSetting Settings
		{
			get
			{ return m_settings;}
			set
			{
				m_settings = value;
				// A null value is stored, but the children keep their previous settings.
				if(m_settings!=null)
					TransferSettingsToChildren();
			}
		}
		public int GetRequiredWidth(ISimpleDrawer simpleDrawer)
		{
			// A null IsVisible counts as hidden. Example: title 12 plus ruler 30 gives 42.
			if (Settings!=null &&
			    Settings.IsVisible != null && Settings.IsVisible.Value)
				return Title.GetRequiredWidth(simpleDrawer) +
				       Ruler.GetRequiredWidth(simpleDrawer);
			return 0;
		}
		internal override bool CanDrawArea()
		{ return base.CanDrawArea() && Settings != null && Settings.IsVisible != null && Settings.IsVisible.Value; }
		#endregion
		#region Transfer
		/// <summary>
		/// Overridden to prevent transfering inner marks.
		/// They become undependable.
		/// </summary>
		public override void TransferToChildren()
		{
		}
		protected override Rectangle ClipRectangle
		{
			get
			{
				// The clip is widened by a tenth along the axis, a twentieth on each end. Example:
				// horizontal X=100, Width=200 gives X=90, Width=220, covering 90..310. The base
				// Draw then inflates it by one more pixel.
				Rectangle rect = SubAreaUtils.CloneRectangle(AreaBoundary);
				if(m_type==TypeAxis.Horizontal)
				{
					rect.X = AreaBoundary.X - AreaBoundary.Width/20;
					rect.Width = AreaBoundary.Width + AreaBoundary.Width/10;
				}
				else
				{
					rect.Y = AreaBoundary.Y - AreaBoundary.Height/20;
					rect.Height = AreaBoundary.Height + AreaBoundary.Height/10;
				}
				return rect;
			}
		}

		/// <summary>
		/// Move type to title and ruler.
		/// </summary>
		private void TransferTypeToChildren()
		{
			if (Title != null)	Title.Type = m_type;
			if (Ruler != null) Ruler.Type = m_type;
		}
		private void TransferMarksToChildren()
		{
			if (Ruler != null)
				Ruler.ArrayMarks = m_minorMarks;
		}
		private void TransferSignedMarksToChildren()
		{
			if(Ruler!=null)
				Ruler.ArraySignedMarks = m_signedMarks;
		}
		/// <summary>
		/// WARNING: Due to the different settings for different axises.
		/// Do not transfer changes into the all axises at one moment. 
		/// </summary>
		public void TransferSettingsToChildren()
		{
			// Precondition: m_settings must be non-null. The Settings setter checks this, but a
			// direct call with null settings would throw here.
			if (Ruler !=null) Ruler.Settings = m_settings.AxisRuler;
			if (Title != null) Title.Settings = m_settings.Text;
		}

		#endregion
		protected override void ResizeSubArea(ISimpleDrawer simpleDrawer)
		{
			// An empty boundary skips the layout, but the base call below still clears the resize
			// flag and flags a redraw. A non-empty area needs Settings and IsVisible to be
			// non-null, because .Value is read.
			if (IsNotEmpty)
			{
				int titleWidth;
				Rectangle[,] areas;
				switch(Type)
				{
					case TypeAxis.Horizontal:
						// Hidden axes get a zero height before the split, so the sub-rectangles
						// passed to the children are also degenerate.
						if(!Settings.IsVisible.Value)
							Height=0;
						// Example: with Height 30 and a title, titleWidth is 20; with left-side
						// marks it becomes 30-20=10. Without a title it is 30, or 0 with left-side
						// marks.
						titleWidth =  Title.GetRequiredWidth(simpleDrawer) > 0
						              ? (Height * 2)/3 : Height;
						if (!m_isRightPositionedMarks) titleWidth = AreaBoundary.Height - titleWidth;
						areas = SubAreaUtils.GetSubArea2X1(AreaBoundary, titleWidth);

						if(m_isRightPositionedMarks)
						{
							Ruler.Resize(areas[0, 0], simpleDrawer);
							Title.Resize(areas[1, 0], simpleDrawer);
						}
						else
						{
							Ruler.Resize(areas[1, 0], simpleDrawer);
							Title.Resize(areas[0, 0], simpleDrawer);
						}
						break;
					case TypeAxis.Vertical:
						if(!Settings.IsVisible.Value)
							Width=0;
						// Example: with Width 60 and a title, titleWidth is 20, or 40 with
						// left-side marks. Without a title it is 0, or 60 with left-side marks.
						titleWidth = Title.GetRequiredWidth(simpleDrawer) > 0
						             	? Width/3 : 0;
						if (!m_isRightPositionedMarks) titleWidth = AreaBoundary.Width - titleWidth;
						areas = SubAreaUtils.GetSubArea1X2(AreaBoundary, titleWidth);

						if (m_isRightPositionedMarks)
						{
							Title.Resize(areas[0, 0], simpleDrawer);
							Ruler.Resize(areas[0, 1], simpleDrawer);
						}
						else
						{
							Title.Resize(areas[0, 1], simpleDrawer);
							Ruler.Resize(areas[0, 0], simpleDrawer);
						}
						break;
					default:
						// Other axis types only collapse when hidden; their children are not
						// resized.
						if(!Settings.IsVisible.Value)
							Height = Width = 0;
						break;					
				}
			}
			base.ResizeSubArea(simpleDrawer);
		}
	}

	/// <summary>
	/// Arranges axises on the canvas!
	/// </summary>
	internal sealed class AxisList :
		System.Collections.Generic.IEnumerable<Axis>,
		System.Collections.IEnumerable,IAxisAreaList, IBiVerticalArea
	{
		#region enumerator
		/// <summary>
		/// Enumerator in axis list
		/// </summary>
		private class AxisListEnumerator : System.Collections.Generic.IEnumerator<Axis>
		{
			private AxisList m_list;
			private int m_listIndex = -1;
			public AxisListEnumerator(AxisList list)
			{
				m_list = list;
				m_listIndex = -1;
			}
			public Axis Current
			{
				get
				{
					// Returns null before the first MoveNext and after the end instead of
					// throwing.
					return
						m_listIndex >= 0 && m_listIndex < m_list.Count
							? m_list[m_listIndex]
							: null;
				}
			}
			public void Dispose()
			{ m_listIndex = -1; m_list = null; }
			object System.Collections.IEnumerator.Current
			{
				get { return Current; }
			}
			public bool MoveNext()
			{
				m_listIndex++;
				// Count is read on each step, so changes to the list during enumeration are not
				// detected.
				return m_listIndex < m_list.Count;
			}
			public void Reset()
			{ m_listIndex = -1; }
		}
		#endregion

		public void AddAxis(TypeAxis type, string name)
		{ AddAxis(type, name,true); }
		public void AddAxis(TypeAxis type, string name, bool isRightOriented)
		{
			Axis axis = new Axis(type) { RightPositionedMarks = isRightOriented };
			AddAxis(axis, name);
		}
		public void AddAxis(Axis axis, string name)
		{
			// A duplicate name is ignored silently: the axis is not added, and nothing is
			// reported.
			if (!m_axisByName.ContainsKey(name))
			{
				// An axis whose title text is empty gets the name as its ruler unit.
				if(axis.Title.Text == string.Empty)
					axis.Ruler.Unit = name;
				m_axisList.Add(axis);
				m_axisByName.Add(name, axis);
				// Settings assigned to the list earlier are applied to axes added later.
				if (m_listSettings != null)
					axis.Settings = m_listSettings;
			}
		}


		public int Count { get { return m_axisList.Count; } }
		/// <summary>
		/// Get axis by name. If axis is not exist, returns first axis in list.
		/// If the list is empty, return null.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public Axis this[string name]
		{
			get
			{
				// An unknown name falls back to the first axis, so a null result means the list is
				// empty.
				return m_axisByName.
					ContainsKey(name) ? m_axisByName[name] : m_axisList.Count>0 ? m_axisList[0] : null;
			}
		}
		/// <summary>
		/// Get axis by index.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public Axis this[int index]
		{
			get { return m_axisList[index]; }
		}
		/// <summary>
		/// Perform resize list with right orientation and full extent - start resizing from the right side.
		/// </summary>
		/// <param name="extent"></param>
		public void SetFromExtent(Rectangle extent, ISimpleDrawer simpleDrawer)
		{
			// Example: extent X=0, Width=300, right-side axes of widths 40 then 50 go at x=260
			// (width 40) and x=210 (width 50). An axis that does not fit gets a zero-width
			// rectangle at the left edge, but its width still counts toward summWidth.
			int summWidth = 0; //summ width of passed areases 
			foreach(Axis axis in this)
			{
				if(axis.RightPositionedMarks)
				{
					int axisWidth = axis.GetRequiredWidth(simpleDrawer);
					int xLoc = extent.Width - summWidth - axisWidth;//xLocation of axis
					Rectangle rect = xLoc >= 0 ? new Rectangle(extent.X + xLoc, extent.Y, axisWidth, extent.Height)
					                 	: new Rectangle(extent.X, extent.Y, 0, extent.Height);
					axis.Resize(rect, simpleDrawer);
					summWidth+=axisWidth;
				}
			}
		}

		public void SetToExtent(Rectangle extent, ISimpleDrawer simpleDrawer)
		{
			// Example: in Width 300, left-side axes of widths 40 then 50 go at x=0 and x=40. An
			// axis that does not fit gets a zero-width rectangle at the extent's right edge.
			int summWidth = 0; //summ width of passed areases 
			foreach(Axis axis in this)
			{
				if(!axis.RightPositionedMarks)
				{
					int axisWidth = axis.GetRequiredWidth(simpleDrawer);
					int xLoc = extent.Width - summWidth - axisWidth;//xLocation of axis
					Rectangle rect = xLoc >= 0 ? new Rectangle(extent.X + summWidth, extent.Y, axisWidth, extent.Height)
						: new Rectangle(extent.X + extent.Width, extent.Y, 0, extent.Height);
					summWidth += axisWidth;
					axis.Resize(rect, simpleDrawer);
				}
			}
		}
		/// <summary>
		/// Get width that is required for next "from" axises.
		/// </summary>
		/// <param name="simpleDrawer"></param>
		/// <returns></returns>
		public int GetRequiredFromWidth(ISimpleDrawer simpleDrawer)
		{
			if (Count > 0)
			{
				int width = 0;
				foreach (Axis axis in this)
				{
					if (axis.RightPositionedMarks)
						width += axis.GetRequiredWidth(simpleDrawer);
				}
				return width;
			}
			return 0;
		}
		public int GetRequiredToWidth(ISimpleDrawer simpleDrawer)
		{
			// With a single axis this returns 0 even when that axis has its marks on the left.
			if (Count > 1)
			{
				int width = 0;
				foreach (Axis axis in this)
				{
					if (!axis.RightPositionedMarks)
						width += axis.GetRequiredWidth(simpleDrawer);
				}
				return width;
			}
			return 0;
		}

		private IAxisAreaSetting m_listSettings;
		public IAxisAreaSetting Settings
		{
			get
			{
				// Once axes exist, the first axis's settings are returned, which can differ from
				// m_listSettings if that axis was given its own settings.
				if (Count > 0) 
					return this[0].Settings;
				return m_listSettings;
			}
			set
			{
				m_listSettings = value;
				foreach(Axis axis in this)
					axis.Settings=  m_listSettings;
			}
		}

		#region IEnumerable<Aixs> Members
		/// <summary>
		/// Settings assigned to the list are kept, so axes added after Clear still receive them.
		/// </summary>
		public void Clear()
		{
			m_axisByName.Clear();
			m_axisList.Clear();
		}
		public IEnumerator<Axis> GetEnumerator()
		{
			return new AxisListEnumerator(this);
		}
		#endregion

		#region IEnumerable Members
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return new AxisListEnumerator(this);
		}
		#endregion
		#region IResizableArea
		private readonly List<Axis> m_axisList = new List<Axis>();
		private readonly Dictionary<string, Axis> m_axisByName = new Dictionary<string, Axis>();
		public bool IsNeedResize
		{
			// The getter always reports false; the setter only broadcasts to each axis.
			get { return false; }
			set
			{
				foreach(Axis axis in this)
					axis.IsNeedResize = value;
			}
		}
		public bool IsNeedRedraw
		{
			get { return false; }
			set
			{
				foreach(Axis axis in this)
					axis.IsNeedRedraw=value;
			}
		}
		public bool IsChildNeedRedraw
		{
			get {return false;}
		}

		public void CheckIfChildrenNeedRedraw()
		{
		}
		public IGraphArea ParentArea { get; set; }
		//IGraphArea(hierachy)
		public List<IGraphArea> ChildAreas { get { return new List<IGraphArea>(); } }
		/// <summary>
		/// Do nothing - it should be quick in draw area ;-)
		/// </summary>
		/// <param name="drawer"></param>
		public void Resize(Rectangle rect, ISimpleDrawer simpleDrawer)
		{
		}
		/// <summary>
		/// The list occupies no area of its own; each axis carries its own boundary.
		/// </summary>
		public Rectangle AreaBoundary { get { return Rectangle.Empty; } }
		/// <summary>
		/// Draw all axises first, because ones draw over other.
		/// </summary>
		/// <param name="drawer"></param>
		public void Draw(ISimpleDrawer simpleDrawer)
		{
			// Axes are drawn in insertion order, so later axes paint over earlier ones. Axes never
			// placed by SetFromExtent or SetToExtent keep an empty boundary and are skipped.
			for (int i = 0; i < m_axisList.Count; i++)
			    if(!this[i].AreaBoundary.IsEmpty) this[i].Draw(simpleDrawer);
		}
		#endregion
	}
}

}
