using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project
{
	/// <summary>
	/// Represents a user of the CalveNia with his settings.
	/// </summary>
	[DebuggerDisplay("User: {UserName}")]
	internal class FogUser : IFogUser
	{
		private string m_xmlFilePath;

		private IFogUserSettings m_userSettings;
		private IFOGRecentProjects m_recentProjects;
		private bool m_initialized;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="xmlFile">User's profile</param>
		public FogUser(FileInfo xmlFile) : this(xmlFile.FullName)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="xmlFilePath">User's profile</param>
		public FogUser(string xmlFilePath)
		{
			// The user name is the profile file name without its extension. For example, jdoe.xml
			// gives the name jdoe.
			UserName = Path.GetFileNameWithoutExtension(xmlFilePath);
			m_xmlFilePath = xmlFilePath;
		}

		/// <summary>
		/// Name of the user
		/// </summary>
		public string UserName { get; private set; }

		/// <summary>
		/// Settings of the user
		/// </summary>
		public IFogUserSettings Settings
		{
			get
			{
				try
				{
					// Reset settings
					if (m_userSettings == null)
					{
						// The load runs only once per instance because of m_initialized. If a load
						// fails, the settings stay null until Delete resets the flag.
						LoadSettings();
					}
				}
				catch
				{
					m_userSettings = null;
				}

				return m_userSettings;
			}
		}

		/// <summary>
		/// Recent projects
		/// </summary>
		public IFOGRecentProjects RecentProjects
		{
			get
			{
				try
				{
					// Reset settings
					if (m_userSettings == null)
					{
						// m_recentProjects is created only by LoadSettings, after the XML has been
						// read successfully.
						LoadSettings();
					}
				}
				catch
				{
					m_recentProjects = null;
				}

				return m_recentProjects;
			}
		}

		/// <summary>
		/// Load settings
		/// </summary>
		public void LoadSettings()
		{
			if (m_initialized)
			{
				return;
			}

			// The flag is set before the file is read, so a missing or corrupt profile is not read
			// again.
			m_initialized = true;

            XmlSerializer serializer = new XmlSerializer(typeof(FOGUserSettings));
			using (TextReader textReader = new StreamReader(m_xmlFilePath))
			{
                // If the root is not a FOGUserSettings, "as" yields null and no exception is
                // thrown.
                m_userSettings = serializer.Deserialize(textReader) as IFogUserSettings;
				textReader.Close();
			}

			// Create recent projects wrapper
			m_recentProjects = new FOGRecentProjects(this);
		}

		/// <summary>
		/// Save settings
		/// </summary>
		public void SaveSettings()
		{
			if (m_userSettings == null)
			{
				return;
			}

            XmlSerializer serializer = new XmlSerializer(typeof(FOGUserSettings));
			// The profile file is overwritten completely, because the append argument is false.
			using (TextWriter textWriter = new StreamWriter(m_xmlFilePath, false))
			{
				serializer.Serialize(textWriter, m_userSettings);
				textWriter.Close();
			}
		}

		/// <summary>
		/// Remove all simple properties from a task at a specific path
		/// </summary>
		public bool RemoveAllValues(string taskID)
		{
			try
			{
				// Get tasks collection
				IFOGTasks fogTasks = Settings.Tasks;

				// Get task with this id
				IFogTask task = fogTasks.GetTaskByID(taskID);

				if (task != null)
				{
					// Remove all simple properties
					if (task.SimpleProperties != null)
					{
						task.SimpleProperties.Clear();
					}

					// Remove all complex properties
					if (task.ComplexProperties != null)
					{
						task.ComplexProperties.Clear();
					}

					// Remove all subtasks as well
					if (task.SubTasks != null)
					{
						task.SubTasks.Clear();
					}

					return true;
				}
			}
			catch (Exception exc)
			{
				// Ignore exception (return false anyway)
			}

			return false;
		}

		/// <summary>
		/// Remove value from a simple property collection
		/// </summary>
		public bool RemoveValue(string taskID, object value)
		{
			try
			{
				// Get tasks collection
				IFOGTasks fogTasks = Settings.Tasks;

				// Get task with this id
				IFogTask task = fogTasks.GetTaskByID(taskID);

				if (task != null)
				{
					// Iterate through all the simple properties to find the value
					for (int i = 0; i < task.SimpleProperties.Count; i++)
					{
						string currentValue = task.SimpleProperties.get_PropertyValue(i);
						if (currentValue == value.ToString())
						{
							// Only the first property holding the value is removed. If nothing
							// matches, the method still returns true.
							return task.SimpleProperties.RemoveProperty(task.SimpleProperties.get_PropertyName(i));
						}
					}

					return true;
				}
			}
			catch (Exception exc)
			{
				// Ignore exception (return false anyway)
			}

			return false;
		}

		/// <summary>
		/// Store a value
		/// </summary>
		/// <param name="taskId">Path to store the data Use '\\' delimiter to let it be passed threw all the task levels</param>
		/// <param name="propertyName">Name of the property</param>
		/// <param name="value">Property value to store</param>
		public void SetValue(string taskId, string propertyName, object value)
		{
			// Get tasks collection
			IFOGTasks fogTasks = Settings.Tasks;

			// Get task with this id
			IFogTask task = fogTasks.GetTaskByID(taskId);

			// Add new task if no such task exists
			if (task == null)
			{
				// A missing task is created at the root of the task collection.
				task = (new FogTask { ID = taskId });

				// Add to the root
				fogTasks.AddTask(task);
			}

			// Get the property
			IFOGSimpleProperty taskProperty = task.SimpleProperties.GetPropertyByName(propertyName);

			// We have a new property - add the simpleProperties
			if (taskProperty == null)
			{
				// Here value.ToString() uses the current culture. SetTypedValue uses the invariant
				// culture instead.
				taskProperty = (new FogSimpleProperty { Name = propertyName, Value = value.ToString() });

				// Add property
				task.SimpleProperties.AddProperty(taskProperty);
			}
			else
			{
				// Update the value
				taskProperty.Value = value.ToString();
			}
		}

		/// <summary>
		/// Store a value
		/// </summary>
		/// <param name="taskId">Path to store the data Use '\\' delimiter to let it be passed threw all the task levels</param>
		/// <param name="propertyName">Name of the property</param>
		/// <param name="value">Property value to store</param>
		public void SetTypedValue<T>(string taskId, string propertyName, T value)
		{
			// Get tasks collection
			IFOGTasks fogTasks = Settings.Tasks;

			// Get task with this id
			IFogTask task = fogTasks.GetTaskByID(taskId);

			// Add new task if no such task exists
			if (task == null)
			{
				task = (new FogTask { ID = taskId });

				// Add to the root
				fogTasks.AddTask(task);
			}

			// Get the property
			IFOGSimpleProperty taskProperty = task.SimpleProperties.GetPropertyByName(propertyName);

			// We have a new property - add the simpleProperties
			if (taskProperty == null)
			{
				taskProperty = (new FogSimpleProperty { Name = propertyName, Value = ConvertValueToString<T>(value) });

				// Add property
				task.SimpleProperties.AddProperty(taskProperty);
			}
			else
			{
				// Update the value
				taskProperty.Value = ConvertValueToString<T>(value);
			}
		}

		/// <summary>
		/// Retreives the setting specified at taskId/propertyName if it exists. If the setting does not exist it will return
		/// null.
		/// </summary>
		/// <typeparam name="T">Type of the setting to retrieve. Can be bool, int, short, double, float, string or DateTime</typeparam>
		/// <param name="taskId">Path to stored property.</param>
		/// <param name="propertyName">Name of the property to retreive.</param>
		/// <returns>Null if the setting is not found at its path; otherwise the typed setting.</returns>
		public T? GetNullableTypedValue<T>(string taskId, string propertyName) where T : struct
		{
			try
			{
				IFogTask task = Settings.Tasks.GetTaskByID(taskId);

				// Check if such task exists
				if (task != null)
				{
					// Check if the property exists
					string valueAsString = task.SimpleProperties.GetValueByName(propertyName);
					// A value that cannot be parsed, or a type that is not supported, ends up in
					// the catch and gives null.
					return valueAsString == null ? null : (T?)ParseStringSetting<T>(valueAsString);
				}
				return null;
			}
			catch (Exception exc)
			{
				// Ignore exception and return null
				return null;
			}
		}

		/// <summary>
		/// Retreives the setting specified at taskId/propertyName if it exists. 
		/// </summary>
		/// <typeparam name="T">Type of the setting to retrieve. Can be bool, int, short, double, float, string or DateTime</typeparam>
		/// <param name="taskId">Path to stored property.</param>
		/// <param name="propertyName">Name of the property to retreive.</param>
		/// <returns>Null if the setting is not found at its path; otherwise the typed setting.</returns>
		public T GetTypedValue<T>(string taskId, string propertyName) where T : class
		{
			try
			{
				IFogTask task = Settings.Tasks.GetTaskByID(taskId);

				// Check if such task exists
				if (task != null)
				{
					// Check if the property exists
					string valueAsString = task.SimpleProperties.GetValueByName(propertyName);
					// Of the class types, only string parses successfully. Any other type throws
					// and gives null.
					return valueAsString == null ? null : (T)ParseStringSetting<T>(valueAsString);
				}
				return null;
			}
			catch (Exception exc)
			{
				// Ignore exception and return null
				return null;
			}
		}

		/// <summary>
		/// Tries to cast the string into one of the setting data types supported.
		/// </summary>
		/// <typeparam name="T">Type of data the string should be cast into. Supports object, double, float, int, short, string and bool.</typeparam>
		/// <param name="valueAsString">String value to attempt to cast into the type supported.</param>
		/// <returns>The cast of the string as the inferred type.</returns>
		private object ParseStringSetting<T>(string valueAsString)
		{
			if (typeof(T) == typeof(bool))
			{
				return Boolean.Parse(valueAsString);
			}

			if (typeof(T) == typeof(int))
			{
				return Int32.Parse(valueAsString, CultureInfo.InvariantCulture);
			}

			if (typeof(T) == typeof(short))
			{
				return Int16.Parse(valueAsString, CultureInfo.InvariantCulture);
			}

			if (typeof(T) == typeof(Single))
			{
				return Single.Parse(valueAsString, CultureInfo.InvariantCulture);
			}

			if (typeof(T) == typeof(Double))
			{
				return Double.Parse(valueAsString, CultureInfo.InvariantCulture);
			}

			if (typeof(T) == typeof(DateTime))
			{
				return DateTime.Parse(valueAsString, CultureInfo.InvariantCulture);
			}

			if (typeof(T) == typeof(string))
			{
				return valueAsString;
			}

			// float and Single are the same type, as are double and Double.
			throw new ArgumentException("Type must be string, DateTime, bool, int, short, float or double", "valueAsString");
		}

		/// <summary>
		/// Writes the string representation of a specified value to a specifed System.IO.MemoryStream object.
		/// </summary>
		/// <typeparam name="T">
		/// Type of the setting to write. Can be bool, int, short, double, float, string or DateTime
		/// </typeparam>
		/// <param name="value">The value to write.</param>
		private string ConvertValueToString<T>(T value)
		{
			if (typeof(T) == typeof(bool))
			{
				return ((bool)(object)value).ToString(CultureInfo.InvariantCulture);
			}

			if (typeof(T) == typeof(int))
			{
				return ((int)(object)value).ToString(CultureInfo.InvariantCulture);
			}

			if (typeof(T) == typeof(short))
			{
				return ((short)(object)value).ToString(CultureInfo.InvariantCulture);
			}

			if (typeof(T) == typeof(float))
			{
				return ((float)(object)value).ToString(CultureInfo.InvariantCulture);
			}

			if (typeof(T) == typeof(double))
			{
				return ((double)(object)value).ToString(CultureInfo.InvariantCulture);
			}

			if (typeof(T) == typeof(DateTime))
			{
				return ((DateTime)(object)value).ToString(CultureInfo.InvariantCulture);
			}

			if (typeof(T) == typeof(string))
			{
                return value == null ? String.Empty : value.ToString();
			}

			throw new ArgumentException("Type must be string, DateTime, bool, int, short, float or double ", "value");
		}

		/// <summary>
		/// Get a value from the settings with the type of defaultValue
		/// </summary>
		/// <param name="taskID"></param>
		/// <param name="propertyName"></param>
		/// <param name="defaultValue">Type must be bool, int, short, float, double or string</param>
		public object GetValue(string taskID, string propertyName, object defaultValue)
		{
			if (defaultValue == null)
			{
				throw new ArgumentNullException("defaultValue");
			}

			if (defaultValue is bool)
			{
				// This dispatches on the runtime type of the default value to the typed overload.
				// DateTime is not supported here.
				return GetValue(taskID, propertyName, (bool)defaultValue);
			}

			if (defaultValue is int)
			{
				return GetValue(taskID, propertyName, (int)defaultValue);
			}

			if (defaultValue is short)
			{
				return GetValue(taskID, propertyName, (short)defaultValue);
			}

			if (defaultValue is float)
			{
				return GetValue(taskID, propertyName, (float)defaultValue);
			}

			if (defaultValue is double)
			{
				return GetValue(taskID, propertyName, (double)defaultValue);
			}

			if (defaultValue is string)
			{
				return GetValue(taskID, propertyName, (string)defaultValue);
			}

			throw new ArgumentException("DefaultValue must be bool, int, short, float, double or string");
		}

		/// <summary>
		/// Get a simple property value using default value
		/// </summary>
		/// <param name="taskID">task id</param>
		/// <param name="propertyName">property name</param>
		/// <param name="defaultValue">default value in case of property missing</param>
		public bool GetValue(string taskID, string propertyName, bool defaultValue)
		{
			try
			{
				IFogTask task = Settings.Tasks.GetTaskByID(taskID);
				if (task != null)
				{
					string retValue = task.SimpleProperties.GetValueByName(propertyName);
					return retValue == null ? defaultValue : bool.Parse(retValue);
				}
				return defaultValue;
			}
			catch (Exception exc)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Get a simple property value using default value
		/// </summary>
		/// <param name="taskID">task id</param>
		/// <param name="propertyName">property name</param>
		/// <param name="defaultValue">default value in case of property missing</param>
		public int GetValue(string taskID, string propertyName, int defaultValue)
		{
			try
			{
				IFogTask task = Settings.Tasks.GetTaskByID(taskID);
				if (task != null)
				{
					string retValue = task.SimpleProperties.GetValueByName(propertyName);
					// int, float and double are parsed with the current culture here. This differs
					// from GetTypedValue, so text written in one culture can fall back to the
					// default value in another.
					return retValue == null ? defaultValue : int.Parse(retValue);
				}
				return defaultValue;
			}
			catch (Exception exc)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Get a simple property value using default value
		/// </summary>
		/// <param name="taskID">task id</param>
		/// <param name="propertyName">property name</param>
		/// <param name="defaultValue">default value in case of property missing</param>
		public float GetValue(string taskID, string propertyName, float defaultValue)
		{
			try
			{
				IFogTask task = Settings.Tasks.GetTaskByID(taskID);
				if (task != null)
				{
					string retValue = task.SimpleProperties.GetValueByName(propertyName);
					return retValue == null ? defaultValue : float.Parse(retValue);
				}
				return defaultValue;
			}
			catch (Exception exc)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Get a simple property value using default value
		/// </summary>
		/// <param name="taskID">task id</param>
		/// <param name="propertyName">property name</param>
		/// <param name="defaultValue">default value in case of property missing</param>
		public double GetValue(string taskID, string propertyName, double defaultValue)
		{
			try
			{
				IFogTask task = Settings.Tasks.GetTaskByID(taskID);
				if (task != null)
				{
					string retValue = task.SimpleProperties.GetValueByName(propertyName);
					return retValue == null ? defaultValue : double.Parse(retValue);
				}
				return defaultValue;
			}
			catch (Exception exc)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Get a simple property value using default value
		/// </summary>
		/// <param name="taskID">task id</param>
		/// <param name="propertyName">property name</param>
		/// <param name="defaultValue">default value in case of property missing</param>
		public string GetValue(string taskID, string propertyName, string defaultValue)
		{
			try
			{
				IFogTask task = Settings.Tasks.GetTaskByID(taskID);
				if (task != null)
				{
					string retValue = task.SimpleProperties.GetValueByName(propertyName);
					return retValue ?? defaultValue;
				}
				return defaultValue;
			}
			catch (Exception exc)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Remove settings file
		/// </summary>
		public void Delete()
		{
			try
			{
				// Clear
				m_initialized = false;
				// The in-memory state is cleared before the file is deleted. A failed delete still
				// leaves this object unloaded.
				m_userSettings = null;
				m_recentProjects = null;

				// Delete file
				FileSystemContext.Default.DeleteFile(m_xmlFilePath);
				// After this, any further load or save has no path and fails.
				m_xmlFilePath = null;
			}
			catch (Exception exc)
			{
				throw new Exception(Resources.UNABLE_TO_REMOVE_USER + " '" + UserName + "'", exc);
			}
		}
	}
}
