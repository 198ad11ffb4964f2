/*
 * Downloads a project in multi-user mode while trying to leave the user with the project that was
 * open before. The current project is captured first. If the download leaves no project open, or
 * throws, the captured project is reopened.
 */
using FOG.Extension.Properties;
using FOG.Interfaces;
using System;
using System.Runtime.InteropServices;
using FOG.Project.ProjectManagement;
using FOG.Common;
namespace FOG.Extension.ProjectManagement
{
	[ClassInterface(ClassInterfaceType.None), ProgId("FOG.Extension.ProjectManagement.DownloadProjectCommand"), Guid("8C8D19C3-A3CE-4f88-8A0D-85ECFC1D1CE8"), ComVisible(true)]
	public sealed class DownloadProjectCommand : FOGMxCommand
	{
		public DownloadProjectCommand()
		{
			base.BitmapName = "FOG.Extension.ProjectManagement.res.DownloadProjectCommand.bmp";
			base.ResetCategory();
			this.ResetCaptionMessageTooltip();
			this.m_commandName = "ProjectManagement_DownloadProjectCommand";
		}
		public override void ResetCaptionMessageTooltip()
		{
			base.SetCaptionMessageTooltip(~ProjectTypes.DWG, new string[]
			{
				Resources.DOWNLOAD_PROJECT_COMMAND
			});
		}
		protected override void OnClicked()
		{
            FOG.Interfaces.ICalveNia currentProject = base.CurrentProject;
			try
			{
				base.Extension.ProjectRepository.DownloadProject();
                // The reopen runs only when the download left no project open; if a project is
                // open afterwards, it is kept. A null capture means nothing was open, so nothing
                // is reopened.
                if (base.CurrentProject == null && currentProject != null)
				{
					base.Extension.ProjectRepository.OpenProject(currentProject);
				}
			}
			catch (CalveNiaManagementWarningException ex)
			{
				base.Context.ShowWarningMessage(ex.Message);
                if (currentProject != null)
				{
					base.Extension.ProjectRepository.OpenProject(currentProject);
				}
			}
			catch (Exception ex2)
			{
				base.Context.ShowErrorMessage(ex2.ToString());
                if (currentProject != null)
				{
					base.Extension.ProjectRepository.OpenProject(currentProject);
				}
			}
		}
		protected override bool IsEnabled()
		{
			// Availability depends on multi-user mode alone; the base checks are not consulted.
			return base.Extension.ProjectRepository.MultiUserMode;
		}
	}
}
