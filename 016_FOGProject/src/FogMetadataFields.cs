/*
 * Keeps metadata values as strings in a dictionary keyed by property name and mirrors them into
 * one task with a fixed ID inside a tasks collection that the XML serializer writes under TASKS.
 * OnBeforeSerialize copies each dictionary entry into a simple property of that task, writing null
 * as an empty string. OnAfterDeserialize rebuilds the dictionary from the task's properties,
 * turning empty strings back into null. InitializeByDefault, or the serializer setting Tasks_2,
 * must come first, because every task lookup reads that collection.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using FOG.Common;
using FOG.Interfaces;
using System.Runtime.InteropServices;

namespace FOG.Project {
  [Serializable]
  [ComVisible(false)]
  [XmlRoot("METADATA", IsNullable = false)]
  public sealed class FogMetadataFields : IFogMetadataFields {

    internal const string METADATA_TASK_ID = "Metadata fields";

    /// <summary>
    /// Because both null and an empty string are written as this marker, both read back as null
    /// after a round trip.
    /// </summary>
    internal static readonly string METADATA_NULL_VALUE = string.Empty;

    /// <summary>
    /// SetValue converts every value first, so entries are strings or null.
    /// </summary>
    private IDictionary<string, object> m_metadataValues = new Dictionary<string, object>();

    private FOGTasks m_tasks = null;

    #region IFogMetadataFields members

    public void SetValue(string propertyName, object propertyValue) {
      // For example, the int 42 is stored as "42", and null stays null.
      string valueToSet = this.ConvertValueToString(propertyValue);
      m_metadataValues[propertyName] = valueToSet;
    }

    public object GetValue(string propertyName) {
      object val = null;
      // An unknown name gives null, the same result as a stored null.
      m_metadataValues.TryGetValue(propertyName, out val);
      return val;
    }

    private IFogTask CreateMetadataTask() {
      // The fixed ID is the only way MetedataTask finds this task again.
      IFogTask task = new FogTask() { ID = METADATA_TASK_ID };
      try {
        this.Tasks.AddTask(task);
      } catch (Exception e) {
        throw new Exception("Can't add task to metadata", e);
      }
      return task;
    }

    #endregion

    public bool IsDifferentValue(string propertyName, object propertyValue) {
      IFogTask task = this.MetedataTask;
      // nothing to compare
      if (task == null) {
        return true;
      }
      // Returns true unless the task, a property of that name and a dictionary entry all exist;
      // otherwise only the string forms are compared, so a stored "5" and an int 5 are not
      // different.
      IFOGSimpleProperty prop = task.SimpleProperties.GetPropertyByName(propertyName);
      if (prop == null) {
        return true;
      }
      if (!m_metadataValues.ContainsKey(propertyName)) {
        return true;
      }
      string toCompare = this.ConvertValueToString(propertyValue);
      return toCompare != this.ConvertValueToString(m_metadataValues[propertyName]);
    }

    private string ConvertValueToString(object propertyValue) {
      return propertyValue != null ? propertyValue.ToString() : null;
    }

    private IFogTask MetedataTask {
      get {
        return Tasks.GetTaskByID(METADATA_TASK_ID);
      }
    }

    public void InitializeByDefault() {
      this.m_tasks = new FOGTasks();
      this.CreateMetadataTask();
    }

    public void OnAfterDeserialize() {
      m_metadataValues.Clear();
      IFOGSimpleProperties props = this.MetedataTask.SimpleProperties;
      for (int i = 0; i < props.Count; i++) {
        string value = props.get_PropertyValue(i);
        if (value == METADATA_NULL_VALUE) {
          value = null;
        }
        // Indexer assignment, so for a repeated property name the last value wins.
        m_metadataValues[props.get_PropertyName(i)] = value;
      }
    }

    public void OnBeforeSerialize() {
      if (this.MetedataTask == null) {
        this.CreateMetadataTask();
      }
      IFogTask t = this.MetedataTask;
      // Only names in the dictionary are written; properties in the task with other names are left
      // as they are.
      foreach (KeyValuePair<string, object> kvp in m_metadataValues) {
        string name = kvp.Key;
        object val = kvp.Value;
        IFOGSimpleProperty prop = t.SimpleProperties.GetPropertyByName(name);
        if (prop == null) {
          prop = new FogSimpleProperty() { Name = name };
          t.SimpleProperties.AddProperty(prop);
        }
        prop.Value = val != null ? val.ToString() : METADATA_NULL_VALUE;
      }
    }

    [XmlIgnore]
    private IFOGTasks Tasks {
      get {
        return this.m_tasks;
      }
    }

    /// <summary>
    /// The serializer reads and sets the collection through this property; it shares m_tasks with
    /// Tasks.
    /// </summary>
    [XmlElement("TASKS", typeof(FOGTasks))]
    public FOGTasks Tasks_2 {
      get {
        return this.m_tasks;
      }
      set {
        this.m_tasks = value;
      }
    }
  }
}
