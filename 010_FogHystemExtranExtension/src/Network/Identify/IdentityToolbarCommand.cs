using FOG.Interfaces;
using Fog.Extension.Impl;
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Network.Identify
{
    /// <summary>
    /// COM-registered command that opens the identify toolbar; the standard toolbar lists it by
    /// this ProgId.
    /// </summary>
    [ProgId("Fog.HystemExtran.Extension.Network.Identify.IdentityToolbarCommand")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("a3c040fd-82a0-4eaa-bd65-7ac461553cc5")]
    public sealed class IdentityToolbarCommand : FogMxCommand
    {
        public IdentityToolbarCommand()
            : base()
        {
            // Starts a group on the host toolbar that docks the identify toolbar, for every
            // project type.
            ButtonType = FogButtonTypes.GROUPBOXSTART;
            SetDockedToolBarTypes(ProjectTypes.All, new Type[] { typeof(IdentifyToolbar) });
            BitmapName = "Fog.HystemExtran.Extension.Network.Identify.res.IdentityToolbarCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "Fog_HystemExtran_Extension_Network_Identify_IdentityToolbarCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All,
                Properties.Resources.INFO_TOOLBAR_BUTTON_CAPTION,
                Properties.Resources.INFO_TOOLBAR_BUTTON_MESSAGE,
                Properties.Resources.INFO_TOOLBAR_BUTTON_TOOLTIP);
        }
    }
}
