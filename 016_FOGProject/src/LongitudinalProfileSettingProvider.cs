/*
 * Stores longitudinal profile settings for one user inside a settings task with a fixed ID, as a
 * tree of named complex properties whose leaves are string-valued simple properties. Callers
 * address a node with a dot-separated path plus a property name. SetValue creates missing nodes,
 * the typed GetValue overloads read the string and convert it with the caller's default as
 * fallback, and RemoveAllValues deletes a subtree. SetProvider(user) must bind a user first:
 * without one the task is null and every lookup fails inside a catch, so reads return defaults or
 * null and writes do nothing.
 */
using FOG.Common;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using System;

namespace FOG.Project
{
    /// <summary>
    /// Class representing longitudinal profile settings provider
    /// </summary>
    public class LongitudinalProfileSettingProvider : ILongitudinalProfileSettingProvider
    {
        #region Constants

        /// <summary>
        /// ID of the task under the user's settings that holds the whole tree; both lookup and
        /// creation use it.
        /// </summary>
        private const string LP_SETTINGS_NAME = "LongitudinalProfileSettings";

        #endregion

        #region Fields

        protected IFogUser m_user;
        private IFogTask m_lpSettingsTask;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public LongitudinalProfileSettingProvider()
            : base()
        {
            SetProvider();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public LongitudinalProfileSettingProvider(IFogUser user)
            : base()
        {
            SetProvider(user);
        }

        #endregion

        #region ILongitudinalProfileSettingProvider methods

        /// <summary>
        /// Set provider
        /// </summary>
        public void SetProvider()
        {
            m_lpSettingsTask = null;
            m_user = null;
        }

        /// <summary>
        /// Set provider
        /// </summary>
        public void SetProvider(IFogUser user)
        {
            // A null user unbinds the provider, just like the parameterless overload.
            if (user != null)
            {
                m_user = user;
                // Reuses the user's existing task with this ID, or else creates an empty one and
                // adds it, so m_lpSettingsTask is non-null while a user is bound.
                m_lpSettingsTask = m_user.Settings.Tasks.GetTaskByID(LP_SETTINGS_NAME);
                if (m_lpSettingsTask == null)
                {
                    m_lpSettingsTask = new FogTask();
                    m_lpSettingsTask.ID = LP_SETTINGS_NAME;
                    m_user.Settings.Tasks.AddTask(m_lpSettingsTask);
                }
            }
            else
                SetProvider();
        }

        /// <summary>
        /// Set value
        /// </summary>
        /// <param name="taskID">Task ID</param>
        /// <param name="propertyName">Property Name</param>
        /// <param name="value">Value</param>
        public void SetValue(string taskID, string propertyName, object value)
        {
            // A null or empty path is ignored here and checked again in SetValues.
            if (!string.IsNullOrEmpty(taskID))
                SetValues(taskID, propertyName, value);
        }

        /// <summary>
        /// Set value
        /// </summary>
        /// <param name="taskID">Task ID</param>
        /// <param name="propertyName">Property Name</param>
        /// <param name="value">Value</param>
        private void SetValues(string taskID, string propertyName, object value)
        {
            try
            {
                if (!string.IsNullOrEmpty(taskID))
                {
                    // Empty segments are dropped, so "A..B." splits to [A, B]. A path made only of
                    // dots gives no segments and nothing is written.
                    string[] ids = taskID.Split(".".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (ids.Length > 0)
                    {
                        IFOGComplexProperty cProp = m_lpSettingsTask.ComplexProperties.GetPropertyByName(ids[0]);
                        if (cProp == null)
                        {
                            cProp = new FOGComplexProperty();
                            cProp.Name = ids[0];
                            m_lpSettingsTask.ComplexProperties.AddProperty(cProp);
                        }
                        // Walks the middle segments, creating each missing node. The first segment
                        // was handled above and the last one is handled below.
                        for (int i = 1; i < ids.Length - 1; i++)
                        {
                            IFOGComplexProperty subCProp = cProp.ComplexProperties.GetPropertyByName(ids[i]);
                            if (subCProp == null)
                            {
                                subCProp = new FOGComplexProperty();
                                subCProp.Name = ids[i]; 
                                cProp.ComplexProperties.AddProperty(subCProp); 
                            }
                            cProp = subCProp;
                        }
                        string lastName = ids[ids.Length - 1];
                        // For path "A.B.C" with property "Color", A, B and C are created or reused
                        // and the simple property Color is written under C. If the last segment
                        // equals the property name, as in "A.B.Color" with "Color", no node is
                        // made for it and Color is written under B.
                        if (lastName != propertyName)
                        {
                            IFOGComplexProperty subCProp = cProp.ComplexProperties.GetPropertyByName(lastName);
                            if (subCProp == null)
                            {
                                subCProp = new FOGComplexProperty();
                                subCProp.Name = lastName; 
                                cProp.ComplexProperties.AddProperty(subCProp); 
                            }
                            cProp = subCProp;
                            lastName = propertyName; 
                        }
                        IFOGSimpleProperty value2Set = cProp.SimpleProperties.GetPropertyByName(lastName);
                        if (value2Set == null)
                        {
                            value2Set = new FogSimpleProperty();
                            value2Set.Name = lastName; 
                            cProp.SimpleProperties.AddProperty(value2Set); 
                        }
                        // Values are stored as strings via ToString, and null is stored as an
                        // empty string, which the typed getters treat as absent and answer with
                        // the default.
                        value2Set.Value = value != null ? value.ToString() : string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                // The FOGException is created but not thrown. Nodes created before a failure stay
                // in the tree, and the caller sees no error.
                new FOGException("LongitudinalProfileSettingProvider::SetValues", ex, false); 
            }
        }

        /// <summary>
        /// Get value
        /// </summary>
        /// <param name="taskID">Task ID</param>
        /// <param name="propertyName">Property Name</param>
        /// <param name="defaultValue">Default value</param>
        public bool GetValue(string taskID, string propertyName, bool defaultValue)
        {
            bool value = defaultValue;
            try
            {
                string valueStr = GetValue(taskID, propertyName);
                // Convert.ToBoolean accepts "True" or "False" in any letter case. Any other text
                // throws, and the catch returns the default.
                if (!string.IsNullOrEmpty(valueStr))
                    value = Convert.ToBoolean(valueStr);
            }
            catch (Exception)
            {
                value = defaultValue;
            }
            return value;
        }

        /// <summary>
        /// Get value
        /// </summary>
        /// <param name="taskID">Task ID</param>
        /// <param name="propertyName">Property Name</param>
        /// <param name="defaultValue">Default value</param>
        public int GetValue(string taskID, string propertyName, int defaultValue)
        {
            int value = defaultValue;
            try
            {
                string valueStr = GetValue(taskID, propertyName);
                // Convert.ToInt32 uses the current culture. Text with a fraction such as "2.5"
                // throws, and the default is kept.
                if (!string.IsNullOrEmpty(valueStr))
                    value = Convert.ToInt32(valueStr);
            }
            catch (Exception)
            {
            }
            return value;
        }

        /// <summary>
        /// Get value
        /// </summary>
        /// <param name="taskID">Task ID</param>
        /// <param name="propertyName">Property Name</param>
        /// <param name="defaultValue">Default value</param>
        public float GetValue(string taskID, string propertyName, float defaultValue)
        {
            float value = defaultValue;
            try
            {
                string valueStr = GetValue(taskID, propertyName);
                if (!string.IsNullOrEmpty(valueStr))
                {
                    try
                    {
                        // Tries the current culture first, then the invariant culture, so a value
                        // like "1.5" can still parse under a culture whose decimal separator is a
                        // comma. If both attempts fail, the outer catch keeps the default.
                        value = float.Parse(valueStr, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture);  
                    }
                    catch
                    {
                        value = Convert.ToSingle(valueStr, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);  
                    }
                }
            }
            catch (Exception)
            {
            }
            return value;
        }

        /// <summary>
        /// Get value
        /// </summary>
        /// <param name="taskID">Task ID</param>
        /// <param name="propertyName">Property Name</param>
        /// <param name="defaultValue">Default value</param>
        public double GetValue(string taskID, string propertyName, double defaultValue)
        {
            double value = defaultValue;
            try
            {
                string valueStr = GetValue(taskID, propertyName);
                // Parses with the current culture only, unlike the float overload. Text that does
                // not parse leaves the default.
                if (!string.IsNullOrEmpty(valueStr))
                    value = Convert.ToDouble(valueStr);
            }
            catch (Exception)
            {
            }
            return value;
        }

        /// <summary>
        /// Get value
        /// </summary>
        /// <param name="taskID">Task ID</param>
        /// <param name="propertyName">Property Name</param>
        /// <param name="defaultValue">Default value</param>
        public string GetValue(string taskID, string propertyName, string defaultValue)
        {
            string value = defaultValue;
            try
            {
                string valueStr = GetValue(taskID, propertyName);
                // A missing or empty stored value returns the default, so an empty string cannot
                // be read back as such.
                if (!string.IsNullOrEmpty(valueStr))
                    value = valueStr;
            }
            catch (Exception)
            {
            }
            return value;
        }

        /// <summary>
        /// Get value
        /// </summary>
        /// <param name="taskID">Task ID</param>
        /// <param name="propertyName">Property Name</param>
        private string GetValue(string taskID, string propertyName)
        {
            try
            {
                if (!string.IsNullOrEmpty(taskID))
                {
                    // Segment handling mirrors SetValues, so a path and property name pair written
                    // there is found again here.
                    string[] ids = taskID.Split(".".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (ids.Length > 0)
                    {
                        IFOGComplexProperty property = m_lpSettingsTask.ComplexProperties.GetPropertyByName(ids[0]);
                        if (property != null)
                        {
                            for (int i = 1; i < ids.Length - 1; i++)
                            {
                                IFOGComplexProperty subProperty = property.ComplexProperties.GetPropertyByName(ids[i]);
                                // A missing middle node ends the descent early. The remaining
                                // lookups then run against the deepest node found rather than
                                // failing.
                                if (subProperty == null) break;
                                property = subProperty;
                            }
                            string lastProperyName = ids[ids.Length - 1];
                            // If the last segment names a child node, the property name is looked
                            // up under that child. If no such child exists, the lookup falls back
                            // to a simple property named after the last segment on the current
                            // node.
                            if (lastProperyName != propertyName)
                            {
                                IFOGComplexProperty subProperty = property.ComplexProperties.GetPropertyByName(lastProperyName);
                                if (subProperty != null)
                                {
                                    property = subProperty;
                                    lastProperyName = propertyName;
                                }
                            }
                            IFOGSimpleProperty value = property.SimpleProperties.GetPropertyByName(lastProperyName);
                            if (value != null)
                                return value.Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                new FOGException("LongitudinalProfileSettingProvider::GetValue", ex, false); 
            }
            // Null means the value was not found or the lookup failed; the typed overloads turn it
            // into their default.
            return null;
        }

        /// <summary>
        /// Work with sub elements
        /// </summary>
        public string[] GetSubElementNames(string taskID)
        {
            try
            {
                if (!string.IsNullOrEmpty(taskID))
                {
                    string[] ids = taskID.Split(".".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (ids.Length > 0)
                    {
                        IFOGComplexProperty property = m_lpSettingsTask.ComplexProperties.GetPropertyByName(ids[0]);
                        if (property != null)
                        {
                            // Unlike GetValue, this descends through every segment and returns
                            // null as soon as one is missing.
                            for (int i = 1; i < ids.Length; i++)
                            {
                                IFOGComplexProperty subProperty = property.ComplexProperties.GetPropertyByName(ids[i]);
                                if (subProperty == null) 
                                    return null;
                                property = subProperty;
                            }
                            // Only child node names are returned, in the collection's index order.
                            // Simple properties are not listed, and a node without children yields
                            // an empty array.
                            string[] subPropertyNames = new string[property.ComplexProperties.Count];
                            for (int j = 0; j < property.ComplexProperties.Count; j++)
                                subPropertyNames[j] = property.ComplexProperties.GetProperty(j).Name;
                            return subPropertyNames;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                new FOGException("LongitudinalProfileSettingProvider::GetValue", ex, false); 
            }
            return null;
        }

        /// <summary>
        /// Load settings
        /// </summary>
        public void LoadSettings()
        {
            // Needs a bound user. These two calls are not wrapped in a catch like the value
            // accessors are.
            m_user.LoadSettings(); 
        }


        /// <summary>
        /// Save settings
        /// </summary>
        public void SaveSettings()
        {
            m_user.SaveSettings();
        }

        #endregion

        public void RemoveAllValues(string taskID)
        {
            RemoveSubtree(taskID);
        }

        /// <summary>
        /// Walks every segment to the target node and stops silently if any segment is missing. Any
        /// exception is swallowed, so a failed removal is not reported.
        /// </summary>
        private void RemoveSubtree(string taskID)
        {
            try
            {
                if (!string.IsNullOrEmpty(taskID))
                {
                    string[] ids = taskID.Split(".".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (ids.Length > 0)
                    {
                        IFOGComplexProperty property = m_lpSettingsTask.ComplexProperties.GetPropertyByName(ids[0]);
                        if (property != null)
                        {
                            // For a path of two or more segments, prevProperty ends as the
                            // target's parent. The target's children are cleared and the target is
                            // then removed from that parent by name, so "A.B.C" empties C and
                            // removes it from B.
                            IFOGComplexProperty prevProperty = property;
                            for (int i = 1; i < ids.Length; i++)
                            {
                                IFOGComplexProperty subProperty = property.ComplexProperties.GetPropertyByName(ids[i]);
                                if (subProperty == null)
                                    return;
                                prevProperty = property;
                                property = subProperty;
                            }
                            if (property.ComplexProperties != null)
                                property.ComplexProperties.Clear();
                            if (property.SimpleProperties != null)
                                property.SimpleProperties.Clear();
                            prevProperty.ComplexProperties.RemoveProperty(property.Name);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
