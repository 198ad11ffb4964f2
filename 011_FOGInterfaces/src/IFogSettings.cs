using System.Collections.Generic;
using System.Windows.Forms;
namespace FOG.Interfaces
{
    /// <summary>
    /// The FOG for ArcGIS Settings dialog hosts a setting panel for each extension/ assembly.
    /// </summary> 
    public interface IFogSettings
    {
        /// <summary>
        /// Panels are applied in ApplyingPriority order.
        /// </summary>
        void Apply();
        Control Control { get; }
        bool HasSubSettings { get; }
        string Name { get; }
        string DisplayName { get; }
        IEnumerable<IFogSettings> SubSettings { get; }
        void Initialize();
        /// <summary>
        /// If false the panel cannot change its settings.
        /// </summary>
        bool CanModifySettings();

        int ApplyingPriority { get; set; }

        /// <summary>
        /// Frees the panel's controls once the dialog closes.
        /// </summary>
        void DisposeControls();
    }

    /// <summary>
    /// IFogSettingsManager is the interface to atomatically store or read a setting with IO from the valid
    /// registry or user config file e.g.
    /// </summary>
    public interface IFogSettingsManager
    {
        #region methods
        /// <summary>
        /// Blocks until the settings dialog is closed.
        /// </summary>
        DialogResult ShowGeneralDialogAsModal();
        void ShowGeneralDialog();
        #endregion

        #region properties
        IGeneralProjectSettings ProjectSettings { get;}

        FOG.Interfaces.Settings.ILongitudinalProfileSettingProvider LongitudinalProfileSettingsProvider { get; }
        #endregion

        // to save/read application settings from file
        void Load();
        /// <summary>
        /// Writes settings back to their store.
        /// </summary>
        void Store();
    }
}
