namespace FOG.Interfaces
{
    /// <summary>
    /// The FOG for ArcGIS Toolcontrol posesses the toolingWindow hosting with its tasklist. The tasks in it are devided
    /// into primary, secondary, teritary:
    /// Primary, such as elements like inlets, connectionpoints etc.
    /// Secondary tasks such as longitudinal profile for rivers
    /// Teritary tasks:
    /// </summary> 
    public interface IFogToolControl : ICalveNiaChangeListener
    {
        /// <summary>
        /// Resets the task category.
        /// </summary>
        void ResetCategory();
        /// <summary>
        /// Rebuilds the control view.
        /// </summary>
        void ReloadControlView();
    }
}
