/*
 * Defines a command button that opens the longitudinal profile toolbar docked for all project
 * types. The toolbar is referenced by a literal ProgID. Unlike the other profile commands, its
 * enabled state depends only on whether the extension itself is enabled.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;
using FOG.Extension.Properties;
using FOG.Extension.LongitudinalProfile;

namespace FOG.Extension.LongitudinalProfile
{
    /// <summary>
    /// Кнопка панели инструментов продольного профиля
    /// </summary>
    [Guid("B706C22B-2AAD-4250-AF09-CEECBE8AAE36")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("FOG.Extension.LongitudinalProfile.LongitudinalProfileToolbarCommand")]
    public class LongitudinalProfileToolbarCommand : FOGMxCommand
    {
        public LongitudinalProfileToolbarCommand()
        {
            ButtonType = FogButtonTypes.Command;
            // The toolbar is identified by a literal ProgID string here, not by a shared constant,
            // so the two must be kept in step by hand.
            SetDockedToolBarProgIDs(ProjectTypes.Unknown, 
                "FOG.Extension.LongitudinalProfile.LongitudinalToolbar");
            BitmapName = "FOG.Extension.LongitudinalProfile.res.LongitudinalProfileToolbarCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "FOG_Extension_LongitudinalProfile_LongitudinalProfileToolbarCommand";
        }

        /// <summary>
        /// Bьґџ юс°эютыхэ т ХБЃ ё юсЁрсюҐърш ёюс√Ґшщ
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Unknown, 
                Resources.LP_TOOLBAR_COMMAND_CAPTION);
        }

        protected override bool IsEnabled()
        {
            // Skips base.IsEnabled() entirely, so none of the base checks apply and only the
            // extension's Enabled flag matters.
            return Extension.Enabled;
        }
    }
}
