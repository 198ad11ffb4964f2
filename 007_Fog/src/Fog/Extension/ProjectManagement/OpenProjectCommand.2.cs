/*
 * Opens a project through the parameterless OpenProject of the repository and is enabled only when
 * the configuration manager has a current user. Demo mode usage OpenProject skips the base
 * validation, so the command stays usable there.
 */
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;
using System;
using System.Runtime.InteropServices;
using FOG.Project.ProjectManagement;
namespace FOG.Extension.ProjectManagement
{
	[ClassInterface(ClassInterfaceType.None), ProgId("FOG.Extension.ProjectManagement.OpenProjectCommand"), Guid("F18D028C-62BA-4a70-8CE0-64DE5A1B2212"), ComVisible(true)]
	public sealed class OpenProjectCommand : FOGMxCommand
	{
		public OpenProjectCommand()
		{
			base.BitmapName = "FOG.Extension.ProjectManagement.res.OpenProjectCommand.bmp";
			base.ResetCategory();
			this.ResetCaptionMessageTooltip();
			this.m_commandName = "ProjectManagement_OpenProjectCommand";
		}
		public override void ResetCaptionMessageTooltip()
		{
			base.SetCaptionMessageTooltip(~ProjectTypes.DWG, new string[]
			{
				Resources.OPEN_PROJECT_COMMAND
			});
		}
		protected override void ValidateDemoMode(FOG.Interfaces.DemoModeUsage demoMode)
		{
			if (demoMode == FOG.Interfaces.DemoModeUsage.OpenProject)
			{
				return;
			}
			base.ValidateDemoMode(demoMode);
		}
		protected override void OnClicked()
		{
			try
			{
				// Management warning exceptions show only their message. Any other exception shows
				// its full text, including type and stack trace, as an error.
				base.Extension.ProjectRepository.OpenProject();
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
			// A null user disables the command; the base checks are not consulted.
			return base.Extension.ConfigurationManager.CurrentUser != null;
		}
	}
}
