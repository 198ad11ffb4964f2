/*
 * Opens the extension's general options dialog modally. The command is enabled only when an
 * extension exists, its configuration has a current user and the options object is present.
 */
using System.Linq;
using Fog.Extension.Impl;
using FOG.Interfaces;
using Fog.Extension.Properties;

namespace Fog.Extension.ProjectManagement
{
    public abstract class SettingsCommand : FogMxCommand
    {
        public SettingsCommand()
            : base()
        {
            BitmapName = "Fog.Extension.ProjectManagement.res.SettingsCommand.bmp";
            this.ResetCaptionMessageTooltip();
            CommandName = "ProjectManagement_SettingsCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.All, Resources.SETTINGS_COMMAND_CAPTION);
        }

        protected override void OnClicked()
        {
            this.Extension.Options.ShowGeneralDialogAsModal();
        }

        protected override bool IsEnabled()
        {
            // The checks short-circuit left to right, so ConfigurationManager is never read when
            // Extension is null.
            return (this.Extension != null && this.Extension.ConfigurationManager.CurrentUser != null && this.Extension.Options != null);
        }
    }
}
