/*
 * Holds five children for a legend area: a flag for drawing text, a text setting, and three
 * integers named WidthIndicator, WidthLine and RadiusPoint. LoadContent creates them under fixed
 * names, and the properties read them back by name with a cast. InitailizeOwnDefaults fills in
 * defaults for whichever children exist, and GetTemplate yields an empty instance with the same
 * name.
 */
using FOG.Interfaces.Settings;
using System.Drawing;
using FOG.GraphControls.Settings;

namespace FOG.GraphControls.Settings
{
    class LPLegendAreaSetting : FOGSettingContainer, IProfileLegendAreaSetting
    {
        #region Constants

        private const string IS_DRAW_TEXT_SETTING_NAME = "IsDrawText";
        private const string TEXT_SETTING_NAME = "Text";
        private const string WIDTH_INDICATOR_SETTING_NAME = "WidthIndicator";
        private const string WIDTH_LINE_SETTING_NAME = "WidthLine";
        private const string RADIUS_POINT_SETTING_NAME = "RadiusPoint";

        #endregion

        public LPLegendAreaSetting(string settingName)
            : base(settingName)
        {
        }

        public IFOGBoolSetting IsDrawText
        {
            get
            {
                return (IFOGBoolSetting)GetSetting(IS_DRAW_TEXT_SETTING_NAME);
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

        /// <summary>
        /// WidthIndicator, WidthLine and RadiusPoint are independent int settings. Nothing in this
        /// class relates their values to one another.
        /// </summary>
        public IFOGIntSetting WidthIndicator
        {
            get
            {
                return (IFOGIntSetting)GetSetting(WIDTH_INDICATOR_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public IFOGIntSetting WidthLine
        {
            get
            {
                return (IFOGIntSetting)GetSetting(WIDTH_LINE_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public IFOGIntSetting RadiusPoint
        {
            get
            {
                return (IFOGIntSetting)GetSetting(RADIUS_POINT_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public override void LoadContent()
        {
            AddSetting(new FOGBoolSetting(IS_DRAW_TEXT_SETTING_NAME));
            AddSetting(new FOGTextSetting(TEXT_SETTING_NAME));
            AddSetting(new FOGIntSetting(WIDTH_INDICATOR_SETTING_NAME));
            AddSetting(new FOGIntSetting(WIDTH_LINE_SETTING_NAME));
            AddSetting(new FOGIntSetting(RADIUS_POINT_SETTING_NAME));
        }

        /// <summary>
        /// Each block is skipped when its child is missing. Text also needs its Font, Color and
        /// RotateAngle sub-settings present, or the assignment throws NullReferenceException.
        /// </summary>
        protected override void InitailizeOwnDefaults()
        {
            if (IsDrawText != null)
            {
                IsDrawText.DefaultValue = true;
            }
            if (Text != null)
            {
                Text.Font.DefaultFont = new Font("Tahoma", 10, FontStyle.Regular);
                Text.Color.DefaultColor = System.Drawing.Color.Black;
                // Rotation defaults to 45 here, whereas LPCurveLegendAreaSetting gives its text a
                // rotation of 0.
                Text.RotateAngle.DefaultValue = 45;
            }
            if (WidthIndicator != null)
            {
                // The three integers default to 16, 6 and 3 and are stored with no range checks.
                WidthIndicator.DefaultValue = 16;
            }
            if (WidthLine != null)
            {
                WidthLine.DefaultValue = 6;
            }
            if (RadiusPoint != null)
            {
                RadiusPoint.DefaultValue = 3;
            }
        }

        protected override IBaseSetting GetTemplate()
        {
            return new LPLegendAreaSetting(SettingName);
        }
    }
}
