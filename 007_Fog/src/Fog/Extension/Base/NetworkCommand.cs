/*
 * Defines a COM-visible group button in the standard toolbar's mode group that docks one network
 * toolbar for Standard projects. The constructor sets the button type, group name, bitmap
 * resource, category, caption and command name, in the same order as the other mode commands in
 * this folder.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;
using FOG.Extension.Properties;

namespace FOG.Extension.Base
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("6f72d9a6-3615-48fe-980c-8f72db7528ee")]
    [ProgId("FOG.Extension.Base.NetworkCommand")]
    public sealed class NetworkCommand : FOGMxCommand
    {
        public NetworkCommand()
        {
            base.ButtonType = FogButtonTypes.Group;
            
            base.GroupName = "Standard toolbar - modes";
            
            // Only the Standard project type gets a docked toolbar list here.
            base.SetDockedToolBarProgIDs(ProjectTypes.Standard, new string[] { "Fog.HystemExtran.Extension.Network.NetworkToolbar" });
            
            base.BitmapName = "FOG.Extension.Base.res.NetworkCommand.bmp";
            
            base.ResetCategory();
            
            ResetCaptionMessageTooltip();
            
            m_commandName = "Base_NetworkCommand";
        }
        /// <summary>
        /// Caption, message and tooltip come from one resource string, for Standard projects only.
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            base.SetCaptionMessageTooltip(ProjectTypes.Standard, new string[] { Resources.NETWORK_COMMAND });
        }
    }
}
