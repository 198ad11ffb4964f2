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
  /// COM-visible command that runs the topology check; its Guid and ProgId must stay stable for
  /// registration.
  /// </summary>
  [Guid("7ef04f49-71e7-4d4a-a648-e16325e201fd")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  [ProgId("Fog.HystemExtran.Flooding2D.Extension.Model.ValidateGeometriesCommand")]
  public sealed class ValidateGeometriesCommand : FogMxCommand
  {
    public ValidateGeometriesCommand()
    {
        BitmapName = "Fog.HystemExtran.Flooding2D.Extension.Model.res.TopologyCheck2.bmp";
      ResetCaptionMessageTooltip();
      CommandName = MethodBase.GetCurrentMethod().DeclaringType.FullName.Replace(".", "_");
    }

    #region Overriden Class Methods

    /// <summary>
    /// Makes sure that there are labels (captions), tooltip and messages where there should be. For example
    /// the status bar call these method to aquire the messages.
    /// </summary>
    public override void ResetCaptionMessageTooltip()
    {
        SetCaptionMessageTooltip(ProjectTypes.Any, Resources.VALIDATE_TOPOLOGY_COMMAND_2);
    }

    /// <summary>
    /// Called when the command is clicked. 
    /// </summary>
    protected override void OnClicked()
    {
      try
      {
        // A fresh identifier is created per click, so no check state carries over between runs.
        IncorrectTopologyIdentifier identifier = new IncorrectTopologyIdentifier();
        identifier.Check();
      }
      catch (Exception ex)
      {
        Context.ShowErrorMessage(ex.ToString());
      }
    }

    #endregion
  }
}
