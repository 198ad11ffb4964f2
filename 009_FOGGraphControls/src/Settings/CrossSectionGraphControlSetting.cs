/*
 * Holds a single child, the work area setting named "WorkArea". LoadContent creates it, and
 * WorkArea reads it back through GetSetting and an explicit cast to ICrossSectionWorkAreaSetting.
 * The setter passes a replacement to AddSetting.
 */
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    internal class CrossSectionGraphControlSetting: FOGSettingContainer, ICSGraphControlSetting
    {
        private const string WORK_AREA_SETTING_NAME = "WorkArea";

        /// <summary>
        /// Constructs the setting.
        /// </summary>
        public CrossSectionGraphControlSetting(string settingName)
            : base(settingName)
        {
        }

        public override void LoadContent()
        {
            AddSetting(new CrossSectionWorkAreaSetting(WORK_AREA_SETTING_NAME));
        }

        public ICrossSectionWorkAreaSetting WorkArea
        {
            get
            {
                return (ICrossSectionWorkAreaSetting)GetSetting(WORK_AREA_SETTING_NAME);
            }
            set
            {
                AddSetting((ISettingContainer)value);
            }
        }

        /// <summary>
        /// Creates a new instance under the current SettingName.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new CrossSectionGraphControlSetting(SettingName);
        }
    }
}
