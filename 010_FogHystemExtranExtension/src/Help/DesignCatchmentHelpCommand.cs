/*
 * Help menu command whose caption comes from the DESIGN_CATCHMENT_HELP_COMMAND resource. HelpCode
 * gives the base HelpCommand the code Ae_CatchmentDesign.
 */
using System.Runtime.InteropServices;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Help
{
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  [Guid("b66f1335-64d1-4ed8-9a78-c0421f956b59")]
  [ProgId("Fog.HystemExtran.Extension.Help.DesignCatchmentHelpCommand")]
  public class DesignCatchmentHelpCommand: Fog.Extension.Help.HelpCommand
  {
    public DesignCatchmentHelpCommand()
    {
      CommandName = "Fog_HystemExtran_Extension_Help_DesignCatchmentHelpCommand";
      ResetCaptionMessageTooltip();
    }

    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Auto, new string[]
      {
        Fog.HystemExtran.Extension.Properties.Resources.DESIGN_CATCHMENT_HELP_COMMAND
      });
    }

    protected override FogHelpCodes HelpCode
    {
      // Only this property and the caption set this command apart from the other help commands.
      get
      {
        return FogHelpCodes.Ae_CatchmentDesign;
      }
    }
  }
}
