/*
 * Provides a toolbar command that opens the longitudinal profile options through the extension's
 * profile manager. Any exception from that call is replaced by a modal error box with a fixed
 * message, caption, OK button and error icon.
 */
using System;
using Fog.Extension.Impl;
using FOG.Interfaces;
using Fog.Extension.Properties;
using System.Windows.Forms;

namespace Fog.Extension.LongitudinalProfile
{
    public abstract class OptionProfileCommand : FogMxCommand
    {
        protected OptionProfileCommand()
        {
            ButtonType = FogButtonTypes.Command;
            BitmapName = "Fog.Extension.LongitudinalProfile.res.OptionProfile.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "LongitudinalProfile_OptionProfileCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, Resources.OPTION_PROFILE_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                // IsEnabled is not overridden here, so only the base class decides when this
                // command is available.
                Extension.ProfileManager.ShowProfileOptions();
            }
            catch(Exception)
            {
                Context.ShowMessage(FOG.Common.Properties.Resources.ERROR_OPTION_PROFILE,
                                    FOG.Common.Properties.Resources.ERROR_CAPTION,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
            }
        }
    }
}
