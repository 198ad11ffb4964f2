/*
 * Key-value settings store. The generic constraints return value types as Nullable<T> and
 * reference types through GetValue. Password values and key deletion have separate calls.
 */
using System;

namespace FOG.Interfaces
{
    public interface ISettingsRepositoryTask
    {
        Nullable<T> GetNullableValue<T>(String propertyName) where T : struct;
        T GetValue<T>(String propertyName) where T : class;
        void SetValue<T>(String propertyName, T propertyValue);
        void DeleteValue(String propertyName);
        String GetPasswordValue(String propertyName);
        void SetPasswordValue(String propertyName, String propertyValue);
    }
}
