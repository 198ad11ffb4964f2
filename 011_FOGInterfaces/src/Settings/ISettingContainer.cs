/*
 * Container of child settings keyed by name, and itself a setting; children can be added, found,
 * removed, cleared and counted.
 */
using System.Collections.Generic;

namespace FOG.Interfaces.Settings
{
    //Interface for Setting containers 
    public interface ISettingContainer : IBaseSetting
    {
        void AddSetting(IBaseSetting setting);
        bool ContainsSetting(string name);
        void RemoveSetting(string name);
        void ClearSettings();

        int SettingCount { get; }
        IBaseSetting GetSetting(string name);

        /// <summary>
        /// The indexer and GetSetting both look up a child by name; only the indexer can also set
        /// one.
        /// </summary>
        IBaseSetting this[string settingName] { get; set; }

        ICollection<string> SettingNames { get; }
        ICollection<IBaseSetting> Settings { get; }
    } 
}
