/*
 * COM-registered command that passes the whole job of filling catchment areas to the catchment
 * engine's FillCatchmentsWithArea. It sets only its caption and name. The fixed Guid and ProgId
 * are how COM clients find the class, so they must not change.
 */
using System.Runtime.InteropServices;
using Fog.HystemExtran.Extension.Properties;
using FogHeInterfaces;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Catchment
{
  /// <summary>
  /// Fills the parts of the catchments no site area covers; the work is the HystemExtran 7 catchment engine's.
  /// </summary>
  [ProgId("Fog.HystemExtran.Extension.Catchment.He7FillCatchmentsWithAreaCommand")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  [Guid("044d107d-c48a-4986-ac64-c2a180092776")]
  public sealed class He7FillCatchmentsWithAreaCommand: He7CatchmentEngineCommand
  {
    public He7FillCatchmentsWithAreaCommand()
    {
      // One resource caption serves every project type.
      ResetCaptionMessageTooltip();
      // The command name is the ProgId with the dots replaced by underscores.
      CommandName = "Fog_HystemExtran_Extension_Catchment_He7FillCatchmentsWithAreaCommand";
    }

    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Auto, new string[]
      {
        Resources.FILL_CATCHMENT_WITH_AREAS_COMMAND_CAPTION
      });
    }

    /// <summary>
    /// The engine is received as a parameter and the call is made as is, with nothing added before
    /// or after.
    /// </summary>
    protected override void Run(IHe7CatchmentEngine engine)
    {
      engine.FillCatchmentsWithArea();
    }
  }
}
