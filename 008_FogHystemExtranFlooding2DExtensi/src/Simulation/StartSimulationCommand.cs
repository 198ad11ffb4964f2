/*
 * Adds a command that opens the host's parameter-set manager filtered to the 2D simulation
 * parameter set. On click it gets the HystemExtran7 structure from the shared
 * Fog2DStructureContext singleton and wraps its application in an ApplicationContext to reach the
 * main window. It then shows the manager owned by that window. Any failure is shown as the full
 * exception text.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Fog.Extension.Impl;
using CalveNia.HE7Flooding2D;
using Fog.HystemExtran.Flooding2D.Extension.Properties;
using CalveNia.HE7Flooding2D.Structure;
using FOG.Project.Structure;
using FOG.Project.HystemExtran7.Structure;
using FOG.Common;
using FOG.Interfaces;

namespace Fog.HystemExtran.Flooding2D.Extension.Simulation
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("8195777e-da69-490c-bf15-18920243ba9a")]
  [ComVisible(true)]
  [ProgId("Fog.HystemExtran.Flooding2D.Extension.Simulation.StartSimulationCommand")]
  public sealed class StartSimulationCommand : FogMxCommand
  {
    public StartSimulationCommand()
    {
        BitmapName = "Fog.HystemExtran.Flooding2D.Extension.Simulation.res.SimulationStartCommand.bmp";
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
      SetCaptionMessageTooltip(ProjectTypes.Any, Resources.START_SIMULATION_COMMAND);
    }

    /// <summary>
    /// Called when the command is clicked. 
    /// </summary>
    protected override void OnClicked()
    {
      try
      {
        // The structure is fetched on every click rather than kept in a field.
        HystemExtran7Structure hystemStructure = Fog2DStructureContext.Instance.GetHystemExtran7Structure();
        var appContext = new FOG.Common.ApplicationContext(hystemStructure.Application);
        IFogParameterSetManager parameterSetManager = hystemStructure.ParameterSetManager;
        // The host's main window is passed as the owner of the manager dialog.
        IWin32Window win32Window = appContext.ApplicationWnd;
        // The filter sets only the element name and leaves Id null, so no single parameter set is
        // named.
        var itemFilter = new FogItemEditorFilter {ElementName = Flooding2DStructureConstants.Simulation2DParameterSet.ELEMENT_NAME, Id = null};
        parameterSetManager.Show(win32Window, itemFilter);
      }
      catch (Exception ex)
      {
        Context.ShowErrorMessage(ex.ToString());
      }
    }

    #endregion
  }
}
