/*
 * COM-visible help command for the network topic. It differs from the other help commands only in
 * its caption resource, command name and HelpCode, and HelpCommand does the opening. Its Guid and
 * ProgId are its COM identity.
 */
using System.Runtime.InteropServices;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Help
{
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Help.NetworkHelpCommand")]
  [Guid("9ad4f6ac-c5da-4038-a292-e3faca2c4782")]
  public class NetworkHelpCommand: Fog.Extension.Help.HelpCommand
  {
    public NetworkHelpCommand()
    {
      // The name is the ProgId with dots replaced by underscores.
      CommandName = "Fog_HystemExtran_Extension_Help_NetworkHelpCommand";
      ResetCaptionMessageTooltip();
    }

    public override void ResetCaptionMessageTooltip()
    {
      // One caption for all project types.
      SetCaptionMessageTooltip(ProjectTypes.Auto, new string[]
      {
        Fog.HystemExtran.Extension.Properties.Resources.NETWORK_HELP_COMMAND
      });
    }

    /// <summary>
    /// Opens the network help topic.
    /// </summary>
    protected override FogHelpCodes HelpCode
    {
      get
      {
        return FogHelpCodes.Network;
      }
    }
  }
}
