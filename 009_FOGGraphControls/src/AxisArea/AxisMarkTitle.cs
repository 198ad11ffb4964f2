using System;
using System.Drawing;
using FOG.GraphControls.CoordinatePrimitive;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.AxisArea
{
	/// <summary>
	/// Label band of a ruler: the texts of the signed marks and the unit of the axis.
	/// </summary>
	internal sealed class AxisMarkTitle : GraphArea, IVerticalArea
	{
		private const int MARGIN = 4;
		private const string SAMPLE_VALUE = "-0000.0";
		private readonly LabelStrategy m_labelStrategy = new LabelStrategy();

		public AxisMarkTitle()
		{
			Title = string.Empty;
			AmountOfLinesInLabel = 1;
			SignedMarks = new SignedAxisMarkArray();
		}

		/// <summary>
		/// Lines of text in one mark label; a time axis writes the date under the time.
		/// </summary>
		public short AmountOfLinesInLabel { get; set; }

		public TypeAxis Type { get; set; }

		public IAxisRulerAreaSetting Settings { get; set; }

		public ISignedAxisMarkArray SignedMarks { get; set; }

		/// <summary>
		/// The unit written at the end of the band.
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// Horizontally the height of the label lines; vertically the widest of the labels, the
		/// unit and a sample value.
		/// </summary>
		public int GetRequiredWidth(ISimpleDrawer simpleDrawer)
		{
			if (Settings == null)
				return 0;
			Font font = Settings.Text.Font.Font;
			if (Type == TypeAxis.Horizontal)
				return simpleDrawer.GetStringSize(SAMPLE_VALUE, font).Height * Math.Max((short)1, AmountOfLinesInLabel) + MARGIN;
			int width = simpleDrawer.GetStringSize(SAMPLE_VALUE, font).Width;
			if (Settings.IsDrawUnits.Value && !string.IsNullOrEmpty(Title))
				width = Math.Max(width, simpleDrawer.GetStringSize(Title, font).Width);
			for (int i = 0; i < SignedMarks.Count; i++)
				if (!string.IsNullOrEmpty(SignedMarks[i].Label))
					width = Math.Max(width, simpleDrawer.GetStringSize(SignedMarks[i].Label, font).Width);
			return width + MARGIN;
		}

		/// <summary>
		/// Labels at the ends may stick out of the band by half their size, like those of the axis.
		/// </summary>
		protected override Rectangle ClipRectangle
		{
			get
			{
				Rectangle rect = AreaBoundary;
				if (Type == TypeAxis.Horizontal)
				{
					rect.X -= AreaBoundary.Width / 20;
					rect.Width += AreaBoundary.Width / 10;
				}
				else
				{
					rect.Y -= AreaBoundary.Height / 20;
					rect.Height += AreaBoundary.Height / 10;
				}
				return rect;
			}
		}

		internal override bool CanDrawArea()
		{ return base.CanDrawArea() && Settings != null; }

		protected override void DrawDirect(ISimpleDrawer simpleDrawer)
		{
			if (Settings.IsDrawValues.Value && SignedMarks != null)
			{
				for (int i = 0; i < SignedMarks.Count; i++)
				{
					ISignedMark mark = SignedMarks[i];
					if (string.IsNullOrEmpty(mark.Label))
						continue;
					Point location = Type == TypeAxis.Horizontal
						? new Point(mark.Mark, LocalMiddle.Y)
						: new Point(LocalMiddle.X, mark.Mark);
					simpleDrawer.DrawString(location, mark.Label, Settings.Text);
				}
			}
			if (Settings.IsDrawUnits.Value && !string.IsNullOrEmpty(Title))
			{
				Point location = m_labelStrategy.GetAxisTitleLocationPoint(this, simpleDrawer, Title);
				simpleDrawer.DrawString(location, Title, Settings.Text);
			}
		}
	}
}
