/*
 * Command that runs the bottom-of-manhole interpolation in the longitudinal profile window and
 * shows the returned result over the application window. If the profile window is not visible, it
 * shows a no-profile info message instead. It is enabled only while the current project is being
 * edited.
 */
using FOG.Common.ArcGisSystem;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using FOG.Interfaces;

namespace Fog.Extension.Network.Interpolate
{
	public abstract class LowestLevelOfManholesCommand : FogMxCommand
	{
		public LowestLevelOfManholesCommand()
		{
			BitmapName = "Fog.Extension.Network.Interpolate.res.LowestLevelOfManholesCommand.bmp";
			ResetCaptionMessageTooltip();
			CommandName = "Network_LowestLevelOfManholesCommand";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(
				ProjectTypes.Unknown,
				new[] { Resources.LOWEST_LEVEL_OF_MANHOLES_COMMAND });
		}

		protected override void OnClicked()
		{
			var window = CurrentProject.Structure.LongitudinalSections.EditorDockableWindow;
			if(window.IsVisible())
			{
				// The interpolation is carried out by the profile object stored as the window's
				// user data.
				ILongitudalProfileDialogCommands objectUnderControl = window.GetUserData<ILongitudalProfileDialogCommands>();
				ICommandResult commandResult = objectUnderControl.RunCommandInterpolateBottomManhole();
				commandResult.Show(Context.ApplicationWnd);
			}
			else
			{
				Context.ShowInfoMessage(FOG.Common.Properties.Resources.NO_PROFILE);
			}
		}

		protected override bool IsEnabled()
		{
			return base.IsEnabled() && Extension.Editor.IsEditingCurrentProject;
		}
	}
}
