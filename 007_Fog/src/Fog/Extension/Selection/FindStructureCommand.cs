/*
 * Toolbar button that opens the network selection's find dialog for structures.
 */
using ESRI.ArcGIS.ArcMapUI;

using FOG.Common.Properties;

namespace Fog.Extension.Selection
{
	/// <summary>
	/// Команда поиска строения
	/// </summary>
	public abstract class FindStructureCommand : Fog.Extension.Impl.FogMxCommand
	{
		protected FindStructureCommand()
		{
			ButtonType = FOG.Interfaces.FogButtonTypes.Button;
			BitmapName = @"Fog.Extension.Selection.res.FindStructureCommand.bmp";
			ResetCaptionMessageTooltip();
			CommandName = "FOGDesign_FindStructureCommand";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(FOG.Interfaces.ProjectTypes.Any,
				Fog.Extension.Properties.Resources.FIND_STRUCTURE_COMMAND);
		}
		protected override void OnClicked()
		{
			CurrentProjectStructure.Network.Selection.ShowFindDialog();
		}

		/// <summary>
		/// Enabled only when the base conditions hold and a project is open, because the click
		/// reaches into the current project's structure.
		/// </summary>
		protected override bool IsEnabled()
		{
			return base.IsEnabled() && CurrentProject != null;
		}
	}
}
