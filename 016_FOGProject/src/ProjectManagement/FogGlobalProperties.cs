/*
 * Holds application-wide properties in an in-memory cache backed by two stores. The install path
 * is read from the local-machine registry under the repository's registry key. Every other
 * property comes from global.xml in the application data directory, serialized as a task with ID
 * "Settings" whose simple properties hold the name/value pairs. Get serves cached values and falls
 * back to the external store on a miss, while Set loads the file once if needed, updates the cache
 * and rewrites the whole file. Read and write failures on the file are only traced.
 */
namespace FOG.Project.ProjectManagement
{
    using FOG.Common;
    using FOG.Interfaces;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Xml.Serialization;

    public sealed class FogGlobalProperties : IFOGGlobalProperies
    {
        private const string DEFAULT_SETTINGS_TASK_ID = "Settings";
        private const string GLOBAL_SETTINGS_FILE_NAME = "global.xml";
        /// <summary>
        /// Values read from the file are strings, while Set may store any object; such an object is
        /// written out as an invariant-culture string.
        /// </summary>
        private readonly Dictionary<string, object> m_globalProperties = new Dictionary<string, object>();
        private readonly string m_globalSettingsDirectoryPath;
        private readonly string m_registrySubnodePath;
        /// <summary>
        /// Set to true once ReadSettingsAsTask returns, including when the file is missing or
        /// empty. An exception while reading leaves it false, so the next Set tries the load again.
        /// </summary>
        private bool m_settingsFileLoaded;

        /// <summary>
        /// Both the registry key path and the data directory are required, so a missing one throws
        /// at construction rather than on first use.
        /// </summary>
        public FogGlobalProperties(FogRepositoryDescription repositoryDescription, string applicationDataPath)
        {
            if (repositoryDescription == null)
            {
                throw new ArgumentNullException("repositoryDescription");
            }
            this.m_registrySubnodePath = repositoryDescription.RegistryKeyPath;
            if (string.IsNullOrEmpty(this.m_registrySubnodePath))
            {
                throw new InvalidOperationException("Registry subnode path is not specified");
            }
            this.m_globalSettingsDirectoryPath = applicationDataPath;
            if (string.IsNullOrEmpty(this.m_globalSettingsDirectoryPath))
            {
                throw new InvalidOperationException("Application data path is not specified");
            }
        }

        /// <summary>
        /// A name absent from the cache goes to the external store on every call, and for
        /// file-backed names this rereads the whole file each time. The result is null when the
        /// name is found nowhere.
        /// </summary>
        public object Get(string propertyName)
        {
            if (!this.m_globalProperties.ContainsKey(propertyName))
            {
                return this.LoadValuesExternally(propertyName);
            }
            return this.m_globalProperties[propertyName];
        }

        private string GetSettingsFileName()
        {
            return Path.Combine(this.m_globalSettingsDirectoryPath, "global.xml");
        }

        private object LoadValuesExternally(string propertyName)
        {
            // Only this name is routed to the registry; it equals
            // FogInvariantRepositoryDescription.FOG_INSTALL_PATH_VALUE_NAME.
            if (propertyName == "Install path")
            {
                return this.LoadValuesExternallyFromRegister(propertyName);
            }
            return this.LoadValuesExternallyFromGlobalSettingsFile(propertyName);
        }

        private object LoadValuesExternallyFromGlobalSettingsFile(string propertyName)
        {
            this.LoadFromGlobalSettingsFile();
            object value;
            this.m_globalProperties.TryGetValue(propertyName, out value);
            return value;
        }

        private object LoadValuesExternallyFromRegister(string propertyName)
        {
            // A found value is cached with Add, which cannot collide because Get only reaches this
            // point when the name is absent. A missing value is not cached, so it is looked up
            // again next time.
            object value = WindowsRegistry.GetValue(RegistryHive.LocalMachine, this.m_registrySubnodePath, propertyName);
            if (value != null)
            {
                this.m_globalProperties.Add(propertyName, value);
            }
            return value;
        }

        /// <summary>
        /// File entries overwrite cached values of the same name, and entries with empty names are
        /// skipped. A task with any ID other than "Settings" is ignored entirely.
        /// </summary>
        private void LoadFromGlobalSettingsFile()
        {
            try
            {
                string settingsFileName = this.GetSettingsFileName();
                IFogTask task = ReadSettingsAsTask(settingsFileName);
                this.m_settingsFileLoaded = true;
                if ((task != null) && (task.ID == "Settings"))
                {
                    for (int i = 0; i < task.SimpleProperties.Count; i++)
                    {
                        string propertyName = task.SimpleProperties.get_PropertyName(i);
                        if (!string.IsNullOrEmpty(propertyName))
                        {
                            string propertyValue = task.SimpleProperties.get_PropertyValue(i);
                            this.m_globalProperties[propertyName] = propertyValue;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.ToString());
            }
        }

        private static IFogTask ReadSettingsAsTask(string settingsFileName)
        {
            // A missing or zero-length file yields null instead of an exception, which leaves the
            // cache unchanged.
            if (!FileSystemContext.Default.FileExists(settingsFileName))
            {
                return null;
            }
            using (FileStream stream = new FileStream(settingsFileName, FileMode.Open, FileAccess.Read))
            {
                if (stream.Length == 0L)
                {
                    return null;
                }
                XmlSerializer serializer = new XmlSerializer(typeof(FogTask));
                IFogTask task = (IFogTask)serializer.Deserialize(stream);
                stream.Close();
                return task;
            }
        }

        /// <summary>
        /// Every Set rewrites the whole file from the cache; the file is loaded into the cache
        /// first if it has not been read yet, so its entries are kept.
        /// </summary>
        public void Set(string propertyName, object value)
        {
            if (!this.m_settingsFileLoaded)
            {
                this.LoadFromGlobalSettingsFile();
            }
            this.m_globalProperties[propertyName] = value;
            this.SaveValues();
        }

        /// <summary>
        /// A new Settings task is built from the whole cache with null values written as empty
        /// strings. A property set to null therefore comes back from the file as an empty string.
        /// </summary>
        private void SaveValues()
        {
            try
            {
                string settingsFileName = this.GetSettingsFileName();
                IFogTask settingsTask = new FogTask {
                    ID = "Settings"
                };
                foreach (KeyValuePair<string, object> pair in this.m_globalProperties)
                {
                    settingsTask.SimpleProperties.AddProperty(new FogSimpleProperty { 
                        Name = pair.Key,
                        Value = (pair.Value != null) ? System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture) : string.Empty
                    });
                }
                WriteSettingsTask(settingsFileName, settingsTask);
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.ToString());
            }
        }

        private static void WriteSettingsTask(string settingsFileName, IFogTask settingsTask)
        {
            // FileMode.Create truncates an existing file, so afterwards the file holds exactly the
            // current cache.
            using (FileStream stream = new FileStream(settingsFileName, FileMode.Create, FileAccess.ReadWrite))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(FogTask));
                serializer.Serialize(stream, settingsTask);
                stream.Close();
            }
        }
    }
}
