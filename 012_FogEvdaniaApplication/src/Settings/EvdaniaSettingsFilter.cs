using System.Collections.Generic;
using FOG.Interfaces;

namespace Fog.Evdania.Application.Settings
{
    /// <summary>
    /// Settings filter of the Evdania application: like <see cref="Fog.Application.Settings.FogConformalSettingsFilter"/>
    /// it leaves the list untouched, so every project setting passes through.
    /// </summary>
    public class EvdaniaSettingsFilter : ICalveNiaSettingsFilter
    {
        public void FilterProjectSettings(IList<IFogSettings> settings, IFogExtension extension, ICalveNia project)
        {
        }
    }
}
