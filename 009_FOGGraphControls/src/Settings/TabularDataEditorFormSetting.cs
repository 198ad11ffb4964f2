/*
 * Top-level setting container for the tabular data editor form. LoadContent adds one child, the
 * editor control setting named TDEditor, which the TabularDataEditor property later looks up by
 * that name and casts to its interface.
 */
using FOG.Interfaces.Settings;
using FOG.GraphControls.Settings;

namespace FOG.GraphControls.Settings
{
    class TabularDataEditorFormSetting : FOGSettingContainer
    {
        private const string TD_EDITOR_SETTING_NAME = "TDEditor";

        public TabularDataEditorFormSetting(string settingName)
            : base(settingName)
        { 
        }

        public override void LoadContent()
        {
            AddSetting(new TabularDataEditorControlSetting(TD_EDITOR_SETTING_NAME));
        }

        public ITabularDataEditorControlSetting TabularDataEditor
        {
            get
            {
                return (ITabularDataEditorControlSetting)GetSetting(TD_EDITOR_SETTING_NAME);
            }
        }

        protected override IBaseSetting GetTemplate()
        {
            return new TabularDataEditorFormSetting(SettingName);
        }
    }
}
