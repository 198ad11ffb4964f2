/*
 * Opens the profile manager for the current project. It is enabled when the project structure
 * contains the longitudinal sections element. If the load fails, it shows an error message box
 * with the common error caption.
 */
using System;
using System.Windows.Forms;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;

namespace Fog.Extension.LongitudinalProfile
{
    public abstract class LoadProfileManagerCommand : FogMxCommand
    {
        public LoadProfileManagerCommand()
        {
            ButtonType = FogButtonTypes.Command;
            BitmapName = "Fog.Extension.LongitudinalProfile.res.LoadProfileManager.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "LongitudinalProfile_LoadProfileManagerCommand";
        }


        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, new[]
                                                           {
                                                               Resources.LOAD_PROFILE_MANAGER_COMMAND,
                                                           });
        }


        protected override void OnClicked()
        {
            try
            {
                // The exception is discarded; the user sees only the fixed ERROR_LOAD_LPM text.
                Extension.ProfileManager.LoadProfileManager();
            }
            catch (Exception)
            {
                Context.ShowMessage(FOG.Common.Properties.Resources.ERROR_LOAD_LPM,
                                    FOG.Common.Properties.Resources.ERROR_CAPTION,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
            }
        }

        protected override bool IsEnabled()
        {
            // Only the presence of the longitudinal sections element is checked; no selection is
            // required.
            return base.IsEnabled() && CurrentProject.Structure[
                StructureConstants.LongitudinalSections.ELEMENT_NAME] != null;
        }
    }
}
