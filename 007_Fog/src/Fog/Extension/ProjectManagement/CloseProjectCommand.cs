/*
 * Closes the current project through the project repository. Any failure is reported as the fixed
 * error text plus the full exception text. The demo mode check is overridden so that the
 * OpenProject usage passes without the base validation.
 */
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;
using System;
using System.Runtime.InteropServices;
namespace FOG.Extension.ProjectManagement
{
	[ClassInterface(ClassInterfaceType.None), ProgId("FOG.Extension.ProjectManagement.CloseProjectCommand"), Guid("7CC46C8A-83EC-4642-84C1-F124F9DF7DEA"), ComVisible(true)]
	public sealed class CloseProjectCommand : FOGMxCommand
	{
		public CloseProjectCommand()
		{
			base.BitmapName = "FOG.Extension.ProjectManagement.res.CloseProjectCommand.bmp";
			base.ResetCategory();
			this.ResetCaptionMessageTooltip();
			this.m_commandName = "ProjectManagement_CloseProjectCommand";
		}
		public override void ResetCaptionMessageTooltip()
		{
			base.SetCaptionMessageTooltip(~ProjectTypes.DWG, new string[]
			{
				Resources.CLOSE_PROJECT_COMMAND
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
				base.Extension.ProjectRepository.CloseProject();
			}
			catch (Exception e)
			{
				// ToString adds the exception type and stack trace to the message; the newline
				// separates this from the resource text.
				base.Context.ShowErrorMessage(Common.Properties.Resources.ERROR_CANT_CLOSE_PROJECT + Environment.NewLine + e.ToString());
			}
		}
	}
}
