/*
 * COM-visible help command for the tools topic. It sets a resource caption, a command name and the
 * Tools HelpCode, and HelpCommand does the opening. The fixed Guid and ProgId identify the class
 * to COM clients.
 */
using System.Runtime.InteropServices;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Help
{
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Help.ToolsHelpCommand")]
  [Guid("7b26575b-f8e5-4c5f-8310-80b61bb6d325")]
  public class ToolsHelpCommand: Fog.Extension.Help.HelpCommand
  {
    public ToolsHelpCommand()
    {
      // The name is the ProgId with dots replaced by underscores.
      CommandName = "Fog_HystemExtran_Extension_Help_ToolsHelpCommand";
      ResetCaptionMessageTooltip();
    }

    public override void ResetCaptionMessageTooltip()
    {
      // The caption applies to all project types.
      SetCaptionMessageTooltip(ProjectTypes.Auto, new string[]
      {
        Fog.HystemExtran.Extension.Properties.Resources.TOOLS_HELP_COMMAND
      });
    }

    /// <summary>
    /// Opens the tools help topic.
    /// </summary>
    protected override FogHelpCodes HelpCode
    {
      get
      {
        return FogHelpCodes.Tools;
      }
    }
  }
}
