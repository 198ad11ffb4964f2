/*
 * Loads the profile manager using the current map selection. It is enabled only when the project
 * has both manholes and longitudinal sections and some manholes are selected. On failure it shows
 * the common load error followed by the exception message.
 */
using System;
using Fog.Extension.Impl;
using FOG.Interfaces;
using FOG.Project;
using Resources = FOG.Common.Properties.Resources;

namespace Fog.Extension.LongitudinalProfile
{
    public abstract class LoadToProfileManagerCommand : FogMxCommand
    {
        protected LoadToProfileManagerCommand()
        {
            ButtonType = FogButtonTypes.Command;
            BitmapName = "Fog.Extension.LongitudinalProfile.res.LoadToProfileManager.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "LongitudinalProfile_LoadToProfileManagerCommand";
        }


        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, new[]
                                                           {
                                                               Fog.Extension.Properties.Resources.LOAD_TO_PROFILE_MANAGER_COMMAND,
                                                           });
        }


        protected override void OnClicked()
        {
            try
            {
                Extension.ProfileManager.LoadProfileManagerWithMapSelection();
            }
            catch (Exception ex)
            {
                // The fixed text and the exception message are joined with a line break.
                Context.ShowErrorMessage(Resources.ERROR_LOAD_LPM + Environment.NewLine + ex.Message);
            }
        }

        protected override bool IsEnabled()
        {
            if (base.IsEnabled())
            {
                IFogElement manholes = CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement longitudinalProfileLayer =
                    CurrentProject.Structure[StructureConstants.LongitudinalSections.ELEMENT_NAME];

                // Both elements must exist; the result then depends on the manhole selection
                // alone.
                if (manholes != null && longitudinalProfileLayer != null)
                {
                    return manholes.IsExistSelection;
                }
            }
            return false;
        }
    }
}
