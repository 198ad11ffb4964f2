/*
 * Holds the child settings for an area filled with a two-color gradient: a start color, an end
 * color and a border line. LoadContent registers the three children under fixed names. The
 * properties read them back through GetSetting and write them through AddSetting.
 * InitailizeOwnDefaults sets defaults on whichever children exist, and GetTemplate creates a new
 * instance under the same name.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    internal class FOGGradientAreaSetting : FOGSettingContainer, IFOGGradientAreaSetting
	{
        const string FROM_COLOR_SETTING_NAME = "FromColor";
        const string TO_COLOR_SETTING_NAME = "ToColor";
        const string BORDER_SETTING_NAME = "Border";

        public FOGGradientAreaSetting(string settingName)
            : base(settingName)
        {
        }

        public override void LoadContent()
        {
            AddSetting(new FOGColorSetting(FROM_COLOR_SETTING_NAME));
            AddSetting(new FOGColorSetting(TO_COLOR_SETTING_NAME));
            AddSetting(new FOGLineSetting(BORDER_SETTING_NAME));
        }

        /// <summary>
        /// Each child is checked for null because its getter returns null when the child is missing
        /// or of another type. The gradient defaults run from white to blue, with a transparent,
        /// solid border of width 0.
        /// </summary>
        protected override void InitailizeOwnDefaults()
        {
            if (FromColor != null)
                FromColor.DefaultColor = Color.White;

            if (ToColor != null)
                ToColor.DefaultColor = Color.Blue;

            if (Border != null)
            {
                Border.DefaultColor = Color.Transparent;
                Border.DefaultWidth = 0;
                Border.DefaultDashStyle = DashStyle.Solid;
            }
        }

        #region Settings

        /// <summary>
        /// Getters return null when the named child is missing or not of the cast type; setters
        /// hand the value to AddSetting.
        /// </summary>
        public IFOGColorSetting FromColor
        {
            get
            {
                return GetSetting(FROM_COLOR_SETTING_NAME) as IFOGColorSetting;
            }
            set
            {
                this.AddSetting(value);
            }
        }

        public IFOGColorSetting ToColor
        {
            get
            {
                return GetSetting(TO_COLOR_SETTING_NAME) as IFOGColorSetting;
            }
            set
            {
                this.AddSetting(value);
            }
        }

        public IFOGLineSetting Border
        {
            get
            {
                return GetSetting(BORDER_SETTING_NAME) as IFOGLineSetting;
            }
            set
            {
                this.AddSetting(value);
            }
        }
        #endregion

        /// <summary>
        /// Fresh instance that shares only the setting name; its children are not loaded here.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new FOGGradientAreaSetting(SettingName);
        }
    }
}
