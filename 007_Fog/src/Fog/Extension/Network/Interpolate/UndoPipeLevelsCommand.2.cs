/*
 * Pipe counterpart of the manhole status command. With the editor dockable window visible, it asks
 * for a from and a to pipe status through FormChangeStatus, fed by the values manager's short and
 * full pipe status lists. On OK it passes both values to RunCommandChangePipesStatus on the dialog
 * in the window's UserData.
 */
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.GraphControls;
using FOG.Interfaces;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace FOG.Extension.Network.Interpolate
{
	[ClassInterface(ClassInterfaceType.None), ProgId("FOG.Extension.Network.UndoPipeLevelsCommand"), Guid("cdb32451-80e7-402b-a711-1c1d58ce391f"), ComVisible(true)]
	public sealed class UndoPipeLevelsCommand : FOGMxCommand
	{
		public UndoPipeLevelsCommand()
		{
			base.BitmapName = "FOG.Extension.Network.Interpolate.res.UndoPipeLevelsCommand.bmp";
			base.ResetCategory();
			this.ResetCaptionMessageTooltip();
			this.m_commandName = "Network_UndoPipeLevelsCommand";
		}
		public override void ResetCaptionMessageTooltip()
		{
			base.SetCaptionMessageTooltip(~ProjectTypes.DWG, new string[]
			{
				Resources.UNDO_PIPE_LEVELS_COMMAND
			});
		}
		protected override void OnClicked()
		{
            IDockableWindow dockableWindow = base.CurrentProject.Structure.LongitudinalSections.EditorDockableWindow;
			if (dockableWindow.IsVisible())
			{
				using (FormChangeStatus formChangeStatus = new FormChangeStatus(base.CurrentProject.Structure.ValuesManager.GetShortListTypeStatusPipe(), base.CurrentProject.Structure.ValuesManager.GetFullListTypeStatusPipe()))
				{
					// Any result other than OK closes the form with no further action.
					if (formChangeStatus.ShowDialog(base.Context.ApplicationWnd) == DialogResult.OK)
					{
                        ILongitudalProfileDialog profileDialog = (ILongitudalProfileDialog)dockableWindow.UserData;
						profileDialog.RunCommandChangePipesStatus(formChangeStatus.FromStatus, formChangeStatus.ToStatus).Show(base.Context.ApplicationWnd);
					}
					return;
				}
			}
			// A hidden window is reported here as a warning, where the manhole commands use an
			// info message.
			base.Context.ShowWarningMessage(Common.Properties.Resources.NO_PROFILE);
		}
		protected override bool IsEnabled()
		{
			// Besides an edit session on the current project, the project type must not be DWG.
			return base.IsEnabled() && base.CurrentProject.ProjectType != ProjectTypes.DWG && base.Extension.Editor.IsEditingCurrentProject;
		}
	}
}
