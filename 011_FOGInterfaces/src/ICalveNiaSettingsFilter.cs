using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// Lets the application remove project settings it does not offer.
    /// </summary>
    public interface ICalveNiaSettingsFilter
    {
        void FilterProjectSettings(IList<IFogSettings> settings, IFogExtension extension, ICalveNia project);
    }
}
