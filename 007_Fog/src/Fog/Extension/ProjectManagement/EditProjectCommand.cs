/*
 * Passes project editing to the project repository's EditProject and reports failures. A
 * FogValidationException shows its message as a warning, and any other exception shows its full
 * ToString text, stack trace included, as an error.
 */
using FOG.Common.Controls;
using FOG.Interfaces;
using Fog.Extension.Properties;
using Fog.Extension.Impl;

namespace Fog.Extension.ProjectManagement
{
    public abstract class EditProjectCommand : FogMxCommand
    {
        protected EditProjectCommand()
        {
            BitmapName = "Fog.Extension.ProjectManagement.res.EditProjectCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "ProjectManagement_EditProjectCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Unknown,
                                     Resources.EDIT_PROJECT_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                Extension.ProjectRepository.EditProject();
            }
            catch (FogValidationException ex)
            {
                // Validation problems are shown to the user as plain message text rather than with
                // exception details.
                Context.ShowWarningMessage(ex.Message);
            }
            catch (System.Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }

    }
}
