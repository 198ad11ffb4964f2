/*
 * COM-visible help command that opens the identify and group editing topic. It supplies only a
 * resource caption, a command name and a HelpCode, and the HelpCommand base does the opening. The
 * fixed Guid and ProgId identify it to COM clients.
 */
using System.Runtime.InteropServices;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Help
{
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Help.InfoGroupEditHelpCommand")]
  [Guid("dc6db35c-c68e-485c-88e3-9df62d5093fb")]
  public class InfoGroupEditHelpCommand: Fog.Extension.Help.HelpCommand
  {
    public InfoGroupEditHelpCommand()
    {
      // The name is the ProgId with dots replaced by underscores.
      CommandName = "Fog_HystemExtran_Extension_Help_InfoGroupEditHelpCommand";
      ResetCaptionMessageTooltip();
    }

    public override void ResetCaptionMessageTooltip()
    {
      // The same caption is used for every project type.
      SetCaptionMessageTooltip(ProjectTypes.Auto, new string[]
      {
        Fog.HystemExtran.Extension.Properties.Resources.INFO_GROUP_EDIT_HELP_COMMAND
      });
    }

    /// <summary>
    /// Opens the identify and group editing help topic.
    /// </summary>
    protected override FogHelpCodes HelpCode
    {
      get
      {
        return FogHelpCodes.InfoGroup;
      }
    }
  }
}
