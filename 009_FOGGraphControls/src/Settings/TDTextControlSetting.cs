/*
 * Leaf setting container for the tabular data editor's text control: it adds no child settings,
 * and GetTemplate returns a fresh instance carrying the same name.
 */
using FOG.Interfaces.Settings;
using FOG.GraphControls.Settings;

namespace FOG.GraphControls.Settings
{
    class TDTextControlSetting : FOGSettingContainer,ITDTextControlSetting
    {
        public TDTextControlSetting(string settingName)
            : base(settingName)
        {

        }

        protected override IBaseSetting GetTemplate()
        {
            return new TDTextControlSetting(SettingName);
        }
    }
}
