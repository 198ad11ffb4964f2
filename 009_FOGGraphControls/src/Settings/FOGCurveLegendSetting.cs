/*
 * Wraps a single CurveSetSetting child named CurveSet. LoadContent creates it, the CurveSet
 * property fetches it by name with a cast, and the setter hands a replacement to AddSetting. The
 * class sets no defaults of its own, and GetTemplate returns an empty instance with the same name.
 */
using FOG.Interfaces.Settings;
using FOG.GraphControls.Settings;

namespace FOG.GraphControls.Settings
{
    class FOGCurveLegendSetting : FOGSettingContainer, IFOGCurveLegendSetting
    {
        private const string CURVE_SET_SETTING_NAME = "CurveSet";

        public FOGCurveLegendSetting(string settingName)
            : base(settingName)
        {
        }

        public ICurveSetSetting CurveSet
        {
            get
            {
                return (ICurveSetSetting)GetSetting(CURVE_SET_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public override void LoadContent()
        {
            AddSetting(new CurveSetSetting(CURVE_SET_SETTING_NAME));
        }

        protected override IBaseSetting GetTemplate()
        {
            return new FOGCurveLegendSetting(SettingName);
        }
    }
}
