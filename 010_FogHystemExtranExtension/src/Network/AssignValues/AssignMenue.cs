using System;
using System.Runtime.InteropServices;
using Fog.HystemExtran.Extension.Properties;

namespace Fog.HystemExtran.Extension.Network.AssignValues
{
  /// <summary>
  /// The commands that assign manhole and pipe levels.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Network.AssignValues.AssignMenue")]
  [Guid("d995b5a3-a3eb-40d0-a7d1-75736f7a1825")]
  [ComVisible(true)]
  public class AssignMenue: Fog.Extension.Impl.FogMenu
  {
    public override string Caption 
    {
      get
      {
        return Resources.ASSIGN_VALUES_COMMAND;
      }
    }

    public override string Name
    {
      get
      {
        return "AssignMenue";
      }
    }

    /// <summary>
    /// Items appear in the order added; each BeginGroup starts a separator before the next item.
    /// </summary>
    public AssignMenue()
    {
      AddItem(typeof(TopLevelEqualToTerrainLevelCommand));
      AddItem(typeof(LowestLevelFromTerrainCommand));
      AddItem(typeof(TopLevelFromLowestLevelCommand));
      AddItem(typeof(LowestLevelFromTopLevelCommand));
      AddItem(typeof(ManholeLevelEqualToPipeLevelCommand));
      AddItem(typeof(PipeLevelEqualToManholeLevelCommand));
      BeginGroup();
      AddItem(typeof(Fog.HystemExtran.Extension.Help.AssignHelpCommand));
    }
  }
}
