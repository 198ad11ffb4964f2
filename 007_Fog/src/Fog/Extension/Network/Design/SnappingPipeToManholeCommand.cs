/*
 * Toolbar command that asks the current project's network to snap its pipes to manholes. A user
 * cancel and a not-applicable condition are reported as info messages, and any other failure shows
 * the full exception text as an error. The command is enabled only while the current project is
 * being edited.
 */
using System;
using FOG.Common;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;

namespace Fog.Extension.Network.Design
{
	public abstract class SnappingPipeToManholeCommand : FogMxCommand
	{
		public const string COMMAND_NAME = "FOGDesign_SnappingPipeToManholeCommand";
		public SnappingPipeToManholeCommand()
		{
			BitmapName = "Fog.Extension.Network.Design.res.SnappingPipeToManholeCommand.bmp";
			ResetCaptionMessageTooltip();
			CommandName = COMMAND_NAME;
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(
				ProjectTypes.Unknown,
				new[] { Resources.SNAPPING_PIPE_TO_MANHOLE_COMMAND });
		}

		protected override void OnClicked()
		{
			try
			{
				CurrentProject.Structure.Network.SnapPipesToManholes();
			}
			catch(OperationAbortedException)
			{
				Context.ShowInfoMessage(FOG.Common.Properties.Resources.USER_CANCELED);
			}
			catch(NotApplicableDataException e)
			{
				Context.ShowInfoMessage(e.Message);
			}
			catch(Exception ex)
			{
				Context.ShowErrorMessage(ex.ToString());
			}
		}

		protected override bool IsEnabled()
		{
			return base.IsEnabled() && Extension.Editor.IsEditingCurrentProject;
		}
	}
}
