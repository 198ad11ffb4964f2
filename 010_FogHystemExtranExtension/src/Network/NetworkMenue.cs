using System;
using System.Runtime.InteropServices;
using Fog.HystemExtran.Extension.Properties;

namespace Fog.HystemExtran.Extension.Network
{
  /// <summary>
  /// The network commands the network toolbar does not show as buttons: data editors, network
  /// corrections, level interpolation, checks and help.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Network.NetworkMenue")]
  [Guid("0b037010-c735-4d58-87ab-7378db0589d4")]
  [ComVisible(true)]
  public class NetworkMenue: Fog.Extension.Impl.FogMenu
  {
    public override string Caption 
    {
      get
      {
        return Resources.NETWORK_TOOLBAR;
      }
    }

    public override string Name
    {
      get
      {
        return "NetworkMenue";
      }
    }

    /// <summary>
    /// Items appear in the order added; each BeginGroup starts a separator before the next item.
    /// </summary>
    public NetworkMenue()
    {
      AddItem(typeof(TabularDataEditorCommand));
      AddItem(typeof(TimeSeriesCommand));
      AddItem(typeof(CrossingSectionEditorCommand));
      BeginGroup();
      AddItem(typeof(Design.SnappingPipeToManholeCommand));
      AddItem(typeof(Design.RecalculateSlopeCommand));
      AddItem(typeof(Design.CreateMissingManholesCommand));
      BeginGroup();
      AddItem(typeof(Interpolate.PipeInvertLevelCommand));
      AddItem(typeof(Interpolate.TopLevelOfManholesCommand));
      AddItem(typeof(Interpolate.LowestLevelOfManholesCommand));
      AddItem(typeof(Interpolate.PipeTopLevelCommand));
      AddItem(typeof(Interpolate.UndoManholeLevelsCommand));
      AddItem(typeof(Interpolate.UndoPipeLevelsCommand));
      BeginGroup();
      AddItem(typeof(Design.NetworkErrorCheckingCommand));
      AddItem(typeof(NetworkStatisticsCommand));
      BeginGroup();
      AddItem(typeof(Fog.HystemExtran.Extension.Help.NetworkHelpCommand));
      AddItem(typeof(Fog.HystemExtran.Extension.Help.DesignNetworkHelpCommand));
    }
  }
}
