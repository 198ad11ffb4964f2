/*
 * Keeps a static UI culture that UpdateUiCulture refreshes from a project's type and GetUiCulture
 * returns; the per-type lookup yields CurrentUICulture whatever the type.
 */
using System.Globalization;
using FOG.Interfaces;

namespace FOG.Common
{
  public class FogCultureProvider
  {
    private static CultureInfo m_uiCulture = System.Globalization.CultureInfo.CurrentUICulture;
    public static CultureInfo GetUiCultureForProject(ProjectTypes projectType)
    {
      return CultureInfo.CurrentUICulture;
    }

    public static void UpdateUiCulture(ICalveNia project)
    {
      // A null project is passed on as (ProjectTypes)(-1).
      m_uiCulture = GetUiCultureForProject(project==null?(ProjectTypes)(-1):project.ProjectType);
    }

    public static CultureInfo GetUiCulture()
    {
      return m_uiCulture;
    }
  }
}
