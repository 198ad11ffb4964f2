using System;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using CalveNia.HE7Flooding2D;

namespace CalveNia.HE7Flooding2D.Utilities
{
    /// <summary>
    ///  Helper class with registry related stuff
    /// </summary>
    public class RegistryTools
    {
        /// <summary>
        /// Gets the installation path of Flooding model generator.
        /// </summary>
        /// <returns> The installation path of Flooding model generator or NULL if the path
        /// couldn't be found in the windows registry </returns>
        public static string GetModelGeneratorInstallationPath()
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            String requiredVersion = version.Major + "." + version.Minor;
            String keyName = @"Software\Evdania Gmbh\ModellGenerator\" + requiredVersion;

            // The 64-bit view is tried first and the 32-bit view is the fallback. When the key
            // exists only in the 32-bit view, a warning is still shown for the failed 64-bit
            // lookup.
            var path = GetValueFromRegistry(RegistryHive.LocalMachine, RegistryView.Registry64, keyName, "Directory");
            if (!String.IsNullOrEmpty(path))
            {
                return path;
            }
            return GetValueFromRegistry(RegistryHive.LocalMachine, RegistryView.Registry32, keyName, "Directory");
        }
        
        /// <summary>
        /// get the value from a property in the registry
        /// </summary>
        /// <param name="hive">the main key</param>
        /// <param name="view">the registry view</param>
        /// <param name="keyName">the second key </param>
        /// <param name="propertyName">the property name</param>
        /// <returns>the value as string, null if not found</returns>
        private static string GetValueFromRegistry(RegistryHive hive, RegistryView view, string keyName, string propertyName)
        {
            RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, view);
            // The base key's name is kept before baseKey is reassigned so the warning can name the
            // hive.
            string path = baseKey.Name; 

            baseKey = baseKey.OpenSubKey(keyName);

            string result = null;

            if(baseKey == null)
            {
                // Cannot open subkey :(
                Fog2DStructureContext.Instance.GetApplicationContext().ShowWarningMessage("Cannot open subkey " + keyName + " in base key " + path); //$NON-NLS-1$ //$NON-NLS-2$
            }
            else
            {
                object value = baseKey.GetValue(propertyName);
                // Any registry value type is turned into text. A missing or empty value gives null
                // or empty and a warning, never an exception.
                result = value == null ? null : value.ToString();

                if (String.IsNullOrEmpty(result))
                {
                    Fog2DStructureContext.Instance.GetApplicationContext().ShowWarningMessage("Cannot read property " + propertyName); //$NON-NLS-1$
                }
            }
           
            return result;
        }
    }
}
