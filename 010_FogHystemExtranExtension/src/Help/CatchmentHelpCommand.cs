/*
 * Help command listed last in the catchment menu. The localized CATCHMENT_HELP_COMMAND resource
 * supplies its caption, and HelpCode returns He_DesignCatchment for the base HelpCommand.
 */
using System.Runtime.InteropServices;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Help
{
  [ComVisible(true)]
  [ProgId("Fog.HystemExtran.Extension.Help.CatchmentHelpCommand")]
  [Guid("0bc2f49a-4205-45f3-96ed-afc923f3c09b")]
  [ClassInterface(ClassInterfaceType.None)]
  public class CatchmentHelpCommand: Fog.Extension.Help.HelpCommand
  {
    public CatchmentHelpCommand()
    {
      CommandName = "Fog_HystemExtran_Extension_Help_CatchmentHelpCommand";
      ResetCaptionMessageTooltip();
    }

    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Auto, new string[]
      {
        Fog.HystemExtran.Extension.Properties.Resources.CATCHMENT_HELP_COMMAND
      });
    }

    protected override FogHelpCodes HelpCode
    {
      // Changing this value changes the help code the catchment menu entry passes on.
      get
      {
        return FogHelpCodes.He_DesignCatchment;
      }
    }
  }
}
