using System;
using System.Runtime.InteropServices;
using Fog.HystemExtran.Extension.Properties;

namespace Fog.HystemExtran.Extension.Selection
{
  /// <summary>
  /// The selection commands the selection toolbar does not show as buttons.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Selection.SelectionMenue")]
  [Guid("c45f5323-ccad-4b8f-ac41-f37d69218414")]
  [ComVisible(true)]
  public class SelectionMenue: Fog.Extension.Impl.FogMenu
  {
    public override string Caption 
    {
      get
      {
        return Resources.SELECTION_TOOLBAR;
      }
    }

    public override string Name
    {
      get
      {
        return "SelectionMenue";
      }
    }

    /// <summary>
    /// Items appear in the order added; each BeginGroup starts a separator before the next item.
    /// </summary>
    public SelectionMenue()
    {
      AddItem(typeof(CompleteSelectionCommand));
      AddItem(typeof(SelectionManagerCommand));
      AddItem(typeof(SelectEndPipesAndManholesCommand));
      BeginGroup();
      AddItem(typeof(FindStructureCommand));
      BeginGroup();
      AddItem(typeof(Fog.HystemExtran.Extension.Help.SelectionHelpCommand));
    }
  }
}
