/*
 * Common contract of every setting: a name, a parent name and a read-only full name, reset to
 * defaults, read and write through a provider, and copy and assign through IFOGSettingAssign; it
 * is also disposable.
 */
using System;

namespace FOG.Interfaces.Settings
{
    public interface IBaseSetting : IFOGSettingAssign, IDisposable
    {
        string SettingName { get; set; }
        string ParentName { get; set; }
        string FullName { get; }

        void DiscardAllValuesToDefaults();

        void WriteSettingsToProvider(ILongitudinalProfileSettingProvider settingsProvider);
        void ReadSettingsFromProvider(ILongitudinalProfileSettingProvider settingsProvider);
    }
}
