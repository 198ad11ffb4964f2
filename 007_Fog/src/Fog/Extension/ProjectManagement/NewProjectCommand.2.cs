/*
 * Creates a new project through the repository and is available once the configuration manager has
 * a current user. As with the open and close commands, demo mode usage OpenProject bypasses the
 * base validation. Failures are sorted by exception type.
 */
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;
using FOG.Project.ProjectManagement;
using System;
using System.Runtime.InteropServices;
namespace FOG.Extension.ProjectManagement
{
	[ClassInterface(ClassInterfaceType.None), ProgId("FOG.Extension.ProjectManagement.NewProjectCommand"), Guid("F55005B8-D8D2-490a-8333-858289BEEC44"), ComVisible(true)]
	public sealed class NewProjectCommand : FOGMxCommand
	{
		public NewProjectCommand()
		{
			base.BitmapName = "FOG.Extension.ProjectManagement.res.NewProjectCommand.bmp";
			base.ResetCategory();
			this.ResetCaptionMessageTooltip();
			this.m_commandName = "ProjectManagement_NewProjectCommand";
		}
		public override void ResetCaptionMessageTooltip()
		{
			base.SetCaptionMessageTooltip(~ProjectTypes.DWG, new string[]
			{
				Resources.NEW_PROJECT_COMMAND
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
				// UserCanceledException is swallowed silently. Management warnings show only their
				// message, and anything else shows the full exception text as an error.
				base.Extension.ProjectRepository.CreateNewProject();
			}
			catch (UserCanceledException)
			{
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
			return base.Extension.ConfigurationManager.CurrentUser != null;
		}
	}
}
