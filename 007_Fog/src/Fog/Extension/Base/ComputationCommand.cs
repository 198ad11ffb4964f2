/*
 * Defines a COM-visible group button in the standard toolbar's mode group. The constructor docks
 * two toolbars for Standard projects, sets a separate one-item list through
 * SetHystemExtranDockedToolBarProgIDs, and then sets the bitmap, category, caption and command
 * name.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;
using FOG.Extension.Properties;

namespace FOG.Extension.Base
{
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Base.ComputationCommand")]
    [ComVisible(true)]
    [Guid("97cc9393-266b-400f-9f94-f5ba0c28894f")]
    public sealed class ComputationCommand : FOGMxCommand
    {
        public ComputationCommand()
        {
            base.ButtonType = FogButtonTypes.Group;
            
            base.GroupName = "Standard toolbar - modes";
            
            // Standard projects dock the computation toolbar together with the time management
            // toolbar.
            base.SetDockedToolBarProgIDs(ProjectTypes.Standard, new string[] { "FOG.Extension.Simulation.ComputationToolbar", "FOG.Extension.TimeManagement.TimeManagementToolbar" });

            // This separate list contains only the computation toolbar.
            base.SetHystemExtranDockedToolBarProgIDs(new string[] { "FOG.Extension.Simulation.ComputationToolbar" });

            base.BitmapName = "FOG.Extension.Base.res.ComputationCommand.bmp";
            
            base.ResetCategory();
            
            ResetCaptionMessageTooltip();
            
            m_commandName = "Base_ComputationCommand";
        }
        /// <summary>
        /// Only the Standard project type gets a caption here.
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            base.SetCaptionMessageTooltip(ProjectTypes.Standard, new string[] { Resources.COMPUTATION_COMMAND });
        }
    }
}
