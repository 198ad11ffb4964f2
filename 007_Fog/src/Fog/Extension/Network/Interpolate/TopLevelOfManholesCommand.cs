/*
 * Command that runs the top-of-manhole interpolation in the longitudinal profile window and shows
 * the returned result over the application window. It shows a no-profile info message when the
 * window is hidden, and is enabled only while the current project is being edited.
 */
using FOG.Common.ArcGisSystem;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using FOG.Interfaces;

namespace Fog.Extension.Network.Interpolate
{
	public abstract class TopLevelOfManholesCommand : FogMxCommand
	{
		public TopLevelOfManholesCommand()
		{
			BitmapName = "Fog.Extension.Network.Interpolate.res.TopLevelOfManholesCommand.bmp";
			ResetCaptionMessageTooltip();
			CommandName = "Network_TopLevelOfManholesCommand";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(
				ProjectTypes.Unknown,
				new[] { Resources.TOP_LEVEL_OF_MANHOLES_COMMAND });
		}

		protected override void OnClicked()
		{
			var window = CurrentProject.Structure.LongitudinalSections.EditorDockableWindow;
			if(window.IsVisible())
			{
				ILongitudalProfileDialogCommands objectUnderControl = window.GetUserData<ILongitudalProfileDialogCommands>();
				ICommandResult commandResult = objectUnderControl.RunCommandInterpolateTopManhole();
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
