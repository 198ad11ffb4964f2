/*
 * Toolbar button whose click opens the current project's network selection manager; the
 * constructor sets its button type, embedded bitmap, a caption valid for any project type and the
 * command name.
 */
using ESRI.ArcGIS.ArcMapUI;

using FOG.Common.Properties;

namespace Fog.Extension.Selection
{
	/// <summary>
	/// Команда, открывающая менеджер выборки
	/// </summary>
	public abstract class SelectionManagerCommand : Fog.Extension.Impl.FogMxCommand
	{
		public SelectionManagerCommand()
		{
			ButtonType = FOG.Interfaces.FogButtonTypes.Button;
			BitmapName = @"Fog.Extension.Selection.res.SelectionManagerCommand.bmp";
			ResetCaptionMessageTooltip();
			CommandName = "FOGDesign_SelectionManagerCommand";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(FOG.Interfaces.ProjectTypes.Any,
				Fog.Extension.Properties.Resources.SELECTION_MANAGER_COMMAND);
		}

		protected override void OnClicked()
		{
			CurrentProject.Structure.Network.Selection.ShowSelectionManager();
		}
	}
}
