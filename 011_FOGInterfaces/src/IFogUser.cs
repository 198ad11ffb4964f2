using System;
using System.Linq;
using ESRI.ArcGIS.Framework;

namespace FOG.Interfaces
{
	/// <summary>
	/// Per-user store of settings and recent projects; values are keyed by a task ID plus a
	/// property name.
	/// </summary>
	public interface IFogUser
	{
		string UserName { get; }

		IFogUserSettings Settings { get; }

		IFOGRecentProjects RecentProjects { get; }

		/// <summary>
		/// Removes this user's stored data; what it deletes lies with the implementation.
		/// </summary>
		void Delete();

		/// <summary>
		/// Settings live in memory between this call and SaveSettings; values set before a load can
		/// be replaced by the load.
		/// </summary>
		void LoadSettings();

		/// <summary>
		/// Persists the values set through SetValue and SetTypedValue; without this call they are
		/// not written out.
		/// </summary>
		void SaveSettings();

    /// <summary>
    /// Removes all values that were saved in GetValue and SetValue calls
    /// for this task ID.
    /// </summary>
    /// <param name="taskID">ID of the task.</param>
    /// <returns>True if values are deleted; otherwise, false.</returns>
    bool RemoveAllValues(string taskID);

    /// <summary>
    /// Removes the specified value from the settings.
    /// </summary>
    /// <param name="taskID">ID of the task.</param>
    /// <param name="value">The value to remove.</param>
    bool RemoveValue(string taskID, object value);

    /// <summary>
    /// Sets the setting's value to the property's value which is identified by the id param.
    /// </summary>
    /// <param name="taskID">ID of the task.</param>
    /// <param name="propertyName">Setting's name.</param>
    /// <param name="value">Value to set.</param>
    void SetValue(string taskID, string propertyName, object value);

    /// <summary>
    /// Gets the property's value which is identified by the id param.
    /// </summary>
    /// <param name="taskID">ID of the task.</param>
    /// <param name="propertyName">Setting's name.</param>
    /// <returns>The property's value</returns>
    object GetValue(string taskID, string propertyName, object defaultValue);

    /// <summary>
    /// Gets the property's value which is identified by the id param.
    /// </summary>
    /// <param name="taskID">ID of the task.</param>
    /// <param name="propertyName">Setting's name.</param>
    /// <returns>The property's value</returns>
    bool GetValue(string taskID, string propertyName, bool defaultValue);

    /// <summary>
    /// Gets the property's value which is identified by the id param.
    /// </summary>
    /// <param name="taskID">ID of the task.</param>
    /// <param name="propertyName">Setting's name.</param>
    /// <returns>The property's value</returns>
    int GetValue(string taskID, string propertyName, int defaultValue);

    /// <summary>
    /// Gets the property's value which is identified by the id param.
    /// </summary>
    /// <param name="taskID">ID of the task.</param>
    /// <param name="propertyName">Setting's name.</param>
    /// <returns>The property's value</returns>
    float GetValue(string taskID, string propertyName, float defaultValue);

    /// <summary>
    /// Gets the property's value which is identified by the id param.
    /// </summary>
    /// <param name="taskID">ID of the task.</param>
    /// <param name="propertyName">Setting's name.</param>
    /// <returns>The property's value</returns>
    double GetValue(string taskID, string propertyName, double defaultValue);

    /// <summary>
    /// Gets the property's value which is identified by the id param.
    /// </summary>
    /// <param name="taskID">ID of the task.</param>
    /// <param name="propertyName">Setting's name.</param>
    /// <returns>The property's value</returns>
    string GetValue(string taskID, string propertyName, string defaultValue);

    /// <summary>
    /// Sets the setting's value to the property's value which is identified by the id param.
    /// </summary>
    /// <param name="taskID">ID of the task.</param>
    /// <param name="propertyName">Setting's name.</param>
    /// <param name="value">Value to set.</param>
    void SetTypedValue<T>(string taskId, string propertyName, T value);

    /// <summary>
    /// Gets the property's value which is identified by the id param.
    /// </summary>
    /// <param name="taskID">ID of the task.</param>
    /// <param name="propertyName">Setting's name.</param>
    /// <returns>The property's value</returns>
    System.Nullable<T> GetNullableTypedValue<T>(string taskId, string propertyName) where T: struct;

    /// <summary>
    /// Gets the property's value which is identified by the id param.
    /// </summary>
    /// <param name="taskID">ID of the task.</param>
    /// <param name="propertyName">Setting's name.</param>
    /// <returns>The property's value</returns>
    T GetTypedValue<T>(string taskId, string propertyName) where T : class;
}
}
