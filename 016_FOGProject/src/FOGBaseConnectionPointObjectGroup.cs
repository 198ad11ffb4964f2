/*
 * Passes the names of deleted connection points to the catchment, then to the inherited delete
 * handling.
 */
using FOG.Interfaces;
using FOG.Project.Objects;
 
namespace FOG.Project
{
  public abstract class FOGBaseConnectionPointObjectGroup : FogObjectGroup
  {
    protected override void OnAfterDelete(IFOGGroupObjectNamesList objectNamesToDelete)
    {
      // If the catchment call throws, the base step is skipped and the exception goes no further.
      try
      {
        m_project.Structure.Catchment.OnAfterConnectionPointsDeleted(objectNamesToDelete);
        base.OnAfterDelete(objectNamesToDelete);
      }
      catch { }
    }
  }
}
