/*
 * Copies the current project and can then open the copy. CopyProject returns a string through its
 * out parameter. Only when that string is non-empty and the user answers Yes is the project looked
 * up with GetProject and opened.
 */
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace FOG.Extension.ProjectManagement
{
	[ClassInterface(ClassInterfaceType.None), ProgId("FOG.Extension.ProjectManagement.CopyProjectCommand"), Guid("B936D478-BDE0-4e3e-99BD-C40B19444061"), ComVisible(true)]
	public sealed class CopyProjectCommand : FOGMxCommand
	{
		public CopyProjectCommand()
		{
			base.BitmapName = "FOG.Extension.ProjectManagement.res.CopyProjectCommand.bmp";
			base.ResetCategory();
			this.ResetCaptionMessageTooltip();
			this.m_commandName = "ProjectManagement_CopyProjectCommand";
		}
		public override void ResetCaptionMessageTooltip()
		{
			base.SetCaptionMessageTooltip(~ProjectTypes.DWG, new string[]
			{
				Resources.COPY_PROJECT_COMMAND
			});
		}
		protected override void OnClicked()
		{
			try
			{
                // The current project is read through the IFOGRepository cast of the repository,
                // not from the command base.
                ICalveNia currentProject = ((IFOGRepository)base.Extension.ProjectRepository).CurrentProject;
                string text;
                base.Extension.ProjectRepository.CopyProject(currentProject, out text);
				if (!string.IsNullOrEmpty(text) && CommonUtils.ShowMessage(base.Context.ApplicationWnd, Common.Properties.Resources.DO_YOU_WANT_TO_OPEN_PROJECT, Common.Properties.Resources.QUESTION_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					ICalveNia project = base.Extension.ProjectRepository.GetProject(text);
					base.Extension.ProjectRepository.OpenProject(project);
				}
			}
			catch (FOG.Project.CopyProjectException ex)
			{
				// Copy failures of this type show only their message, as information; any other
				// exception shows its full text as an error.
				base.Context.ShowInfoMessage(ex.Message);
			}
			catch (Exception ex3)
			{
				base.Context.ShowErrorMessage(ex3.ToString());
			}
		}
	}
}
