/*
 * Help menu command whose caption comes from the localized ASSIGN_HELP_COMMAND resource. Its
 * HelpCode property gives the base HelpCommand the code Ae_Emission.
 */
using System.Runtime.InteropServices;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Help
{
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  [ProgId("Fog.HystemExtran.Extension.Help.AssignHelpCommand")]
  [Guid("9d3ab6e5-edb4-49da-8c2b-da72a7f20519")]
  public class AssignHelpCommand: Fog.Extension.Help.HelpCommand
  {
    public AssignHelpCommand()
    {
      // The command name is set before the caption, as in the other help commands here.
      CommandName = "Fog_HystemExtran_Extension_Help_AssignHelpCommand";
      ResetCaptionMessageTooltip();
    }
    
    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Auto, new string[]
      {
        Fog.HystemExtran.Extension.Properties.Resources.ASSIGN_HELP_COMMAND
      });
    }

    protected override FogHelpCodes HelpCode
    {
      get
      {
        return FogHelpCodes.Ae_Emission;
      }
    }
  }
}
