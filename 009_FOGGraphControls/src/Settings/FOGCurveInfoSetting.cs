/*
 * Describes how one curve is shown: name, caption, engine, visibility, whether to draw maximum,
 * minimum and average, and the line style. Each of these is a child setting held in the container
 * under a fixed key. LoadContent creates the children, InitailizeOwnDefaults gives them default
 * values, and the typed properties look them up by key and cast them. GetTemplate supplies a blank
 * instance with the same setting name.
 */
using System;
using System.Drawing;

using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    class FOGCurveInfoSetting : FOGSettingContainer, IFOGCurveInfoSetting
    {
        public FOGCurveInfoSetting(string settingName)
            : base(settingName)
        {
        }

        /// <summary>
        /// Each key is both the name given to the child in LoadContent and the name its getter
        /// looks it up by, so the two must stay equal.
        /// </summary>
        protected const string NAME_SETTING_NAME = "Name";
        protected const string CAPTION_SETTING_NAME = "Caption";
        protected const string ENGINE_NAME = "Engine";
        protected const string IS_VISIBLE_SETTING_NAME = "IsVisible";
        protected const string IS_DRAW_MAX_SETTING_NAME = "IsDrawMax";
        protected const string IS_DRAW_MIN_SETTING_NAME = "IsDrawMin";
        protected const string IS_DRAW_AVR_SETTING_NAME = "IsDrawAvr";
        protected const string LINE_SETTING_NAME = "Line";
        private const string DEFAULT_NAME = "Name";
        private const string DEFAULT_CAPTION = "Caption";

        /// <summary>
        /// Getters return whatever child is registered under the key, cast to the expected type;
        /// setters do not assign a field but hand the object to AddSetting.
        /// </summary>
        public IFOGStringSetting Name
        {
            get { return (IFOGStringSetting)GetSetting(NAME_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGStringSetting Caption
        {
            get { return (IFOGStringSetting)GetSetting(CAPTION_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGIntSetting Engine
        {
            get { return (IFOGIntSetting)GetSetting(ENGINE_NAME); }
            set { AddSetting(value); }
        }
        
        public IFOGBoolSetting IsVisible
        {
            get { return (IFOGBoolSetting)GetSetting(IS_VISIBLE_SETTING_NAME); }
            set { AddSetting(value); }
        }

        /// <summary>
        /// Held in a plain field, not as a child setting, so LoadContent and the defaults below
        /// leave it untouched.
        /// </summary>
        protected bool m_isExternal;
        public bool IsExternal
        {
            get { return m_isExternal; }
            set { m_isExternal = value; }
        }
        
        public IFOGBoolSetting IsDrawMax
        {
            get { return (IFOGBoolSetting)GetSetting(IS_DRAW_MAX_SETTING_NAME); }
            set { AddSetting(value); }
        }
        
        public IFOGBoolSetting IsDrawMin
        {
            get { return (IFOGBoolSetting)GetSetting(IS_DRAW_MIN_SETTING_NAME); }
            set { AddSetting(value); }
        }
        
        public IFOGBoolSetting IsDrawAvr
        {
            get { return (IFOGBoolSetting)GetSetting(IS_DRAW_AVR_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGLineSetting Line
        {
            get { return (IFOGLineSetting)GetSetting(LINE_SETTING_NAME); }
            set { AddSetting(value); }
        }

        /// <summary>
        /// Registers all eight children, each under the key its property reads.
        /// </summary>
        public override void LoadContent()
        {
            AddSetting(new FOGStringSetting(NAME_SETTING_NAME));
            AddSetting(new FOGStringSetting(CAPTION_SETTING_NAME));
            AddSetting(new FOGIntSetting(ENGINE_NAME));
            AddSetting(new FOGBoolSetting(IS_VISIBLE_SETTING_NAME));
            AddSetting(new FOGBoolSetting(IS_DRAW_MAX_SETTING_NAME));
            AddSetting(new FOGBoolSetting(IS_DRAW_MIN_SETTING_NAME));
            AddSetting(new FOGBoolSetting(IS_DRAW_AVR_SETTING_NAME));
            AddSetting(new FOGLineSetting(LINE_SETTING_NAME));
        }

        /// <summary>
        /// Each null check skips a child that is not registered. The resulting defaults are
        /// visible, no maximum, minimum or average markers, engine None, and a solid black line one
        /// unit wide.
        /// </summary>
        protected override void InitailizeOwnDefaults()
        {
            if (Name != null)
            {
                Name.DefaultValue = DEFAULT_NAME;
            }

            if (Caption != null)
            {
                Caption.DefaultValue = DEFAULT_CAPTION;
            }

            if (Engine != null)
            {
                // Stored as the enum's integer value because the child is an int setting.
                Engine.DefaultValue = (Int32)ProjectTypes.None;
            }

            if (IsVisible != null)
            {
                IsVisible.DefaultValue = true;
            }

            if (IsDrawMax != null)
            {
                IsDrawMax.DefaultValue = false;
            }

            if (IsDrawMin != null)
            {
                IsDrawMin.DefaultValue = false;
            }

            if (IsDrawAvr != null)
            {
                IsDrawAvr.DefaultValue = false;
            }

            if (Line != null)
            {
                Line.DefaultColor = Color.Black;
                Line.DefaultWidth = 1;
                Line.DefaultDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            }
        }

        protected override FOG.Interfaces.Settings.IBaseSetting GetTemplate()
        {
            return new FOGCurveInfoSetting(SettingName);
        }
    }
}
