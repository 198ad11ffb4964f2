/*
 * Creates a new project through the project repository. It overrides demo-mode validation so that
 * DemoModeUsage.NotNeeds passes without the base check. It is enabled whenever a current user is
 * configured, without consulting base.IsEnabled. A UserCanceledException is swallowed silently, a
 * CalveNiaManagementWarningException becomes a warning, and any other exception is shown in full
 * as an error.
 */
using FOG.Common;
using FOG.Project.ProjectManagement;
using Fog.Extension.Properties;
using FOG.Interfaces;
using Fog.Extension.Impl;

namespace Fog.Extension.ProjectManagement
{
    public abstract class NewProjectCommand : FogMxCommand
    {
        public NewProjectCommand()
        {
            BitmapName = "Fog.Extension.ProjectManagement.res.NewProjectCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "ProjectManagement_NewProjectCommand";

        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Unknown, Resources.NEW_PROJECT_COMMAND);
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
            
                // A cancellation raised as UserCanceledException ends quietly, because its catch
                // block below is empty.
                Extension.ProjectRepository.CreateNewProject();
           
            }
            catch (UserCanceledException)
            {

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
            return Extension.ConfigurationManager.CurrentUser != null;
        }
    }
}
