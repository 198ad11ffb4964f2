/*
 * Help menu command for network design. The DESIGN_NETWORK_HELP_COMMAND resource supplies the
 * caption, and HelpCode returns He_DesignNetwork to the base HelpCommand.
 */
using System.Runtime.InteropServices;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Help
{
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Help.DesignNetworkHelpCommand")]
  [Guid("5bb62129-0fb3-4cef-a542-fa41603c6f01")]
  public class DesignNetworkHelpCommand: Fog.Extension.Help.HelpCommand
  {
    public DesignNetworkHelpCommand()
    {
      CommandName = "Fog_HystemExtran_Extension_Help_DesignNetworkHelpCommand";
      ResetCaptionMessageTooltip();
    }

    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Auto, new string[]
      {
        Fog.HystemExtran.Extension.Properties.Resources.DESIGN_NETWORK_HELP_COMMAND
      });
    }

    protected override FogHelpCodes HelpCode
    {
      // Only this property and the caption set this command apart from the other help commands.
      get
      {
        return FogHelpCodes.He_DesignNetwork;
      }
    }
  }
}
