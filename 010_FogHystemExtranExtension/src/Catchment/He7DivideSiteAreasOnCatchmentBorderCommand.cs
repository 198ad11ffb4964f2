/*
 * COM-registered command that passes the whole job of dividing site areas along the catchment
 * borders to the catchment engine's DivideSiteAreasOnCatchmentBorder. It sets only its caption and
 * name. ComVisible with no class interface exposes it to COM through the interfaces it implements.
 * The Guid and ProgId identify it there, so they must not change.
 */
using System.Runtime.InteropServices;
using Fog.HystemExtran.Extension.Properties;
using FogHeInterfaces;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Catchment
{
  /// <summary>
  /// Divides the site areas along the catchment borders; the work is the HystemExtran 7 catchment engine's.
  /// </summary>
  [ProgId("Fog.HystemExtran.Extension.Catchment.He7DivideSiteAreasOnCatchmentBorderCommand")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  [Guid("215082d2-edea-4c4d-946f-15fa520bcd3a")]
  public sealed class He7DivideSiteAreasOnCatchmentBorderCommand: He7CatchmentEngineCommand
  {
    public He7DivideSiteAreasOnCatchmentBorderCommand()
    {
      // One caption from the resources applies to every project type.
      ResetCaptionMessageTooltip();
      // The command name is the ProgId with the dots replaced by underscores.
      CommandName = "Fog_HystemExtran_Extension_Catchment_He7DivideSiteAreasOnCatchmentBorderCommand";
    }

    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Auto, new string[]
      {
        Resources.DIVIDE_SITE_AREAS_ON_CATCHMENT_BORDER_COMMAND_CAPTION
      });
    }

    /// <summary>
    /// The engine arrives as a parameter; this command adds no checks or steps of its own around
    /// the call.
    /// </summary>
    protected override void Run(IHe7CatchmentEngine engine)
    {
      engine.DivideSiteAreasOnCatchmentBorder();
    }
  }
}
