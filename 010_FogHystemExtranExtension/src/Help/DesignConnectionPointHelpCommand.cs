/*
 * Help menu command for connection-point design. The DESIGN_CONNECTION_POINTS_HELP_COMMAND
 * resource supplies the caption, and HelpCode returns Ae_ConnectionPointsDesign to the base
 * HelpCommand.
 */
using System.Runtime.InteropServices;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Help
{
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  [ProgId("Fog.HystemExtran.Extension.Help.DesignConnectionPointHelpCommand")]
  [Guid("276966ee-42cf-4d32-8160-c22f89602c1f")]
  public class DesignConnectionPointHelpCommand: Fog.Extension.Help.HelpCommand
  {
    public DesignConnectionPointHelpCommand()
    {
      CommandName = "Fog_HystemExtran_Extension_Help_DesignConnectionPointHelpCommand";
      ResetCaptionMessageTooltip();
    }

    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Auto, new string[]
      {
        Fog.HystemExtran.Extension.Properties.Resources.DESIGN_CONNECTION_POINTS_HELP_COMMAND
      });
    }

    protected override FogHelpCodes HelpCode
    {
      // Only this property and the caption set this command apart from the other help commands.
      get
      {
        return FogHelpCodes.Ae_ConnectionPointsDesign;
      }
    }
  }
}
