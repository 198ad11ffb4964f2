using System;
using System.Runtime.InteropServices;
using Fog.HystemExtran.Extension.Properties;

namespace Fog.HystemExtran.Extension.Results
{
  /// <summary>
  /// Simulation start and the result commands the results toolbar does not show as buttons; the
  /// older commands that have no current copy are listed by their ProgId.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Results.SimulationAndResultsMenue")]
  [Guid("46872619-0718-4ad7-b37f-9ef36afcfa12")]
  [ComVisible(true)]
  public class SimulationAndResultsMenue: Fog.Extension.Impl.FogMenu
  {
    public override string Caption 
    {
      get
      {
        return Resources.SIMULATION_AND_RESULTS_MENUE_CAPTION;
      }
    }

    public override string Name
    {
      get
      {
        return "SimulationAndResultsMenue";
      }
    }

    /// <summary>
    /// Items appear in the order added; each BeginGroup starts a separator before the next item.
    /// </summary>
    public SimulationAndResultsMenue()
    {
      AddItem("FOG.Extension.Simulation.SimulationStartCommand");
      BeginGroup();
      AddItem(typeof(ResultsManagerCommand));
      AddItem(typeof(ResultsLayersCommand));
      AddItem("FOG.Extension.Results.ResultReportsCommand");
      BeginGroup();
      AddItem("FOG.Extension.TimeManagement.TimeManagementToolbarCommand");
      BeginGroup();
      AddItem("FOG.Extension.Help.SimulationResultsHelpCommand");
    }
  }
}
