/*
 * Form-level container for the time series editor, holding one editor control setting under the
 * name Editor. LoadContent creates that child, and TSEditor looks it up by name.
 */
using FOG.Interfaces;

namespace FOG.GraphControls.Settings
{
    using FOG.Interfaces.Settings;

    /// <summary>
    /// The Time Series Form Setting holder
    /// </summary>
    internal class TSEditorFormSetting : FOGSettingContainer, ITSEditorFormSetting
    {
        #region Constants

        private const string TS_EDITOR_SETTING_NAME = "Editor";

        #endregion

        #region Constructors

        public TSEditorFormSetting(string settingName) : base(settingName)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Registering the editor control makes its LoadContent add the graph and text children, so
        /// the form's tree reaches down to the work area.
        /// </summary>
        public override void LoadContent()
        {
            AddSetting(new TSEditorControlSetting(TS_EDITOR_SETTING_NAME));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Getter and LoadContent share the key Editor; a value assigned here should carry that
        /// name to be found again.
        /// </summary>
        public ITSEditorControlSetting TSEditor
        {
            get { return (ITSEditorControlSetting) GetSetting(TS_EDITOR_SETTING_NAME); }
            set { AddSetting(value); }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// A new instance of the same type and name.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new TSEditorFormSetting(SettingName);
        }

        #endregion
    }
}
