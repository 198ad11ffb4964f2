/*
 * Settings for a chart axis area and its ruler. AxisAreaSetting holds a visibility flag, a ruler
 * and a text setting. AxisRulerAreaSetting holds a line, a text, an integer breadth and four
 * drawing flags. Each class registers its children in LoadContent under fixed names, and its typed
 * properties look those children up again by name and cast them. Then InitailizeOwnDefaults sets
 * default values: the axis is visible, and the ruler has a black 1-wide solid line, Tahoma 10
 * regular black text at angle 0, a breadth of 15 and all four flags on. GetTemplate returns a new
 * empty instance of the same type and name.
 */
using FOG.GraphControls.Settings;

namespace FOG.GraphControls.Settings
{
    using FOG.Interfaces;
    using FOG.Interfaces.Settings;

    /// <summary>
    /// Chart area settings
    /// </summary>
    internal class AxisAreaSetting : FOGSettingContainer, IAxisAreaSetting
    {
        #region Constants

        /// <summary>
        /// Protected so that derived settings can reach the same children by the same keys.
        /// </summary>
        protected const string IS_VISIBLE_SETTING_NAME = "IsVisible";
        protected const string AXIS_RULER_SETTING_NAME = "AxisRuler";
        protected const string TEXT_SETTING_NAME = "Text";

        #endregion

        #region Constructors

        public AxisAreaSetting(string settingName) : base(settingName)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Visibility flag for the whole axis area; its default is true.
        /// </summary>
        public IFOGBoolSetting IsVisible
        {
            get { return (IFOGBoolSetting) GetSetting(IS_VISIBLE_SETTING_NAME); }
            set { AddSetting(value); }
        }

        /// <summary>
        /// The nested ruler container, with its own line, text, breadth and flags.
        /// </summary>
        public IAxisRulerAreaSetting AxisRuler
        {
            get { return (IAxisRulerAreaSetting) GetSetting(AXIS_RULER_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGTextSetting Text
        {
            get { return (IFOGTextSetting) GetSetting(TEXT_SETTING_NAME); }
            set { AddSetting(value); }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The children registered here are the ones the getters and InitailizeOwnDefaults read, so
        /// a name change has to be made in both places.
        /// </summary>
        public override void LoadContent()
        {
            AddSetting(new FOGBoolSetting(IS_VISIBLE_SETTING_NAME));
            AddSetting(new AxisRulerAreaSetting(AXIS_RULER_SETTING_NAME));
            AddSetting(new FOGTextSetting(TEXT_SETTING_NAME));
        }

        /// <summary>
        /// IsVisible is used without a null check, so this relies on LoadContent having registered
        /// it first.
        /// </summary>
        protected override void InitailizeOwnDefaults()
        {
            IsVisible.DefaultValue = true;
        }

        /// <summary>
        /// A new axis area with this name and no copied values.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new AxisAreaSetting(SettingName);
        }

        #endregion
    }

    /// <summary>
    /// Ruler settings
    /// </summary>
    internal class AxisRulerAreaSetting : FOGSettingContainer, IAxisRulerAreaSetting
    {
        #region Constants

        private const string LINE_SETTING_NAME = "Line";
        /// <summary>
        /// The same key Text as in AxisAreaSetting; this is no clash, since each container keeps
        /// its own children.
        /// </summary>
        private const string TEXT_SETTING_NAME = "Text";
        /// <summary>
        /// An integer setting with a default of 15; the unit is set by whatever code draws the
        /// ruler.
        /// </summary>
        private const string LINE_AREA_BREADTH_SETTING_NAME = "LineAreaBreadth";
        private const string IS_DRAW_MAJOR_MARKS_SETTING_NAME = "IsDrawMajorMarks";
        private const string IS_DRAW_MINOR_MARKS_SETTING_NAME = "IsDrawMinorMarks";
        private const string IS_DRAW_UNITS_SETTING_NAME = "IsDrawUnits";
        private const string IS_DRAW_VALUES_SETTING_NAME = "IsDrawValues";

        #endregion

        #region Constructors

        public AxisRulerAreaSetting(string settingName) : base(settingName)
        {
        }

        #endregion

        #region Properties

        public IFOGLineSetting Line
        {
            get { return (IFOGLineSetting) GetSetting(LINE_SETTING_NAME); }
            // The cast to ISettingContainer fixes which AddSetting parameter type receives the
            // line setting; other setters pass the value uncast.
            set { AddSetting((ISettingContainer) value); }
        }

        public IFOGTextSetting Text
        {
            get { return (IFOGTextSetting) GetSetting(TEXT_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGIntSetting LineAreaBreadth
        {
            get { return (IFOGIntSetting) GetSetting(LINE_AREA_BREADTH_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGBoolSetting IsDrawMajorMarks
        {
            get { return (IFOGBoolSetting) GetSetting(IS_DRAW_MAJOR_MARKS_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGBoolSetting IsDrawMinorMarks
        {
            get { return (IFOGBoolSetting) GetSetting(IS_DRAW_MINOR_MARKS_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGBoolSetting IsDrawUnits
        {
            get { return (IFOGBoolSetting) GetSetting(IS_DRAW_UNITS_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGBoolSetting IsDrawValues
        {
            get { return (IFOGBoolSetting) GetSetting(IS_DRAW_VALUES_SETTING_NAME); }
            set { AddSetting(value); }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Registers seven children: a line, a text, a breadth and four flags. Every getter in this
        /// class depends on one of them.
        /// </summary>
        public override void LoadContent()
        {
            AddSetting(new FOGLineSetting(LINE_SETTING_NAME));
            AddSetting(new FOGTextSetting(TEXT_SETTING_NAME));
            AddSetting(new FOGIntSetting(LINE_AREA_BREADTH_SETTING_NAME));
            AddSetting(new FOGBoolSetting(IS_DRAW_MAJOR_MARKS_SETTING_NAME));
            AddSetting(new FOGBoolSetting(IS_DRAW_MINOR_MARKS_SETTING_NAME));
            AddSetting(new FOGBoolSetting(IS_DRAW_UNITS_SETTING_NAME));
            AddSetting(new FOGBoolSetting(IS_DRAW_VALUES_SETTING_NAME));
        }

        /// <summary>
        /// Line, Text and LineAreaBreadth are null-checked, but the four flags below are not, so
        /// those must be registered before this runs.
        /// </summary>
        protected override void InitailizeOwnDefaults()
        {
            if (Line != null)
            {
                Line.DefaultColor = System.Drawing.Color.Black;
                Line.DefaultWidth = 1;
                Line.DefaultDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            }

            if (Text != null)
            {
                // Each call creates a new Font object for the default.
                Text.Font.DefaultFont = new System.Drawing.Font("Tahoma", 10, System.Drawing.FontStyle.Regular);
                Text.Color.DefaultColor = System.Drawing.Color.Black;
                Text.RotateAngle.DefaultValue = 0;
            }

            if (LineAreaBreadth != null)
            {
                LineAreaBreadth.DefaultValue = 15;
            }

            // All four ruler parts (major marks, minor marks, units and values) are drawn by
            // default.
            IsDrawMajorMarks.DefaultValue = true;
            IsDrawMinorMarks.DefaultValue = true;
            IsDrawUnits.DefaultValue = true;
            IsDrawValues.DefaultValue = true;
        }

        /// <summary>
        /// A new empty ruler setting with the same name.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new AxisRulerAreaSetting(SettingName);
        }

        #endregion
    }
}
