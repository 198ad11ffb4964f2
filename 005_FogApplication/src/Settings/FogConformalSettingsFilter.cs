/*
 * Settings filter that leaves the settings list unchanged for any extension and project.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace Fog.Application.Settings
{
    public class FogConformalSettingsFilter : ICalveNiaSettingsFilter
    {
        public void FilterProjectSettings(IList<IFogSettings> settings, IFogExtension extension, ICalveNia project)
        {
        }
    }
}
