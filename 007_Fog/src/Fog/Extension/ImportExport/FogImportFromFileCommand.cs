/*
 * Implements an abstract command that asks the current project's simulation to import data from a
 * file into the project. Captions are registered per project type, so Epanet and Mike11 projects
 * get their own wording. On click, control passes to Simulation.Import. Aborts, import/export
 * failures and other exceptions are each reported differently. The command is disabled while the
 * current project is being edited.
 */
using System;
using Fog.Extension.Properties;
using FOG.Interfaces;
using FOG.Common;
using Fog.Extension.Impl;
using FOG.Project.ExportImport;

namespace Fog.Extension.ImportExport
{
    /// <summary>
    /// Summary description for FogImportFromFileCommand.
    /// </summary>
    public abstract class FogImportFromFileCommand : Impl.FogMxCommand
    {
        #region Class Constructors

        protected FogImportFromFileCommand()
        {
            // The bitmap resource and command name are spelled "Impor" rather than "Import"; they
            // must match the embedded resource and any registered command name exactly.
            this.BitmapName = "Fog.Extension.ImportExport.res.FOGImporFromFileCommand.bmp";
            this.ResetCaptionMessageTooltip();
            this.CommandName = "FOGSimulation_FOGImporFromFileCommand";
        }

        #endregion

        #region IFogMxCommand Members

        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.Undefined,
                Resources.IMPORT_FROM_FILE_COMMAND_CAPTION);
            this.SetCaptionMessageTooltip(ProjectTypes.Epanet,
                Resources.IMPORT_FROM_INP_FILE_COMMAND_CAPTION);
            this.SetCaptionMessageTooltip(ProjectTypes.Mike11,
                Resources.IMPORT_FROM_MEX_FILE_COMMAND_CAPTION);
        }

        #endregion

        #region ICommandSubTyper Members

        protected override void OnClicked()
        {
            try
            {
                if (CurrentProject.Structure.Simulation != null)
                {
                    // Does nothing when no simulation exists, even if the click bypassed
                    // IsEnabled.
                    CurrentProject.Structure.Simulation.Import(CurrentProject);
                }
            }
            catch (OperationAbortedException)
            {
                // An aborted import is reported as an info-level cancellation, not as an error.
                this.Context.ShowInfoMessage(FOG.Common.Properties.Resources.USER_CANCELED);
            }
            catch (FogExportImportException exception)
            {
                // Joins the outer and inner messages with ". "; for example, outer "Import failed"
                // and inner "File missing" produce "Import failed. File missing".
                this.Context.ShowErrorMessage(exception.Message + ". " + exception.InnerException.Message);
            }
            catch (Exception exception)
            {
                this.Context.ShowErrorMessage(exception.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            // All three conditions must hold. base.IsEnabled is evaluated first and short-circuits
            // the rest.
            return base.IsEnabled() && this.CurrentProject.Structure.Simulation != null && 
                !this.Extension.Editor.IsEditingCurrentProject;
        }

        #endregion
    }
}
