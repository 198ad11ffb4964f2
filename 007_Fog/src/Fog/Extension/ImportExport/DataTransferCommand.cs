/*
 * Implements an abstract toolbar command that opens the current project's data transfer dialog.
 * The constructor sets the bitmap resource, the caption and the command name. The click handler
 * hands control to the project's DataTransferer and turns any failure into a message box. The
 * enabled check requires a simulation and no open edit session on the current project.
 */
using System;
using Fog.Extension.Properties;
using FOG.Interfaces;
using FOG.Common;

namespace Fog.Extension.ImportExport
{
    /// <summary>
    /// Summary description for DataTransferCommand.
    /// </summary>
    public abstract class DataTransferCommand : Impl.FogMxCommand
    {
        #region Class Constants

        public const string PROG_ID = "FOG.Extension.ImportExport.DataTransferCommand";
        public const string GUID = "d04a8e89-4665-4073-85f5-7b1b767707e8";

        #endregion 

        #region Class Constructors

        protected DataTransferCommand()
        {
            this.BitmapName = "Fog.Extension.ImportExport.res.DataTransferCommand.bmp";
            // This virtual call runs the most derived override, before any subclass constructor
            // body, so an override must not rely on subclass fields.
            this.ResetCaptionMessageTooltip();
            this.CommandName = "Base_DataTransferCommand";
        }

        #endregion

        #region IFogMxCommand Members

        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.Undefined, 
                Resources.DATA_TRANSFER_COMMAND_CAPTION);
        }

        #endregion

        #region ICommandSubTyper Members

        protected override void OnClicked()
        {
            try
            {
                CurrentProject.DataTransferer.ShowDataTransferDialog();
            }
            catch (UserCanceledException)
            {
                // A cancellation is shown as a warning with the shared canned text, not the
                // exception's own message.
                this.Context.ShowWarningMessage(FOG.Common.Properties.Resources.USER_CANCELED);
            }
            catch (Exception exception)
            {
                // ToString includes the exception type and stack trace, so unexpected failures are
                // shown in full.
                this.Context.ShowErrorMessage(exception.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            // base.IsEnabled is evaluated first and short-circuits the rest; the editing check
            // keeps the dialog unavailable during an edit session.
            return base.IsEnabled() && 
                this.CurrentProject.Structure.Simulation != null && !this.Extension.Editor.IsEditingCurrentProject;
        }

        #endregion
    }
}
