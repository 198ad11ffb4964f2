/*
 * Provides a toolbar command that loads the current map selection into the longitudinal profile.
 * It shows a wait cursor during the load and a fixed error message on any failure. The command is
 * enabled only when the project has a manholes element and that element has a selection.
 */
using System;
using System.Windows.Forms;
using Fog.Extension.Impl;
using FOG.Interfaces;
using Fog.Extension.Properties;
using FOG.Common;

namespace Fog.Extension.LongitudinalProfile
{
    public abstract class LoadToProfileCommand : FogMxCommand
    {
        protected LoadToProfileCommand()
        {
            ButtonType = FogButtonTypes.Command;
            BitmapName = "Fog.Extension.LongitudinalProfile.res.LoadToProfile.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "LongitudinalProfile_LoadToProfileCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, Resources.LOAD_TO_PROFILE_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                // The inner finally puts the default cursor back before the outer catch shows the
                // error dialog, so the dialog never appears under the wait cursor.
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    Extension.ProfileManager.LoadMapSelectionToProfile();
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            catch(Exception)
            {
                // The exception details are dropped; the user sees only the generic
                // load-to-profile error text.
                Context.ShowErrorMessage(FOG.Common.Properties.Resources.ERROR_CANT_LOAD_TO_LP);
            }
        }

        protected override bool IsEnabled()
        {
            if(base.IsEnabled())
            {
                // If the structure has no manholes element this is null, and the null check keeps
                // the command disabled instead of throwing.
                IFogElement collector = CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                return (collector != null) && collector.IsExistSelection;
            }
            return false;
        }
    }
}
