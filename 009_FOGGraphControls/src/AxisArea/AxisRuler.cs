/*
 * Lays out and draws one axis ruler: a thin band that holds the axis line and its tick marks, and
 * a label band (MarkTitle) beside it. Type and RightPositionedMarks decide which edge of the
 * boundary the line sits on. They also decide which way the ticks point. Settings,
 * ArraySignedMarks and Type are forwarded to MarkTitle, so the labels and ticks share one mark set
 * and orientation. ResizeSubArea must run before DrawDirect, since drawing reads the m_lineArea it
 * computes.
 */
using System;
using System.Drawing;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.AxisArea
{
	/// <summary>
	/// Ruler of an axis: the axis line with the signed (major) and plain (minor) marks on the
	/// side of the drawing, and the label band (MarkTitle) beyond them.
	/// </summary>
	internal sealed class AxisRuler : GraphArea, IVerticalArea
	{
		private TypeAxis m_type;
		private IAxisRulerAreaSetting m_settings;
		/// <summary>
		/// The major marks; the setter also hands them to MarkTitle so labels line up with the
		/// ticks.
		/// </summary>
		private ISignedAxisMarkArray m_signedMarks = new SignedAxisMarkArray();
		private bool m_isRightPositionedMarks = true;
		/// <summary>
		/// The line-and-tick band computed in ResizeSubArea; DrawDirect takes the line edge and
		/// tick lengths from it.
		/// </summary>
		private Rectangle m_lineArea;

		public AxisRuler()
		{
			ArrayMarks = new AxisMarkArray();
			MarkTitle = new AxisMarkTitle();
			// MarkTitle is a child area, so it is resized and drawn along with this ruler.
			AddGraphArea(MarkTitle);
		}

		public AxisMarkTitle MarkTitle { get; private set; }

		public string Unit
		{
			get { return MarkTitle.Title; }
			set { MarkTitle.Title = value; }
		}

		/// <summary>
		/// True: the line lies on the top edge of a horizontal ruler and on the right edge of a
		/// vertical one, so the labels are below or to the left of it.
		/// </summary>
		public bool RightPositionedMarks
		{
			get { return m_isRightPositionedMarks; }
			set
			{
				m_isRightPositionedMarks = value;
				// Swapping sides moves both bands, so the layout must be recomputed.
				IsNeedResize = true;
			}
		}

		public TypeAxis Type
		{
			get { return m_type; }
			set
			{
				m_type = value;
				MarkTitle.Type = value;
				IsNeedResize = true;
			}
		}

		public IAxisMarkArray ArrayMarks { get; set; }

		public ISignedAxisMarkArray ArraySignedMarks
		{
			get { return m_signedMarks; }
			set
			{
				m_signedMarks = value;
				MarkTitle.SignedMarks = value;
			}
		}

		public IAxisRulerAreaSetting Settings
		{
			get { return m_settings; }
			set
			{
				m_settings = value;
				MarkTitle.Settings = value;
			}
		}

		private int LineBreadth
		{
			// No null check here; every caller tests Settings first.
			get { return Settings.LineAreaBreadth.Value; }
		}

		/// <summary>
		/// Breadth needed across the axis: the line band plus whatever the labels ask for, e.g. 8 +
		/// 22 = 30; zero until Settings is set.
		/// </summary>
		public int GetRequiredWidth(ISimpleDrawer simpleDrawer)
		{
			if (Settings == null)
				return 0;
			return LineBreadth + MarkTitle.GetRequiredWidth(simpleDrawer);
		}

		/// <summary>
		/// Layout and drawing both read Settings, so the area is not drawn while it is null.
		/// </summary>
		internal override bool CanDrawArea()
		{ return base.CanDrawArea() && Settings != null; }

		protected override void ResizeSubArea(ISimpleDrawer simpleDrawer)
		{
			if (IsNotEmpty && Settings != null)
			{
				Rectangle[,] areas;
				if (Type == TypeAxis.Horizontal)
				{
					// Clamped so the line band never exceeds the ruler. The split is chosen so the
					// line band always gets the breadth. Example: Height 30, breadth 8:
					// right-positioned splits at 8, with the line on top and the labels in the
					// lower 22 rows. Otherwise it splits at 22 and the line band is the bottom 8
					// rows.
					int breadth = Math.Min(LineBreadth, Height);
					areas = SubAreaUtils.GetSubArea2X1(AreaBoundary, m_isRightPositionedMarks ? breadth : Height - breadth);
					m_lineArea = m_isRightPositionedMarks ? areas[0, 0] : areas[1, 0];
					MarkTitle.Resize(m_isRightPositionedMarks ? areas[1, 0] : areas[0, 0], simpleDrawer);
				}
				else
				{
					// Same split across the width: Width 40, breadth 8 gives a split at 32 with
					// the line band on the right when right-positioned, or at 8 with it on the
					// left otherwise.
					int breadth = Math.Min(LineBreadth, Width);
					areas = SubAreaUtils.GetSubArea1X2(AreaBoundary, m_isRightPositionedMarks ? Width - breadth : breadth);
					m_lineArea = m_isRightPositionedMarks ? areas[0, 1] : areas[0, 0];
					MarkTitle.Resize(m_isRightPositionedMarks ? areas[0, 0] : areas[0, 1], simpleDrawer);
				}
			}
			// Runs even when the ruler is empty or has no Settings, so child areas are still
			// resized.
			base.ResizeSubArea(simpleDrawer);
		}

		protected override void DrawDirect(ISimpleDrawer simpleDrawer)
		{
			// Marks on the edge itself count as inside.
			Rectangle markBounds = Rectangle.Inflate(AreaBoundary, 1, 1);
			if (Type == TypeAxis.Horizontal)
			{
				// The line lies on the band edge next to the drawing. Major ticks span the whole
				// band and minor ticks half of it, pointing toward the labels. With band Top 100
				// and Height 8, right-positioned, the line is at 100, majors reach 108 and minors
				// 104.
				int edge = m_isRightPositionedMarks ? m_lineArea.Top : m_lineArea.Bottom;
				int major = m_isRightPositionedMarks ? edge + m_lineArea.Height : edge - m_lineArea.Height;
				int minor = m_isRightPositionedMarks ? edge + m_lineArea.Height / 2 : edge - m_lineArea.Height / 2;
				DrawGp.GraphicsObjects.DrawAxisLine(simpleDrawer, new Rectangle(m_lineArea.X, edge, m_lineArea.Width, 0),
					TypeAxis.Horizontal, TypeAxisDirectionArrow.None, Settings.Line);
				if (Settings.IsDrawMajorMarks.Value && ArraySignedMarks != null)
					DrawGp.GraphicsObjects.DrawSetLine(simpleDrawer, markBounds, edge, major, ArraySignedMarks, TypeAxis.Horizontal, Settings.Line);
				if (Settings.IsDrawMinorMarks.Value && ArrayMarks != null)
					DrawGp.GraphicsObjects.DrawSetLine(simpleDrawer, markBounds, edge, minor, ArrayMarks, TypeAxis.Horizontal, Settings.Line);
			}
			else
			{
				// Vertical case: with band Right 50 and Width 9, right-positioned, the line is at
				// 50, majors reach 41 and minors 46, because integer halving gives 4.
				int edge = m_isRightPositionedMarks ? m_lineArea.Right : m_lineArea.Left;
				int major = m_isRightPositionedMarks ? edge - m_lineArea.Width : edge + m_lineArea.Width;
				int minor = m_isRightPositionedMarks ? edge - m_lineArea.Width / 2 : edge + m_lineArea.Width / 2;
				DrawGp.GraphicsObjects.DrawAxisLine(simpleDrawer, new Rectangle(edge, m_lineArea.Y, 0, m_lineArea.Height),
					TypeAxis.Vertical, TypeAxisDirectionArrow.None, Settings.Line);
				if (Settings.IsDrawMajorMarks.Value && ArraySignedMarks != null)
					DrawGp.GraphicsObjects.DrawSetLine(simpleDrawer, markBounds, edge, major, ArraySignedMarks, TypeAxis.Vertical, Settings.Line);
				if (Settings.IsDrawMinorMarks.Value && ArrayMarks != null)
					DrawGp.GraphicsObjects.DrawSetLine(simpleDrawer, markBounds, edge, minor, ArrayMarks, TypeAxis.Vertical, Settings.Line);
			}
		}
	}
}
