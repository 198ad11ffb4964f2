/*
 * Holds one area child named Area, created by LoadContent and read back through the Area property.
 * Its defaults leave the area invisible: a fully transparent fill and a transparent border of
 * width 0.
 */
using FOG.Interfaces.Settings;
using System.Drawing;
using FOG.GraphControls.Settings;

namespace FOG.GraphControls.Settings
{
    class LPDrawAreaSetting : FOGSettingContainer, IProfileDrawAreaSetting
    {
        private const string AREA_SETTING_NAME = "Area";

        public LPDrawAreaSetting(string settingName)
            : base(settingName)
        {
        }

        public IFOGAreaSetting Area
        {
            get
            {
                return (IFOGAreaSetting)GetSetting(AREA_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public override void LoadContent()
        {
            AddSetting(new FOGAreaSetting(AREA_SETTING_NAME));
        }

        protected override void InitailizeOwnDefaults()
        {
            if (Area != null)
            {
                // In Color.FromArgb the first argument is alpha, so (0, 0, 0, 0) is fully
                // transparent black.
                Area.BackColor.DefaultColor = Color.FromArgb(0, 0, 0, 0);
                Area.Border.DefaultColor = Color.Transparent;
                Area.Border.DefaultWidth = 0;
            }
        }

        protected override IBaseSetting GetTemplate()
        {
            return new LPDrawAreaSetting(SettingName);
        }
    }
}
