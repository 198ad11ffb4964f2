/*
 * Changes manhole status values along the longitudinal profile. When the editor dockable window is
 * visible, a FormChangeStatus is built from the values manager's short and full manhole status
 * lists and shown modally. On OK, its FromStatus and ToStatus go to RunCommandChangeManholeStatus
 * on the dialog kept in the window's UserData, and the form that call returns is shown.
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
	[ClassInterface(ClassInterfaceType.None), ProgId("FOG.Extension.Network.UndoManholeLevelsCommand"), Guid("ea523d4d-9f1c-4d6d-b352-74040d917ef0"), ComVisible(true)]
	public sealed class UndoManholeLevelsCommand : FOGMxCommand
	{
		public UndoManholeLevelsCommand()
		{
			base.BitmapName = "FOG.Extension.Network.Interpolate.res.UndoManholeLevelsCommand.bmp";
			base.ResetCategory();
			this.ResetCaptionMessageTooltip();
			this.m_commandName = "Network_UndoManholeLevelsCommand";
		}
		public override void ResetCaptionMessageTooltip()
		{
			base.SetCaptionMessageTooltip(~ProjectTypes.DWG, new string[]
			{
				Resources.UNDO_MANHOLE_LEVELS_COMMAND
			});
		}
		protected override void OnClicked()
		{
            IDockableWindow dockableWindow = base.CurrentProject.Structure.LongitudinalSections.EditorDockableWindow;
			if (dockableWindow.IsVisible())
			{
				// The using block disposes the modal form after its choices are read. The return
				// inside it means the no-profile message is reached only when the window is
				// hidden, never after a cancel.
				using (FormChangeStatus formChangeStatus = new FormChangeStatus(base.CurrentProject.Structure.ValuesManager.GetShortListTypeStatusManhole(), base.CurrentProject.Structure.ValuesManager.GetFullListTypeStatusManhole()))
				{
					if (formChangeStatus.ShowDialog(base.Context.ApplicationWnd) == DialogResult.OK)
					{
                        ILongitudalProfileDialog profileDialog = (ILongitudalProfileDialog)dockableWindow.UserData;
						profileDialog.RunCommandChangeManholeStatus(formChangeStatus.FromStatus, formChangeStatus.ToStatus).Show(base.Context.ApplicationWnd);
					}
					return;
				}
			}
			base.Context.ShowInfoMessage(Common.Properties.Resources.NO_PROFILE);
		}
		protected override bool IsEnabled()
		{
			return base.IsEnabled() && base.Extension.Editor.IsEditingCurrentProject;
		}
	}
}
