/*
 * Implements an abstract command that starts a logon through the project repository. It is enabled
 * only while no user is logged on. Each enabled-state query also asks the button manager to
 * resynchronize every button's enabled state.
 */
using Fog.Extension.Properties;
using FOG.Interfaces;

namespace Fog.Extension.Logon
{
    /// <summary>
    /// Summary description for LogonCommand.
    /// </summary>
    public abstract class LogonCommand : Impl.FogMxCommand
    {
        #region Class Constructors

        protected LogonCommand()
        {
            this.ButtonType = FogButtonTypes.Command;
            this.BitmapName = "Fog.Extension.Logon.res.LogonCommand.bmp";
            // No CommandName is assigned here, unlike the sibling commands.
            this.ResetCaptionMessageTooltip();
        }

        #endregion

        #region IFogMxCommand Members

        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.Undefined,
                Resources.LOGON_COMMAND);
        }

        #endregion

        #region ICommandSubTyper Members

        protected override bool IsEnabled()
        {

            // This is a side effect of every enabled-state query; the null check covers a button
            // manager that is not yet created.
            if (this.Extension.ButtonManager != null)
            {
                this.Extension.ButtonManager.SynchronizeButtonsEnableState();
            }

            // base.IsEnabled is not consulted.
            return this.Extension.ConfigurationManager.CurrentUser == null;
        }

        protected override void OnClicked()
        {
            // There is no try/catch here, so any exception from Logon propagates to the caller.
            this.Extension.ProjectRepository.Logon();
        }

        #endregion
    }
}
