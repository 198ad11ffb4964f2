/*
 * Cuts the current project through the project repository, offered only when a feature layer holds
 * a selection. On click it remembers the current project and asks the repository to cut it. If the
 * cut fails, or succeeds but leaves no project open, it reopens the remembered project. Aborted
 * operations become info messages, project-management errors become warnings, and anything else
 * shows the full exception text as an error.
 */
using System;
using System.Linq;
using FOG.Common;
using Fog.Extension.Impl;
using FOG.Interfaces;
using FOG.Project.ProjectManagement;
using Fog.Extension.Properties;

namespace Fog.Extension.ProjectManagement
{
    public abstract class CutProjectCommand : FogMxCommand
    {
        public CutProjectCommand()
        {
            BitmapName = "Fog.Extension.ProjectManagement.res.CutProjectCommand.bmp";
            this.ResetCaptionMessageTooltip();
            CommandName = "ProjectManagement_CutProjectCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.All, Resources.CUT_PROJECT_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                // Captured before the cut because the cut can leave CurrentProject null, and this
                // reference is what gets reopened afterwards.
                ICalveNia current_project=this.Extension.ProjectRepository.CurrentProject;
                if (!this.Extension.ProjectRepository.CutProject(current_project))
                {
                    this.Context.ShowWarningMessage(FOG.Common.Properties.Resources.ERROR_CANT_CUT_PROJECT);
                    // Runs after the warning, so the user still ends up with the project open.
                    Extension.ProjectRepository.OpenProject(current_project); // Still reopen project
                }
                else if (this.Extension.ProjectRepository.CurrentProject == null && current_project != null)
                {  // Reopen the opened project if not yet (cut teminated without saving action of both data and map)
                    Extension.ProjectRepository.OpenProject(current_project); 
                }
            }
            catch (OperationAbortedException e)
            {
                this.Context.ShowInfoMessage(e.Message);
            }
            catch (CalveNiaManagementException e)
            {
                this.Context.ShowWarningMessage(e.Message);
            }
            catch (Exception e)
            {
                this.Context.ShowErrorMessage(e.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            IFogStructure current_structure = this.CurrentProjectStructure;
            if (base.IsEnabled() && current_structure != null)
            {
                try
                {
                    // Keeps elements flagged as feature layers and drops those whose ESRI layer is
                    // null, so HasNotEmptySelection is never called on null.
                    var project_selected_feature_layers = from element in current_structure.Elements.Where(element => element.IsFeatureLayer)
                                                          select new {element, layer = element.ESRIFeatureLayer} into e
                                                          where e.layer != null
                                                          select e.layer;

                    // Any stops at the first layer with a selection.
                    return project_selected_feature_layers.Any(layer => layer.HasNotEmptySelection());
                }
                catch(Exception )
                {}
            }
            // Also reached when inspecting the layers throws, since the empty catch swallows it
            // and leaves the command disabled.
            return false;
        }

        
    }
}
