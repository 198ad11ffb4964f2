/*
 * Implements a button that closes the longitudinal-profile window through the extension's profile
 * manager. The button is enabled only when the base checks pass, a profile manager exists, and the
 * current project's longitudinal-section editor window is visible. If closing throws, the user
 * sees a fixed stop-icon message box, and the exception's own details are not shown.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;
using System.Windows.Forms;
using FOG.Extension.Properties;

namespace FOG.Extension.LongitudinalProfile
{
    /// <summary>
    /// Команда "Закрыть продольный профиль"
    /// </summary>
    [Guid("3E92F5D9-BABF-4601-951C-34D701C93484")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("FOG.Extension.LongitudinalProfile.CloseProfileCommand")]
    public sealed class CloseProfileCommand : FOGMxCommand
    {
        public CloseProfileCommand()
        {
            ButtonType = FogButtonTypes.Button;
            BitmapName = "FOG.Extension.LongitudinalProfile.res.CloseProfile.bmp";

            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "LongitudinalProfile_CloseProfileCommand";
        }

        /// <summary>
        /// Bьґџ юс°эютыхэ т ХБЃ ё юсЁрсюҐърш ёюс√Ґшщ
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Unknown, Resources.CLOSE_PROFILE_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                // Closing is delegated entirely to the profile manager, and any exception it
                // throws is caught below.
                Extension.ProfileManager.CloseProfileWindow();
            }
            catch (Exception)
            {
                Context.ShowMessage(
                    Common.Properties.Resources.ERROR_CANT_CLOSE_LP_WINDOW,
                    Common.Properties.Resources.ERROR_CAPTION,
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        protected override bool IsEnabled()
        {
            // The && chain short-circuits, so ProfileManager is tested for null before the
            // visibility of the editor window is queried.
            return base.IsEnabled() && Extension.ProfileManager != null &&
                CurrentProject.Structure.LongitudinalSections.EditorDockableWindow.IsVisible();
        }
    }
}
