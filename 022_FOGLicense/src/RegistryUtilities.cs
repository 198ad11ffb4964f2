/*
 * Reads and writes single registry values given a hive and a path separated by backslashes, and
 * reports every failure as null or false. Both methods map the RegistryHive to the matching root
 * key, then walk the path one segment at a time and skip empty segments, so leading, trailing or
 * doubled backslashes do no harm. GetValue stops at the first missing key, while SetValue creates
 * missing keys as it walks and opens each one for writing. Any exception, such as denied access or
 * a null path, is caught and reported the same way as a missing value.
 */
using System;

using Microsoft.Win32;

namespace FOG.License
{
    public static class RegistryUtilities
    {
        public const string INSTALL_PATH_VALUE = "Install path";

        /// <summary>
        /// Retrieves the value associated with the specified name in the specified registry.
        /// </summary>
        /// <param name="regHive"></param>
        /// <param name="path"></param>
        /// <param name="valueName">The name of the name/value pair.</param>
        /// <returns>null if the name/value pair does not exist in the registry.</returns>
        public static object GetValue(RegistryHive regHive, string path, string valueName)
        {
            try
            {
                RegistryKey regStartPoint;

                // Other hives, such as PerformanceData, take the default branch, and the method
                // then returns null.
                switch (regHive)
                {
                    case RegistryHive.ClassesRoot:
                        regStartPoint = Registry.ClassesRoot;
                        break;
                    case RegistryHive.CurrentConfig:
                        regStartPoint = Registry.CurrentConfig;
                        break;
                    case RegistryHive.CurrentUser:
                        regStartPoint = Registry.CurrentUser;
                        break;
                    case RegistryHive.LocalMachine:
                        regStartPoint = Registry.LocalMachine;
                        break;
                    case RegistryHive.Users:
                        regStartPoint = Registry.Users;
                        break;
                    default:
                        regStartPoint = null;
                        break;
                }

                if (regStartPoint == null)
                    return null;

                // Example: "\Software\\App\" splits into "", "Software", "", "App", "", and only
                // Software and then App are opened.
                string[] path_elem = path.Split("\\".ToCharArray());
                for (int i = 0; i < path_elem.Length; i++)
                {
                    if (!String.IsNullOrEmpty(path_elem[i]))
                    {
                        // The key is opened read-only, and a missing segment ends the walk with
                        // null instead of an exception.
                        regStartPoint = regStartPoint.OpenSubKey(path_elem[i]);
                        if (regStartPoint == null)
                            return null;
                    }
                }

                // An empty path leaves regStartPoint at the hive root, so the value is read from
                // the root key itself.
                return regStartPoint.GetValue(valueName);
            }
            catch (Exception) { }

            // This line is reached only after an exception, so callers cannot tell a failure from
            // a value that is missing.
            return null;
        }

        /// <summary>
        /// Sets the specified name/value pair on the specified registry key. If the specified name/value pair
        /// doesn't exist, it is created. 
        /// </summary>
        /// <param name="regHive"></param>
        /// <param name="path"></param>
        /// <param name="valueName">The name of the name/value pair.</param>
        /// <param name="value">The value to be stored.</param>
        public static bool SetValue(RegistryHive regHive, string path, string valueName, object value)
        {
            try
            {
                RegistryKey regStartPoint;
                switch (regHive)
                {
                    case RegistryHive.ClassesRoot:
                        regStartPoint = Registry.ClassesRoot;
                        break;
                    case RegistryHive.CurrentConfig:
                        regStartPoint = Registry.CurrentConfig;
                        break;
                    case RegistryHive.CurrentUser:
                        regStartPoint = Registry.CurrentUser;
                        break;
                    case RegistryHive.LocalMachine:
                        regStartPoint = Registry.LocalMachine;
                        break;
                    case RegistryHive.Users:
                        regStartPoint = Registry.Users;
                        break;
                    default:
                        regStartPoint = null;
                        break;
                }

                // An unknown hive returns false before any key is opened or created.
                if (regStartPoint == null)
                    return false;

                string[] path_elem = path.Split("\\".ToCharArray());
                for (int i = 0; i < path_elem.Length; i++)
                    if (!String.IsNullOrEmpty(path_elem[i]))
                    {
                        // Each key is opened for writing, because the final key must accept
                        // SetValue and intermediate keys may need CreateSubKey.
                        RegistryKey regTemp = regStartPoint.OpenSubKey(path_elem[i], true);
                        if (regTemp == null)
                        {
                            // The result of CreateSubKey is not used; the new key is opened again
                            // with write access, and the walk continues from that handle.
                            regStartPoint.CreateSubKey(path_elem[i]);
                            regTemp = regStartPoint.OpenSubKey(path_elem[i], true);
                        }

                        regStartPoint = regTemp;
                    }

                // With an empty path the value is written on the hive root itself; a null value
                // makes RegistryKey.SetValue throw, and the method returns false.
                regStartPoint.SetValue(valueName, value);
                return true;
            }
            catch (Exception) { }

            // This line is reached only through the catch, after a failure anywhere in the walk or
            // the write.
            return false;
        }

    }
}
