/*
 * Uploads a project through the repository in multi-user mode. Management warnings are reported by
 * their message, and other exceptions in full.
 */
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;
using System;
using System.Runtime.InteropServices;
using FOG.Project.ProjectManagement;
namespace FOG.Extension.ProjectManagement
{
	[ClassInterface(ClassInterfaceType.None), ProgId("FOG.Extension.ProjectManagement.UploadProjectCommand"), Guid("86BC31F9-7A46-4e8b-829B-2CDD76C9226E"), ComVisible(true)]
	public sealed class UploadProjectCommand : FOGMxCommand
	{
		public UploadProjectCommand()
		{
			base.BitmapName = "FOG.Extension.ProjectManagement.res.UploadProjectCommand.bmp";
			base.ResetCategory();
			this.ResetCaptionMessageTooltip();
			this.m_commandName = "ProjectManagement_UploadProjectCommand";
		}
		public override void ResetCaptionMessageTooltip()
		{
			base.SetCaptionMessageTooltip(~ProjectTypes.DWG, new string[]
			{
				Resources.UPLOAD_PROJECT_COMMAND
			});
		}
		protected override void OnClicked()
		{
			try
			{
				// UploadProject gets no project argument, so the choice of what to upload is left
				// to the repository.
				base.Extension.ProjectRepository.UploadProject();
			}
			catch (CalveNiaManagementWarningException ex)
			{
				base.Context.ShowWarningMessage(ex.Message);
			}
			catch (Exception ex2)
			{
				base.Context.ShowErrorMessage(ex2.ToString());
			}
		}
		protected override bool IsEnabled()
		{
			// The command is enabled only when no project is open and multi-user mode is on.
			// Download, by contrast, checks multi-user mode alone.
			return base.CurrentProject == null && base.Extension.ProjectRepository.MultiUserMode;
		}
	}
}
