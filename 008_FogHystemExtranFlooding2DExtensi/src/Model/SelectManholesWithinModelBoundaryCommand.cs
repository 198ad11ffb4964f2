/*
 * Adds a host command that, when clicked, creates a MyTopologyToolbox and asks it to select the
 * manholes inside the model boundary. Any exception is reported through the host's error message.
 * The constructor sets the bitmap resource, the caption texts and a command name taken from the
 * class's full name.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Fog.Extension.Impl;
using CalveNia.HE7Flooding2D.Properties;
using CalveNia.HE7Flooding2D.TopologyTools;
using Fog.HystemExtran.Flooding2D.Extension.Properties;
using FOG.Interfaces;

namespace Fog.HystemExtran.Flooding2D.Extension.Model
{
  [Guid("d0f27d0a-786a-4190-942e-def32dabf677")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  [ProgId("Fog.HystemExtran.Flooding2D.Extension.Model.SelectManholesWithinModelBoundaryCommand")]
  public sealed class SelectManholesWithinModelBoundaryCommand : FogMxCommand
  {
    public SelectManholesWithinModelBoundaryCommand()
    {
      BitmapName = "Fog.HystemExtran.Flooding2D.Extension.Model.res.SelectManholes.bmp";
      ResetCaptionMessageTooltip();
      // The name is the declaring type's full name with dots replaced by underscores, for example
      // Fog_HystemExtran_Flooding2D_Extension_Model_SelectManholesWithinModelBoundaryCommand.
      CommandName = MethodBase.GetCurrentMethod().DeclaringType.FullName.Replace(".", "_");
    }

    #region Overriden Class Methods

    /// <summary>
    /// Makes sure that there are labels (captions), tooltip and messages where there should be. For example
    /// the status bar call these method to aquire the messages.
    /// </summary>
    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Any, Fog.HystemExtran.Flooding2D.Extension.Properties.Resources.SELECT_MANHOLES_WITHIN_BOUNDARY_COMMAND);
    }

    protected override void OnClicked()
    {
      try
      {
        var topology = new MyTopologyToolbox();
        topology.SelectManholesInsideModelBoundary();
      }
      catch (Exception ex)
      {
        // ToString gives the exception type, message and stack trace, not just the message.
        Context.ShowErrorMessage(ex.ToString());
      }
    }

    #endregion
  }
}
