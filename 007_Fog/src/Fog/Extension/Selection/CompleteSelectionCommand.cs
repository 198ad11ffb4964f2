/*
 * Toolbar button, shown for any project type, whose click asks the current project's network
 * selection to complete the selection; the constructor sets its button type, embedded bitmap,
 * localized caption and command name.
 */
using ESRI.ArcGIS.ArcMapUI;

using FOG.Common.Properties;

namespace Fog.Extension.Selection
{
	/// <summary>
	/// Команда, завершающая выборку
	/// </summary>
	public abstract class CompleteSelectionCommand : Fog.Extension.Impl.FogMxCommand
	{
		public CompleteSelectionCommand()
		{
			ButtonType = FOG.Interfaces.FogButtonTypes.Button;
			BitmapName = @"Fog.Extension.Selection.res.CompleteSelectionCommand.bmp";
			ResetCaptionMessageTooltip();
			CommandName = "FOGDesign_CompleteSelectionCommand";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(FOG.Interfaces.ProjectTypes.Any,
				Fog.Extension.Properties.Resources.COMPLETE_SELECTION_COMMAND);
		}

		protected override void OnClicked()
		{
			CurrentProject.Structure.Network.Selection.CompleteSelection();
		}
	}
}
