/*
 * Defines a COM-visible host menu that adds the segment and ground class editor command and the
 * start simulation command. It has a localized caption and a fixed internal name.
 */
using System.Runtime.InteropServices;
using Fog.Extension.Impl;
using CalveNia.HE7Flooding2D.Properties;

namespace Fog.HystemExtran.Flooding2D.Extension.Simulation
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("9a1d3e8b-cfc3-42ce-92e8-a675953ce56f")]
  [ComVisible(true)]
  [ProgId("Fog.HystemExtran.Flooding2D.Extension.Simulation.SimulationMenu")]
  public sealed class SimulationMenu : FogMenu
  {
    public SimulationMenu()
    {
        AddItem(typeof(EditSegmentAndGroundClassesCommand));
        AddItem(typeof(StartSimulationCommand));
    }

    #region Overriden Class Methods

    public override string Caption
    {
      get
      {
        return Resources.SIMULATION_MENU;
      }
    }

    public override string Name
    {
      get
      {
        // This is a fixed, unlocalized identifier, unlike Caption, which comes from the resources.
        return "Flooding2D_SimulationMenu";
      }
    }

    #endregion
  }
}
