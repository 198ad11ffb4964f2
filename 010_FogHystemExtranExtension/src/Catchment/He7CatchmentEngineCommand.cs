using FogHeInterfaces;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Catchment
{
  /// <summary>
  /// A catchment command of a HystemExtran 7 project whose work is the HystemExtran 7 catchment engine's.
  /// </summary>
  public abstract class He7CatchmentEngineCommand: Fog.Extension.Impl.FogMxCommand
  {
    protected abstract void Run(IHe7CatchmentEngine engine);

    /// <summary>
    /// NotApplicableDataException is reported as an info message instead of an error; any other
    /// exception propagates.
    /// </summary>
    protected override void OnClicked()
    {
      try
      {
        if (CurrentProject.Structure.Catchment != null)
          Run((IHe7CatchmentEngine) CurrentProject.Structure.Catchment);
      }
      catch (global::FOG.Project.NotApplicableDataException exc)
      {
        Context.ShowInfoMessage(exc.Message);
      }
    }

    /// <summary>
    /// Only enabled in a HystemExtran 7 project whose workspace is in edit state, as the command
    /// changes catchment data (creating an estate, filling or dividing areas).
    /// </summary>
    protected override bool IsEnabled()
    {
      return base.IsEnabled()
           && CurrentProjectType == ProjectTypes.HystemExtran7
           && Context.IsWorkspaceInEditState(CurrentProject.Structure.Workspace);
    }
  }
}
