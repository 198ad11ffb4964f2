/*
 * Holds three children for a curve legend area: a bool flag, an area setting and a text setting.
 * LoadContent adds them under fixed names, and casting properties read them back.
 * InitailizeOwnDefaults fills defaults into whichever of them exist, reaching into sub-settings of
 * Area and Text. GetTemplate yields an empty instance with the same name.
 */
using FOG.Interfaces.Settings;
using FOG.GraphControls.Settings;
using System.Drawing;

namespace FOG.GraphControls.Settings
{
    class LPCurveLegendAreaSetting : FOGSettingContainer, IProfileCurveLegendAreaSetting
    {
        private const string IS_DRAW_SETTING_NAME = "IsDraw";
        private const string AREA_SETTING_NAME = "Area";
        private const string TEXT_SETTING_NAME = "Text";

        public LPCurveLegendAreaSetting(string settingName)
            : base(settingName)
        {
        }

        public IFOGBoolSetting IsDraw
        {
            get
            {
                return (IFOGBoolSetting)GetSetting(IS_DRAW_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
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

        public IFOGTextSetting Text
        {
            get
            {
                return (IFOGTextSetting)GetSetting(TEXT_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public override void LoadContent()
        {
            AddSetting(new FOGBoolSetting(IS_DRAW_SETTING_NAME));
            AddSetting(new FOGAreaSetting(AREA_SETTING_NAME));
            AddSetting(new FOGTextSetting(TEXT_SETTING_NAME));
        }

        /// <summary>
        /// Each block is skipped when its child is missing. Area needs its BackColor sub-setting,
        /// and Text needs Font, Color and RotateAngle, or the assignment throws
        /// NullReferenceException. Unlike LPDrawAreaSetting, this class gives the area border no
        /// default.
        /// </summary>
        protected override void InitailizeOwnDefaults()
        {
            if (IsDraw != null)
            {
                IsDraw.DefaultValue = true;
            }
            if (Area != null)
            {
                Area.BackColor.DefaultColor = Color.White;
            }
            if (Text != null)
            {
                // Builds a new Font object each time defaults are initialized: Tahoma 10 regular,
                // black, with rotation 0.
                Text.Font.DefaultFont = new Font("Tahoma", 10, FontStyle.Regular);
                Text.Color.DefaultColor = System.Drawing.Color.Black;
                Text.RotateAngle.DefaultValue = 0;
            }
        }

        protected override IBaseSetting GetTemplate()
        {
            return new LPCurveLegendAreaSetting(SettingName);
        }
    }
}
