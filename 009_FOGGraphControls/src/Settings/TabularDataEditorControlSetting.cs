/*
 * Setting container for the tabular data editor control, with two named children, the graph
 * control setting and the text control setting. LoadContent adds both, and the GraphControl and
 * TextControl properties fetch them back by the same name constants.
 */
using FOG.Interfaces.Settings;
using FOG.GraphControls.Settings;

namespace FOG.GraphControls.Settings
{
    class TabularDataEditorControlSetting : FOGSettingContainer,ITabularDataEditorControlSetting
    {

        private const string GRAPH_CONTROL_SETTING_NAME = "GraphControl";
        private const string TEXT_CONTROL_SETTING_NAME = "TextControl";

        public TabularDataEditorControlSetting(string settingName)
            : base(settingName)
        {
        }

        public override void LoadContent()
        {
            AddSetting(new TabularDataGraphControlSetting(GRAPH_CONTROL_SETTING_NAME));
            AddSetting(new TDTextControlSetting(TEXT_CONTROL_SETTING_NAME));
        }

        public ITabularDataGraphControlSetting GraphControl
        {
            get 
            {
                // If GetSetting returns null, the cast passes null through. If the setting stored
                // under this name does not implement the interface, the cast throws
                // InvalidCastException.
                return (ITabularDataGraphControlSetting)GetSetting(
                    GRAPH_CONTROL_SETTING_NAME);
            }
        }

        public ITDTextControlSetting TextControl
        {
            get
            {
                return (ITDTextControlSetting)GetSetting(
                    TEXT_CONTROL_SETTING_NAME);
            }
        }

        protected override IBaseSetting GetTemplate()
        {
            return new TabularDataEditorControlSetting(SettingName);
        }
    }
}
