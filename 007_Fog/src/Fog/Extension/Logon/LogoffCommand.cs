/*
 * Implements an abstract command that logs the current user off through the extension's project
 * repository. It is a plain Command button, and it is enabled whenever someone is logged on. It
 * skips base demo-mode handling and base enabling rules entirely.
 */
using System;
using Fog.Extension.Properties;
using FOG.Interfaces;
using FOG.Common;

namespace Fog.Extension.Logon
{
    /// <summary>
    /// Summary description for LogoffCommand.
    /// </summary>

    public abstract class LogoffCommand : Impl.FogMxCommand
    {
        #region Class Constructors

        protected LogoffCommand()
        {
            this.ButtonType = FogButtonTypes.Command;
            this.BitmapName = "Fog.Extension.Logon.res.LogoffCommand.bmp";
            this.ResetCaptionMessageTooltip();
            this.CommandName = "Logon_LogoffCommand";
        }

        #endregion

        #region IFogMxCommand Members

        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.Undefined,
                Resources.LOGOFF_COMMAND);
        }

        /// <summary>
        /// The body is empty and does not call base, so none of the base class's demo-mode handling
        /// applies to this command.
        /// </summary>
        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            //ignoring the user settings of demo mode
        }

        #endregion

        #region ICommandSubTyper Members

        protected override void OnClicked()
        {
            try
            {
                // Only UnauthorizedAccessException is caught and shown as a warning; any other
                // exception from Logoff propagates to the caller.
                this.Extension.ProjectRepository.Logoff();
            }
            catch (System.UnauthorizedAccessException exception)
            {
                this.Context.ShowWarningMessage(exception.Message);
            }
        }

        protected override bool IsEnabled()
        {
            // base.IsEnabled is not consulted, so the only condition is a logged-on user; this is
            // the exact opposite of LogonCommand's condition.
            return this.Extension.ConfigurationManager.CurrentUser != null;
        }

        #endregion
    }
}
