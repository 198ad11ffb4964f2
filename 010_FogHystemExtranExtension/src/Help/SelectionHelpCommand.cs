/*
 * COM-visible help command for the selection topic. It sets only a resource caption, a command
 * name and the Selection HelpCode, and leaves opening the topic to HelpCommand. The Guid and
 * ProgId identify it to COM.
 */
using System.Runtime.InteropServices;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Help
{
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Help.SelectionHelpCommand")]
  [Guid("01c601d0-b0a5-448a-904c-75097735d32a")]
  public class SelectionHelpCommand: Fog.Extension.Help.HelpCommand
  {
    public SelectionHelpCommand()
    {
      // The name is the ProgId with dots replaced by underscores.
      CommandName = "Fog_HystemExtran_Extension_Help_SelectionHelpCommand";
      ResetCaptionMessageTooltip();
    }

    public override void ResetCaptionMessageTooltip()
    {
      // One caption for all project types.
      SetCaptionMessageTooltip(ProjectTypes.Auto, new string[]
      {
        Fog.HystemExtran.Extension.Properties.Resources.SELECTION_HELP_COMMAND
      });
    }

    /// <summary>
    /// Opens the selection help topic.
    /// </summary>
    protected override FogHelpCodes HelpCode
    {
      get
      {
        return FogHelpCodes.Selection;
      }
    }
  }
}
