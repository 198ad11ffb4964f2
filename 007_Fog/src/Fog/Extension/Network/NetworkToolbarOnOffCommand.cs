/*
 * Checked-style command associated with the network toolbar's ProgID. It only configures itself in
 * the constructor and overrides no click or enabled logic, so FOGMxCommand decides what a click
 * does and when the button is available.
 */
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Extension.Base;
using FOG.Extension.Properties;
using FOG.Interfaces;

using stdole;

namespace FOG.Extension.Network
{
    [GuidAttribute("C5C26760-EA12-4f3f-B09E-DBD9EF0C8EF6")]
    [ProgId("FOG.Extension.Network.NetworkToolbarOnOffCommand")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public sealed class NetworkToolbarOnOffCommand : FOGMxCommand
    {
        public NetworkToolbarOnOffCommand() : base()
        {
            base.ButtonType = FogButtonTypes.CHECKED_BUTTON;
            // The single ProgID given here is the toolbar this button is tied to for every project
            // type.
            base.SetDockedToolBarProgIDs(ProjectTypes.Any, new string[] {"Fog.HystemExtran.Extension.Network.NetworkToolbar"});
            base.BitmapName = "FOG.Extension.Network.res.NetworkToolbarOnOffCommand.bmp";
            base.ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "Network_NetworkToolbarOnOffCommand";
        }
        
        public override void ResetCaptionMessageTooltip()
        {
            base.SetCaptionMessageTooltip(ProjectTypes.Any,
                                          new string[]
                                              {Resources.NETWORK_TOOLBAR_COMMAND_CAPTION});
        }
    }
}
