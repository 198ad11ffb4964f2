/*
 * The store behind the settings. Values are written as objects and read back by task id and
 * property name. Each typed read takes the default to return, and the store can be set up
 * (optionally for a user), loaded, saved and cleared per task.
 */
using System;

namespace FOG.Interfaces.Settings
{
    public interface ILongitudinalProfileSettingProvider
    {
        void SetProvider();

        void SetProvider(IFogUser user);

        void SetValue(string taskID, string propertyName, Object value);

        /// <summary>
        /// The overload is chosen by the default's type: passing 1 reads an int, while 1.0 reads a
        /// double.
        /// </summary>
        bool GetValue(string taskID, string propertyName, bool defaultValue);

        int GetValue(string taskID, string propertyName, int defaultValue);

        float GetValue(string taskID, string propertyName, float defaultValue);

        double GetValue(string taskID, string propertyName, double defaultValue);

        string GetValue(string taskID, string propertyName, string defaultValue);

        string[] GetSubElementNames(string taskID);

        void LoadSettings();

        void SaveSettings();

        void RemoveAllValues(string taskID);
    }

}
