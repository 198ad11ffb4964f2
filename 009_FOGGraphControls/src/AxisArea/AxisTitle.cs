using System.Drawing;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.AxisArea
{
	/// <summary>
	/// Title strip of an axis: its text, written along the axis.
	/// </summary>
	internal sealed class AxisTitle : GraphArea, IVerticalArea
	{
		private const int MARGIN = 4;

		public AxisTitle()
		{
			Text = string.Empty;
		}

		public TypeAxis Type { get; set; }

		public IFOGTextSetting Settings { get; set; }

		public string Text { get; set; }

		/// <summary>
		/// The breadth of one line of text; an empty title takes none.
		/// </summary>
		public int GetRequiredWidth(ISimpleDrawer simpleDrawer)
		{
			if (Settings == null || string.IsNullOrEmpty(Text))
				return 0;
			return simpleDrawer.GetStringSize(Text, Settings.Font.Font).Height + MARGIN;
		}

		internal override bool CanDrawArea()
		{ return base.CanDrawArea() && Settings != null; }

		protected override void DrawDirect(ISimpleDrawer simpleDrawer)
		{
			if (string.IsNullOrEmpty(Text))
				return;
			if (Type == TypeAxis.Vertical)
				simpleDrawer.DrawVerticalString(LocalMiddle, Text, Settings);
			else
				simpleDrawer.DrawHorizontalString(LocalMiddle, Text, Settings);
		}
	}
}
