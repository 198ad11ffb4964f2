/*
 * Container with no children or defaults of its own. GetTemplate returns a new empty instance with
 * the same setting name.
 */
using FOG.Interfaces.Settings;
using FOG.GraphControls.Settings;

namespace FOG.GraphControls.Settings
{
    class CrossSectionDrawAreaSetting : FOGSettingContainer, ICSDrawAreaSetting
    {
        public CrossSectionDrawAreaSetting(string settingName)
            : base(settingName)
        {
        }

        protected override IBaseSetting GetTemplate()
        {
            return new CrossSectionDrawAreaSetting(SettingName);
        }
    }
}
