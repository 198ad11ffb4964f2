/*
 * Copies the current project through the project repository and then offers to open the copy.
 * CopyProject returns the copy's directory through an out parameter. If that directory is null or
 * empty, no question is asked; otherwise a Yes/No question appears, and Yes loads the project from
 * that directory and opens it. A CopyProjectException is shown as information with its message,
 * while any other exception is shown as an error with its full ToString text.
 */
using System.Windows.Forms;
using FOG.Common;
using Fog.Extension.Properties;
using FOG.Interfaces;
using Fog.Extension.Impl;

namespace Fog.Extension.ProjectManagement
{
    public abstract class CopyProjectCommand : FogMxCommand
    {
        public CopyProjectCommand()
        {
            BitmapName = "Fog.Extension.ProjectManagement.res.CopyProjectCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "ProjectManagement_CopyProjectCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Unknown,
                                     Resources.COPY_PROJECT_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                ICalveNia project = Extension.ProjectRepository.CurrentProject;
                string openProjectDirectory;

                Extension.ProjectRepository.CopyProject(project, out openProjectDirectory);

                // A null or empty directory skips the prompt, so the command ends without opening
                // anything.
                if (!string.IsNullOrEmpty(openProjectDirectory))
                {
                    DialogResult result = CommonUtils.ShowMessage(
                            Context.ApplicationWnd,
                        FOG.Common.Properties.Resources.DO_YOU_WANT_TO_OPEN_PROJECT,
                        FOG.Common.Properties.Resources.QUESTION_CAPTION, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);

                    if (result == DialogResult.Yes)
                    {
                        ICalveNia currentProject = Extension.ProjectRepository.GetProject(openProjectDirectory);
                        Extension.ProjectRepository.OpenProject(currentProject);
                    }
                }
            }
            catch (FOG.Project.CopyProjectException exception)
            {
                Context.ShowInfoMessage(exception.Message);
            }
            catch (System.Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }
    }
}
