/*
 * Selection tool that draws a polygon on the map with a cross cursor; the layer selection itself
 * is handled by BaseSelectionTool.
 */
using System.Windows.Forms;

using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Common.Properties;

namespace Fog.Extension.Selection
{
	public abstract class PolygonSelectionTool : BaseSelectionTool
	{
		public PolygonSelectionTool()
		{
			CurrentCursor = Cursors.Cross;
			BitmapName = @"Fog.Extension.Selection.res.PolygonSelectionTool.bmp";
			ResetCaptionMessageTooltip();
			CommandName = "FOGDesign_PolygonSelectionTool";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(FOG.Interfaces.ProjectTypes.Any,
				Fog.Extension.Properties.Resources.POLYGON_SELECTION_TOOL);
		}
		protected override void OnCreated()
		{
			base.OnCreated();
			// The polygon selector is created once, when the tool is created, not on each click.
			m_mapSelection = new FogMapSimpleSelectionByPolygon(Context.MxApplication, this);
		}
	}
}
