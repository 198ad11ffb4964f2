/*
 * Defines a COM-visible help command for the Flooding 2D extension. The constructor sets the
 * command name and loads caption, message and tooltip from one resource for all project types, and
 * HelpCode selects the help topic used through the HelpCommand base class.
 */
using System;
using System.Runtime.InteropServices;
using Fog.Extension.Impl;
using Fog.Extension.Help;
using FOG.Interfaces;

namespace Fog.HystemExtran.Flooding2D.Extension.Help
{
    [Guid("1f4e572c-7b82-4525-8ccf-afb169d0f598")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Flooding2D.Extension.Help.Flooding2DHelpCommand")]
    [ComVisible(true)]
    public class Flooding2DHelpCommand : HelpCommand
    {
        public Flooding2DHelpCommand()
        {
            CommandName = "Fog_HystemExtran_Flooding2D_Extension_Help_Flooding2DHelpCommand";
            ResetCaptionMessageTooltip();
        }
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, 
                Properties.Resources.FLOODING2D_HELP_COMMAND);
        }

        protected override FogHelpCodes HelpCode => FogHelpCodes.FLOODING_2D_EXTENSION;
    }
}
