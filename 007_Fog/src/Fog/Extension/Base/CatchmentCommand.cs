/*
 * Defines a COM-visible group button for the mode buttons of the standard toolbar. The constructor
 * sets the button type, group name, bitmap resource and command name, and for each project type
 * which toolbar ProgIDs are docked and which caption is shown. Standard projects get one toolbar
 * and caption, haspc projects a different toolbar and caption.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;
using FOG.Extension.Properties;

namespace FOG.Extension.Base
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("a511085b-7789-49ca-ba8b-0ece59c2fede")]
    [ProgId("FOG.Extension.Base.CatchmentCommand")]
    public sealed class CatchmentCommand : FOGMxCommand
    {
        public CatchmentCommand()
        {
            base.ButtonType = FogButtonTypes.Group;
            
            base.GroupName = "Standard toolbar - modes";
            
            // Each project type gets its own docked toolbar list; types not set here get no list
            // from this class.
            base.SetDockedToolBarProgIDs(ProjectTypes.Standard, new string[] { "Fog.HystemExtran.Extension.Catchment.CatchmentToolbar" });
            base.SetDockedToolBarProgIDs(ProjectTypes.haspc, new string[] { "FOG.Extension.Catchment.FOGEpanetDemandToolbar" });
            
            base.BitmapName = "FOG.Extension.Base.res.CatchmentCommand.bmp";
            
            base.ResetCategory();
            
            // The override below is called from the constructor, so captions are set before
            // m_commandName is assigned.
            ResetCaptionMessageTooltip();
            
            m_commandName = "Base_CatchmentCommand";
        }
        /// <summary>
        /// Standard and haspc projects get different captions, matching the two docked toolbar
        /// lists set in the constructor.
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            base.SetCaptionMessageTooltip(ProjectTypes.Standard, new string[] { Resources.CATCHMENT_MODE_CAPTION });
            base.SetCaptionMessageTooltip(ProjectTypes.haspc, new string[] { Resources.DEMAND_MODE_CAPTION });
        }
    }
}
