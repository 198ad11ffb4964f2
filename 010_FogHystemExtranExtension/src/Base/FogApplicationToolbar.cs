/*
 * Base for this extension's toolbars that builds captions from the application name and a trimmed
 * toolbar name.
 */
using Fog.Application;

namespace Fog.HystemExtran.Extension.Base
{
  public abstract class FogApplicationToolbar: Fog.Extension.Impl.FogToolbar
  {
    /// <summary>
    /// For example, "  Catchment " yields the application name, one space, then "Catchment"; a null
    /// personalName throws a NullReferenceException at Trim.
    /// </summary>
    protected string MakeFullToolbarCaption(string personalName)
    {
      return AbstractApplicationDescription.ApplicationName
           + " "
           + personalName.Trim();
    }
  }
}
