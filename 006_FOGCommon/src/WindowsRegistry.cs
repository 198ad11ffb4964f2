/*
 * Static helpers that walk a backslash-separated key path down from a registry hive root, either
 * to read a value, to list subkey names, or to write a value while creating any missing keys. The
 * three public methods share GetRootKey and the same segment walk. They differ only in whether
 * keys are opened read-only or writable, and none of them lets an exception escape: failures
 * become null or false.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;

namespace FOG.Common
{
    public static class WindowsRegistry
    {
        /// <summary>
        /// Each backslash-separated segment is opened read-only in turn and empty segments are
        /// skipped, so a leading, trailing or doubled backslash is harmless; e.g. "\Software\\X\"
        /// opens Software, then X. Null is returned for an unsupported hive, a missing key, a
        /// missing value or any exception, so a null result does not tell which of these occurred.
        /// </summary>
        public static object GetValue(Microsoft.Win32.RegistryHive regHive, string path, string valueName)
        {
            try
            {
                RegistryKey rootKey = GetRootKey(regHive);
                if (rootKey == null)
                    return null;

                string[] hives = path.Split("\\".ToCharArray());
                RegistryKey currentKey = rootKey;
                foreach (var hive in hives)
                {
                    if (!string.IsNullOrEmpty(hive))
                    {
                        currentKey = currentKey.OpenSubKey(hive);
                        if (currentKey == null)
                            return null;
                    }
                }

                return currentKey.GetValue(valueName);
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Maps the five standard hives to their Registry roots; any other hive value yields null,
        /// which the callers turn into a null or false result.
        /// </summary>
        private static RegistryKey GetRootKey(Microsoft.Win32.RegistryHive regHive)
        {
            switch (regHive)
            {
                case Microsoft.Win32.RegistryHive.ClassesRoot:
                    return Registry.ClassesRoot;
                case Microsoft.Win32.RegistryHive.CurrentConfig:
                    return Registry.CurrentConfig;
                case Microsoft.Win32.RegistryHive.CurrentUser:
                    return Registry.CurrentUser;
                case Microsoft.Win32.RegistryHive.LocalMachine:
                    return Registry.LocalMachine;
                case Microsoft.Win32.RegistryHive.Users:
                    return Registry.Users;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Walks the path as GetValue does and returns the names of the final key's direct subkeys;
        /// an empty path lists the root's own subkeys, and every failure gives null.
        /// </summary>
        public static IEnumerable<string> GetSubkeyNames(Microsoft.Win32.RegistryHive regHive, string path)
        {
            try
            {
                RegistryKey rootKey = GetRootKey(regHive);
                if (rootKey == null)
                    return null;

                string[] hives = path.Split("\\".ToCharArray());
                RegistryKey currentKey = rootKey;
                foreach (var hive in hives)
                {
                    if (!string.IsNullOrEmpty(hive))
                    {
                        currentKey = currentKey.OpenSubKey(hive);
                        if (currentKey == null)
                            return null;
                    }
                }

                return currentKey.GetSubKeyNames();
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Opens each segment writable, creating it when absent and then reopening it writable, so
        /// the whole path exists once the walk ends. Returns true once the value is written; a
        /// permission error or any other exception returns false instead.
        /// </summary>
        public static bool SetValue(Microsoft.Win32.RegistryHive regHive, string path, string valueName, object value)
        {
            try
            {
                RegistryKey rootKey = GetRootKey(regHive);
                if (rootKey == null)
                    return false;

                string[] hives = path.Split("\\".ToCharArray());
                RegistryKey currentKey = rootKey;
                foreach (var hive in hives)
                {
                    if (!string.IsNullOrEmpty(hive))
                    {
                        // ensure the sub key 'hive' exists
                        RegistryKey sub = currentKey.OpenSubKey(hive, true);
                        if (sub == null)
                        {
                            currentKey.CreateSubKey(hive);
                            sub = currentKey.OpenSubKey(hive, true);
                        }
                        currentKey = sub;
                    }
                }

                currentKey.SetValue(valueName, value);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}
