/*
 * Opens an existing project through the project repository's parameterless OpenProject.
 * DemoModeUsage.NotNeeds skips the base demo-mode check. The command is enabled only when a
 * current user is set, regardless of base.IsEnabled. A CalveNiaManagementWarningException shows
 * its message as a warning, and any other exception shows its full text as an error.
 */
using FOG.Project.ProjectManagement;
using Fog.Extension.Properties;
using FOG.Interfaces;
using Fog.Extension.Impl;

namespace Fog.Extension.ProjectManagement
{
    public abstract class OpenProjectCommand : FogMxCommand
    {
       
        public OpenProjectCommand()
        {
            BitmapName = "Fog.Extension.ProjectManagement.res.OpenProjectCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "ProjectManagement_OpenProjectCommand";

        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Unknown, Resources.OPEN_PROJECT_COMMAND);
        }

        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            if (demoMode == DemoModeUsage.NotNeeds)
            {
                return;
            }
            base.ValidateDemoMode(demoMode);
        }

        protected override void OnClicked()
        {
            try
            {
                Extension.ProjectRepository.OpenProject();


            }
            catch (CalveNiaManagementWarningException ex)
            {
                Context.ShowWarningMessage(ex.Message);
            }
            catch (System.Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            // Because this is not combined with base.IsEnabled, availability depends only on
            // whether the configuration manager has a current user.
            return Extension.ConfigurationManager.CurrentUser != null;
        }
    }
}
