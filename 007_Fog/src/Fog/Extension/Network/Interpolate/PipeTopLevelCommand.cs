/*
 * Command that runs the pipe top-level interpolation in the longitudinal profile window and shows
 * the returned result. When the window is not visible, it shows a no-profile info message instead.
 */
using FOG.Common.ArcGisSystem;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using FOG.Interfaces;

namespace Fog.Extension.Network.Interpolate
{
	public abstract class PipeTopLevelCommand : FogMxCommand
	{
		public PipeTopLevelCommand()
		{
			BitmapName = "Fog.Extension.Network.Interpolate.res.PipeTopLevelCommand.bmp";
			ResetCaptionMessageTooltip();
			CommandName = "Network_PipeTopLevelCommand";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(
				ProjectTypes.Unknown,
				new[] { Resources.PIPE_TOP_LEVEL_COMMAND });
		}

		protected override void OnClicked()
		{
			var window = CurrentProject.Structure.LongitudinalSections.EditorDockableWindow;
			if(window.IsVisible())
			{
				ILongitudalProfileDialogCommands objectUnderControl = window.GetUserData<ILongitudalProfileDialogCommands>();
				ICommandResult commandResult = objectUnderControl.RunCommandInterpolateTopPipe();
				commandResult.Show(Context.ApplicationWnd);
			}
			else
			{
				Context.ShowInfoMessage(FOG.Common.Properties.Resources.NO_PROFILE);
			}
		}

		protected override bool IsEnabled()
		{
			// As with the pipe invert command, this is disabled for MainD projects and requires an
			// edit session on the current project.
			return base.IsEnabled() && CurrentProject.ProjectType != ProjectTypes.MainD && Extension.Editor.IsEditingCurrentProject;
		}
	}
}
