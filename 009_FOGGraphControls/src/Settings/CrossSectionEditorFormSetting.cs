/*
 * Top-level container holding one child, the editor setting named "Editor", which LoadContent
 * creates. CSEditor reads it back through GetSetting and an explicit cast.
 */
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    public class CrossSectionEditorFormSetting : FOGSettingContainer, ICrossSectionEditorFormSetting
    {
        private const string CS_EDITOR_SETTING_NAME = "Editor";
      
        /// <summary>
        /// Constructs the setting.
        /// </summary>
        public CrossSectionEditorFormSetting(string settingName)
            : base(settingName)
        {
        }

        public override void LoadContent()
        {
            AddSetting(new CSEditorControlSetting(CS_EDITOR_SETTING_NAME));
        }

        public ICSEditorControlSetting CSEditor
        {
            get
            {
                return (ICSEditorControlSetting)GetSetting(CS_EDITOR_SETTING_NAME);
            }
            // The setter casts to ISettingContainer before AddSetting, so a value not implementing
            // it throws.
            set
            {
                AddSetting((ISettingContainer)value);
            }
        }

        /// <summary>
        /// Builds a new instance under the same setting name.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new CrossSectionEditorFormSetting(SettingName);
        }
    }
}
