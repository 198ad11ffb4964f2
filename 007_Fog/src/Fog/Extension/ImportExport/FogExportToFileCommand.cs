/*
 * Implements an abstract command that asks the current project's simulation to export the project
 * to a file. ResetCaptionMessageTooltip registers one caption per project type, so Epanet and
 * Mike11 projects get their own wording. On click, control passes to Simulation.Export, and three
 * kinds of failure are mapped to info, warning or error messages.
 */
using System;
using Fog.Extension.Properties;
using FOG.Interfaces;
using FOG.Common.Controls;
using FOG.Common;
using Fog.Extension.Impl;

namespace Fog.Extension.ImportExport
{
    /// <summary>
    /// Summary description for FogExportToFileCommand.
    /// </summary>
    public abstract class FogExportToFileCommand : Impl.FogMxCommand
    {
        #region Class Constructors

        protected FogExportToFileCommand()
        {
            this.BitmapName = "Fog.Extension.ImportExport.res.FOGExportToFileCommand.bmp";
            // The override registers captions for three project types before CommandName is
            // assigned.
            this.ResetCaptionMessageTooltip();
            this.CommandName = "FOGSimulation_FOGExportToFileCommand";
        }

        #endregion

        #region IFogMxCommand Members

        public override void ResetCaptionMessageTooltip()
        {
            // The Undefined entry is set first; the Epanet and Mike11 entries that follow give
            // those project types their own caption.
            this.SetCaptionMessageTooltip(ProjectTypes.Undefined, 
                Resources.EXPORT_TO_FILE_COMMAND);
            this.SetCaptionMessageTooltip(ProjectTypes.Epanet, 
                Resources.EXPORT_TO_INP_FILE_COMMAND_CAPTION);
            this.SetCaptionMessageTooltip(ProjectTypes.Mike11,
                Resources.EXPORT_TO_MEX_FILE_COMMAND_CAPTION);
        }

        #endregion

        #region ICommandSubTyper Members

        protected override void OnClicked()
        {
            try
            {
                // This re-checks what IsEnabled checks, so a click that arrives when no simulation
                // exists does nothing.
                if (CurrentProject.Structure.Simulation != null)
                {
                    CurrentProject.Structure.Simulation.Export(CurrentProject);
                }
            }
            catch (OperationAbortedException)
            {
                // An aborted export counts as a user cancellation and is only an info message.
                this.Context.ShowInfoMessage(FOG.Common.Properties.Resources.USER_CANCELED);
            }
            catch (FogValidationException exception)
            {
                // Validation problems show just the message, because they describe the data rather
                // than a program error.
                this.Context.ShowWarningMessage(exception.Message);
            }
            catch (Exception exception)
            {
                this.Context.ShowErrorMessage(exception.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            // Unlike import, export is not disabled during an edit session.
            return base.IsEnabled() && this.CurrentProject.Structure.Simulation != null;
        }

        #endregion
    }
}
