/*
 * Command that changes manhole status values through the longitudinal profile window. It requires
 * a visible profile window, otherwise it shows a no-profile info message. It asks for a source and
 * a target status in a dialog, then passes both to the profile object's status-change command and
 * shows the result. It is enabled only while the current project is being edited.
 */
using System.Windows.Forms;
using FOG.Common.ArcGisSystem;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;

namespace Fog.Extension.Network.Interpolate
{
	public abstract class UndoManholeLevelsCommand : FogMxCommand
	{
		public UndoManholeLevelsCommand()
		{
			BitmapName = "Fog.Extension.Network.Interpolate.res.UndoManholeLevelsCommand.bmp";
			ResetCaptionMessageTooltip();
			CommandName = "Network_UndoManholeLevelsCommand";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(
				ProjectTypes.Unknown,
				new[] { Resources.UNDO_MANHOLE_LEVELS_COMMAND });
		}

		protected override void OnClicked()
		{
			var window = CurrentProject.Structure.LongitudinalSections.EditorDockableWindow;
			if(window.IsVisible())
			{
				// The dialog receives both the short and the full manhole status lists from the
				// values manager, and it is disposed once the command has run.
				using(FormChangeStatus changeStatus =
					new FormChangeStatus(
						CurrentProject.Structure.ValuesManager.GetShortListTypeStatusManhole(),
						CurrentProject.Structure.ValuesManager.GetFullListTypeStatusManhole()))
				{
					// Cancelling the dialog leaves the statuses unchanged and shows no result.
					if(changeStatus.ShowDialog(Context.ApplicationWnd) == DialogResult.OK)
					{
						ILongitudalProfileDialogCommands objectUnderControl =
							window.GetUserData<ILongitudalProfileDialogCommands>();
						ICommandResult commandResult =
							objectUnderControl.RunCommandChangeManholeStatus(changeStatus.FromStatus, changeStatus.ToStatus);
						commandResult.Show(Context.ApplicationWnd);
					}
				}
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
