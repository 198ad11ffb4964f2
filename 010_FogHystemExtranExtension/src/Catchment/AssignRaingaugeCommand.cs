/*
 * Menu command that asks the project's catchment engine to assign rain gauges. It is enabled only
 * when the current project type is Project and that project's workspace is in edit state. A click
 * does nothing when the structure has no catchment.
 */
using System;
using System.Runtime.InteropServices;
using Fog.HystemExtran.Extension.Properties;
using FogHeInterfaces;
using FOG.Interfaces;
using FOG.Project.DorneTia;

namespace Fog.HystemExtran.Extension.Catchment
{
  /// <summary>
  /// Befehl für die Zuordnung einer Gauges.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Catchment.AssignRaingaugeCommand")]
  [Guid("5ef7e4db-0ee7-47c2-8594-4d163bc702d9")]
  [ComVisible(true)]
  public sealed class AssignRaingaugeCommand: Fog.Extension.Impl.FogMxCommand
  {
    public AssignRaingaugeCommand()
    {
      BitmapName = "Fog.HystemExtran.Extension.Catchment.res.AssignRaingaugeCommand.bmp";
      // The caption, message and tooltip come from one localized resource, registered under
      // ProjectTypes.Auto.
      ResetCaptionMessageTooltip();
      CommandName = "Fog_HystemExtran_Extension_Catchment_AssignRaingaugeCommand";
    }

    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Auto, new string[]
      {
        Fog.HystemExtran.Extension.Properties.Resources.ASSIGN_RAINGAUGES_COMMAND
      });
    }

    protected override void OnClicked()
    {
      if (CurrentProject.Structure.Catchment != null)
        ((IHe7CatchmentEngine) CurrentProject.Structure.Catchment).AssignRaingauges();
    }

    protected override bool IsEnabled()
    {
      return
        base.IsEnabled()
          && CurrentProjectType == ProjectTypes.Project
          && Context.IsWorkspaceInEditState(CurrentProject.Structure.Workspace);
    }
  }
}
