using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Fog.Extension.Impl;
using CalveNia.HE7Flooding2D.TopologyTools;
using Fog.HystemExtran.Flooding2D.Extension.Properties;
using FOG.Interfaces;

namespace Fog.HystemExtran.Flooding2D.Extension.Model
{
  /// <summary>
  /// COM-visible command with no BitmapName set, so it gets whatever default image the base class
  /// provides.
  /// </summary>
  [Guid("7d7ee973-ee8e-41c1-b7e0-2de9ccd01663")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  [ProgId("Fog.HystemExtran.Flooding2D.Extension.Model.SelectSiteAreasInsideModelBounariesCommand")]
  public sealed class SelectSiteAreasInsideModelBounariesCommand : FogMxCommand
  {
    public SelectSiteAreasInsideModelBounariesCommand()
    {
      ResetCaptionMessageTooltip();
      // Name is derived from the declaring type, so renaming or moving the class changes the
      // command name.
      CommandName = MethodBase.GetCurrentMethod().DeclaringType.FullName.Replace(".", "_");
    }

    #region Overriden Class Methods

    /// <summary>
    /// Makes sure that there are labels (captions), tooltip and messages where there should be. For example
    /// the status bar call these method to aquire the messages.
    /// </summary>
    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Any, Fog.HystemExtran.Flooding2D.Extension.Properties.Resources.SELECT_SITE_AREAS_WITHIN_BOUNDARY_COMMAND);
    }

    /// <summary>
    /// Selection work is delegated to a new toolbox instance per click; failures are reported
    /// through the context error dialog.
    /// </summary>
    protected override void OnClicked()
    {
      try
      {
        var topology = new MyTopologyToolbox();
        topology.SelectSiteAreasInsideModelBoundary();
      }
      catch (Exception ex)
      {
        Context.ShowErrorMessage(ex.ToString());
      }
    }

    #endregion
  }
}
