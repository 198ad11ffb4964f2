/*
 * Holds the child settings that describe a filled area: a background color, a foreground color, a
 * border line and an integer symbol radius. LoadContent creates the four children under fixed
 * names, and the typed properties fetch them back by those names. InitailizeOwnDefaults gives each
 * child it finds its default value. GetTemplate supplies a fresh instance with the same setting
 * name for the container base to use.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    internal class FOGAreaSetting : FOGSettingContainer, IFOGAreaSetting
	{
        /// <summary>
        /// Child names shared by LoadContent and the property getters; they are protected so
        /// derived classes look up the same children.
        /// </summary>
        protected const string BACK_COLOR_SETTING_NAME = "BackColor";
        protected const string FORE_COLOR_SETTING_NAME = "ForeColor";
        protected const string BORDER_SETTING_NAME = "Border";
        protected const string RADIUS_SYMBOL_SETTING_NAME = "RadiusSymbol";

        public FOGAreaSetting(string settingName)
            : base(settingName)
        {
        }

        #region Settings
        /// <summary>
        /// Each getter casts with as, so it yields null when no child has that name or the child
        /// has another type.
        /// </summary>
        public IFOGColorSetting BackColor
        {
            get
            {
                return GetSetting(BACK_COLOR_SETTING_NAME) as IFOGColorSetting;
            }
        }

        public IFOGColorSetting ForeColor
        {
            get
            {
                return GetSetting(FORE_COLOR_SETTING_NAME) as IFOGColorSetting;
            }
        }

        public IFOGLineSetting Border
        {
            get
            {
                return GetSetting(BORDER_SETTING_NAME) as IFOGLineSetting;
            }
        }

        public IFOGIntSetting RadiusSymbol
        {
            get
            {
                return GetSetting(RADIUS_SYMBOL_SETTING_NAME) as IFOGIntSetting;
            }
            set
            {
                // The value goes straight to AddSetting; the getter returns it only if a lookup by
                // RADIUS_SYMBOL_SETTING_NAME then finds it as an IFOGIntSetting.
                AddSetting(value);
            }
        }
        #endregion

        public override void LoadContent()
        {
            AddSetting(new FOGColorSetting(BACK_COLOR_SETTING_NAME));
            AddSetting(new FOGColorSetting(FORE_COLOR_SETTING_NAME));
            AddSetting(new FOGIntSetting(RADIUS_SYMBOL_SETTING_NAME));
            AddSetting(new FOGLineSetting(BORDER_SETTING_NAME));
        }

        /// <summary>
        /// The null checks let this run even when a child is absent, which then simply gets no
        /// default. Defaults are a transparent back color, a black fore color, a solid black border
        /// of width 1 and a radius of 3.
        /// </summary>
        protected override void InitailizeOwnDefaults()
        {
            if (BackColor != null)
                BackColor.DefaultColor = Color.Transparent;

            if (ForeColor != null)
                ForeColor.DefaultColor = Color.Black;

            if ( Border != null)
            {
                Border.DefaultColor = Color.Black;
                Border.DefaultWidth = 1;
                Border.DefaultDashStyle = DashStyle.Solid;
            }

            if (RadiusSymbol != null)
            {
                RadiusSymbol.DefaultValue = 3;
            }
        }

        /// <summary>
        /// Returns a new container with only the name set; no children are loaded here.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new FOGAreaSetting(SettingName);
        }
	}
}
