/*
 * COM-visible help command with a simulation caption and command name. Its Guid and ProgId are its
 * COM identity. It does not override HelpCode, so the topic it opens is whatever HelpCommand
 * itself supplies.
 */
using System.Runtime.InteropServices;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Help
{
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Help.SimulationHelpCommand")]
  [Guid("def03e26-8916-4e6b-aaf5-38207ccf3014")]
  public class SimulationHelpCommand: Fog.Extension.Help.HelpCommand
  {
    public SimulationHelpCommand()
    {
      // The name is the ProgId with dots replaced by underscores.
      CommandName = "Fog_HystemExtran_Extension_Help_SimulationHelpCommand";
      ResetCaptionMessageTooltip();
    }

    public override void ResetCaptionMessageTooltip()
    {
      // One caption for every project type.
      SetCaptionMessageTooltip(ProjectTypes.Auto, new string[]
      {
        Fog.HystemExtran.Extension.Properties.Resources.SIMULATION_HELP_COMMAND
      });
    }
  }
}
