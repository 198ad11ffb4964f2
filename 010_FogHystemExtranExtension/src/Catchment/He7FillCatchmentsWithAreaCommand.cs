using System.Runtime.InteropServices;
using Fog.HystemExtran.Extension.Properties;
using FogHeInterfaces;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Catchment
{
  /// <summary>
  /// Fills the parts of the catchments no site area covers; the work is the HystemExtran 7 catchment engine's.
  /// </summary>
  [ProgId("Fog.HystemExtran.Extension.Catchment.He7FillCatchmentsWithAreaCommand")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  [Guid("044d107d-c48a-4986-ac64-c2a180092776")]
  public sealed class He7FillCatchmentsWithAreaCommand: Fog.Extension.Impl.FogMxCommand
  {
    public He7FillCatchmentsWithAreaCommand()
    {
      ResetCaptionMessageTooltip();
      CommandName = "Fog_HystemExtran_Extension_Catchment_He7FillCatchmentsWithAreaCommand";
    }

    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Auto, new string[]
      {
        Resources.FILL_CATCHMENT_WITH_AREAS_COMMAND_CAPTION
      });
    }

    /// <summary>
    /// NotApplicableDataException is reported as an info message instead of an error; any other
    /// exception propagates.
    /// </summary>
    protected override void OnClicked()
    {
      try
      {
        if (CurrentProject.Structure.Catchment != null)
          ((IHe7CatchmentEngine) (object) CurrentProject.Structure.Catchment).FillCatchmentsWithArea();
      }
      catch (global::FOG.Project.NotApplicableDataException exc)
      {
        Context.ShowInfoMessage(exc.Message);
      }
    }

    /// <summary>
    /// Only enabled in a HystemExtran 7 project whose workspace is in edit state, as the command
    /// changes catchment data.
    /// </summary>
    protected override bool IsEnabled()
    {
      return base.IsEnabled()
           && CurrentProjectType == ProjectTypes.HystemExtran7
           && Context.IsWorkspaceInEditState(CurrentProject.Structure.Workspace);
    }
  }
}
