/*
 * Groups two child settings, "GraphControl" and "TextControl", which LoadContent creates. The
 * GraphControl and TextControl getters fetch them back by those names with an explicit cast, and
 * the setters pass a replacement to AddSetting.
 */
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    internal class CSEditorControlSetting:FOGSettingContainer, ICSEditorControlSetting
    {
        private const string CS_GRAPH_CONTROL_SETTING_NAME = "GraphControl";
        private const string CS_TEXT_CONTROL_SETTING_NAME = "TextControl";

        /// <summary>
        /// Constructs the setting.
        /// </summary>
        public CSEditorControlSetting(string settingName)
            : base(settingName)
        {
        }

        public override void LoadContent()
        {
            AddSetting(new CrossSectionGraphControlSetting(CS_GRAPH_CONTROL_SETTING_NAME));
            AddSetting(new CSTextControlSetting(CS_TEXT_CONTROL_SETTING_NAME));
        }

        public ICSGraphControlSetting GraphControl
        {
            get
            {
                // If the child stored under this name does not implement ICSGraphControlSetting,
                // the explicit cast throws InvalidCastException.
                return (ICSGraphControlSetting)GetSetting(CS_GRAPH_CONTROL_SETTING_NAME);
            }
            set
            {
                // The value must be an ISettingContainer, otherwise the cast throws; a null value
                // passes the cast unchanged.
                AddSetting((ISettingContainer)value);
            }
        }

        public ICSTextControlSetting TextControl
        {
            get
            {
                return (ICSTextControlSetting)GetSetting(CS_TEXT_CONTROL_SETTING_NAME);
            }
            set
            {
                AddSetting((ISettingContainer)value);
            }
        }

        /// <summary>
        /// Returns a new instance with the same setting name.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new CSEditorControlSetting(SettingName);
        }
    }
}
