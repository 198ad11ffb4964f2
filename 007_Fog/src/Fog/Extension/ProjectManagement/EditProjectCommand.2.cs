/*
 * Starts editing the current project's metadata through the repository. A false return from
 * EditProject is reported as a warning that the metadata could not be updated. No exceptions are
 * caught here, so any exception thrown by EditProject leaves this method unhandled.
 */
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;
using System;
using System.Runtime.InteropServices;
using FOG.Project.ProjectManagement;
namespace FOG.Extension.ProjectManagement
{
	[ClassInterface(ClassInterfaceType.None), ProgId("FOG.Extension.ProjectManagement.EditProjectCommand"), Guid("F84446B9-D0DA-4392-8D7A-78BE5963156A"), ComVisible(true)]
	public sealed class EditProjectCommand : FOGMxCommand
	{
		public EditProjectCommand()
		{
			base.BitmapName = "FOG.Extension.ProjectManagement.res.EditProjectCommand.bmp";
			base.ResetCategory();
			this.ResetCaptionMessageTooltip();
			this.m_commandName = "ProjectManagement_EditProjectCommand";
		}
		public override void ResetCaptionMessageTooltip()
		{
			base.SetCaptionMessageTooltip(~ProjectTypes.DWG, new string[]
			{
				Resources.EDIT_PROJECT_COMMAND
			});
		}
		protected override void OnClicked()
		{
			if (!base.Extension.ProjectRepository.EditProject())
			{
				base.Context.ShowWarningMessage(Common.Properties.Resources.ERROR_CANT_UPDATE_METADATA);
			}
		}
	}
}
