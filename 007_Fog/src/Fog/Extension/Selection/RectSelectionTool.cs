/*
 * Selection tool that draws a rectangle on the map with a cross cursor; the layer selection itself
 * is handled by BaseSelectionTool.
 */
using System.Windows.Forms;

using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Common.Properties;

namespace Fog.Extension.Selection
{
	public abstract class RectSelectionTool : BaseSelectionTool
	{
		public RectSelectionTool()
		{
			CurrentCursor = Cursors.Cross;
			BitmapName = @"Fog.Extension.Selection.res.RectSelectionTool.bmp";
			ResetCaptionMessageTooltip();
			CommandName = "FOGDesign_RectSelectionTool";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(FOG.Interfaces.ProjectTypes.Any,
				Fog.Extension.Properties.Resources.RECT_SELECTION_TOOL);
		}
		protected override void OnCreated()
		{
			base.OnCreated();
			// The rectangle selector is created once, when the tool is created, not on each click.
			m_mapSelection = new FogMapSimpleSelectionByRectangle(Context.MxApplication, this);
		}
	}
}
