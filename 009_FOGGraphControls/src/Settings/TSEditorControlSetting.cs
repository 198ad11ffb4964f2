/*
 * Container for the time series editor control, holding a graph control child and a text control
 * child. LoadContent registers both under fixed names. The GraphControl and TextControl properties
 * look them up by those names and cast them to their interfaces, and GetTemplate returns a fresh
 * instance with the same name.
 */
namespace FOG.GraphControls.Settings
{
    using FOG.Interfaces.Settings;

    /// <summary>
    /// The Time Series Setting holder
    /// </summary>
    internal class TSEditorControlSetting : FOGSettingContainer, ITSEditorControlSetting
    {
        #region Constants

        /// <summary>
        /// Child keys; the registration in LoadContent and the lookups in the property getters
        /// depend on these names matching.
        /// </summary>
        private const string TS_GRAPH_CONTROL_SETTING_NAME = "GraphControl";
        private const string TS_TEXT_CONTROL_SETTING_NAME = "TextControl";

        #endregion

        #region Constructors

        public TSEditorControlSetting(string settingName) : base(settingName)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The graph child brings its own work area setting, and the text child has no children of
        /// its own.
        /// </summary>
        public override void LoadContent()
        {
            AddSetting(new TSGraphControlSetting(TS_GRAPH_CONTROL_SETTING_NAME));
            AddSetting(new TSTextControlSetting(TS_TEXT_CONTROL_SETTING_NAME));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reads the child registered as GraphControl; the cast fails if something of another type
        /// was stored under that name.
        /// </summary>
        public ITSGraphControlSetting GraphControl
        {
            get { return (ITSGraphControlSetting) GetSetting(TS_GRAPH_CONTROL_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public ITSTextControlSetting TextControl
        {
            get { return (ITSTextControlSetting) GetSetting(TS_TEXT_CONTROL_SETTING_NAME); }
            set { AddSetting(value); }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// A new empty editor container; its children come from LoadContent.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new TSEditorControlSetting(SettingName);
        }

        #endregion
    }
}
