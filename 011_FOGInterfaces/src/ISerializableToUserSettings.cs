/*
 * Loads, saves and clears its state in the settings repository passed to each call.
 */
namespace FOG.Interfaces
{
    public interface ISerializableToUserSettings
    {
        void Load(ISettingsRepositoryTask settingsRepository);
        void Save(ISettingsRepositoryTask settingsRepository);
        void Clear(ISettingsRepositoryTask settingsRepository);
    }
}
