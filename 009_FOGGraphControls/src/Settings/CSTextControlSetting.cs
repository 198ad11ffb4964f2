/*
 * A setting container implementing ICSTextControlSetting that adds no children or properties;
 * GetTemplate returns a new instance with the same name.
 */
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    internal class CSTextControlSetting : FOGSettingContainer, ICSTextControlSetting
    {

        /// <summary>
        /// Constructs the setting.
        /// </summary>
        public CSTextControlSetting(string settingName)
            : base(settingName)
        {
        }
       
        protected override IBaseSetting GetTemplate()
        {
            return new CSTextControlSetting(SettingName);
        }
    }
}
