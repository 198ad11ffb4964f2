/*
 * Command that runs the pipe invert (bottom) interpolation in the longitudinal profile window and
 * shows the returned result. A no-profile info message appears instead when the window is not
 * visible.
 */
using FOG.Common.ArcGisSystem;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using FOG.Interfaces;

namespace Fog.Extension.Network.Interpolate
{
	public abstract class PipeInvertLevelCommand : FogMxCommand
	{
		public PipeInvertLevelCommand()
		{
			BitmapName = "Fog.Extension.Network.Interpolate.res.PipeInvertLevelCommand.bmp";
			ResetCaptionMessageTooltip();
			CommandName = "Network_PipeInvertLevelCommand";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(
				ProjectTypes.Unknown,
				new[] { Resources.PIPE_INVERT_LEVEL_COMMAND });
		}

		protected override void OnClicked()
		{
			var window = CurrentProject.Structure.LongitudinalSections.EditorDockableWindow;
			if(window.IsVisible())
			{
				ILongitudalProfileDialogCommands objectUnderControl = window.GetUserData<ILongitudalProfileDialogCommands>();
				ICommandResult commandResult = objectUnderControl.RunCommandInterpolateBottomPipe();
				commandResult.Show(Context.ApplicationWnd);
			}
			else
			{
				Context.ShowInfoMessage(FOG.Common.Properties.Resources.NO_PROFILE);
			}
		}

		protected override bool IsEnabled()
		{
			// The command is disabled for MainD projects, and otherwise enabled only while the
			// current project is being edited.
			return base.IsEnabled() && CurrentProject.ProjectType != ProjectTypes.MainD && Extension.Editor.IsEditingCurrentProject;
		}
	}
}
