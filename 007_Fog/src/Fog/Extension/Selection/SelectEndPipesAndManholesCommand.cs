/*
 * Toolbar button whose click asks the current project's network selection to select end pipes and
 * manholes; its command name uses a FOGSelection_ prefix, while the other selection commands use
 * FOGDesign_.
 */
using ESRI.ArcGIS.ArcMapUI;

using FOG.Common.Properties;

namespace Fog.Extension.Selection
{
	/// <summary>
	/// Команда, выделяющая тупиковые трубопроводы и смотровые колодцы
	/// </summary>
	public abstract class SelectEndPipesAndManholesCommand : Fog.Extension.Impl.FogMxCommand
	{
		public SelectEndPipesAndManholesCommand()
		{
			ButtonType = FOG.Interfaces.FogButtonTypes.Button;
			BitmapName = @"Fog.Extension.Selection.res.SelectEndPipesAndManholesCommand.bmp";
			ResetCaptionMessageTooltip();
			CommandName = "FOGSelection_SelectEndPipesAndManholesCommand";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(FOG.Interfaces.ProjectTypes.Any,
				Fog.Extension.Properties.Resources.SELECT_END_PIPES_AND_MANHOLES_COMMAND);
		}

		protected override void OnClicked()
		{
			CurrentProject.Structure.Network.Selection.SelectEndPipesAndManholes();
		}
	}
}
