/*
 * Builds the catchment menu from command types in AddItem order. The BeginGroup calls split it
 * into five groups: assignment and connection geometry, site and area editing, error and topology
 * checks, rain gauges and calculation, and help.
 */
using System;
using System.Runtime.InteropServices;
using Fog.HystemExtran.Extension.Properties;

namespace Fog.HystemExtran.Extension.Catchment
{
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Catchment.CatchmentMenue")]
  [Guid("2e5bd36e-19cd-41ac-88d1-5e2041ed543e")]
  [ComVisible(true)]
  public class CatchmentMenue: Fog.Extension.Impl.FogMenu
  {
    public override string Caption 
    {
      get
      {
        // The caption is localized, while Name below stays fixed.
        return Resources.CATCHMENT_TOOLBAR;
      }
    }

    public override string Name
    {
      get
      {
        return "CatchmentMenue";
      }
    }

    /// <summary>
    /// Moving an AddItem or BeginGroup call changes the item order or the group boundaries.
    /// </summary>
    public CatchmentMenue()
    {
      AddItem(typeof(AutomaticCatchmentAssignmentCommand));
      AddItem(typeof(ManualCatchmentAssignmentCommand));
      AddItem(typeof(BuildConnectionGeometriesCommand));
      BeginGroup();
      AddItem(typeof(CreateNewHousingEstateCommand));
      AddItem(typeof(He7FillCatchmentsWithAreaCommand));
      AddItem(typeof(He7DivideSiteAreasOnCatchmentBorderCommand));
      BeginGroup();
      AddItem(typeof(CatchmentErrorCheckingCommand));
      AddItem(typeof(StartTopologyCheckingCommand));
      BeginGroup();
      AddItem(typeof(AssignRaingaugeCommand));
      AddItem(typeof(CatchmentCalculationCommand));
      BeginGroup();
      AddItem(typeof(Fog.HystemExtran.Extension.Help.CatchmentHelpCommand));
    }
  }
}
