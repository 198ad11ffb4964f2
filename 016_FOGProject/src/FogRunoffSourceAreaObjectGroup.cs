/*
 * Passes the names of deleted group objects to the catchment as deleted catchments, then to the
 * inherited delete handling.
 */
using FOG.Interfaces;
using FOG.Project.Objects;
 
namespace FOG.Project
{
  public abstract class FogRunoffSourceAreaObjectGroup : FogObjectGroup
  {
    protected override void OnAfterDelete(IFOGGroupObjectNamesList objectNamesToDelete)
    {
      // Any exception, including one from the base call, is caught and dropped here.
      try
      {
        m_project.Structure.Catchment.OnAfterCatchmentsDeleted(objectNamesToDelete);
        base.OnAfterDelete(objectNamesToDelete);
      }
      catch { }
    }
  }
}
