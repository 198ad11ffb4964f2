/*
 * Holds the child settings for a graph background: a bool flag with an area setting, an integer
 * type, a top and a bottom color, a string path, two line visibility flags, and, for each of X and
 * Y, a plain and a signed mark line, each with its own on/off flag. LoadContent creates every
 * child under a name constant, and the typed properties fetch the child back by that same
 * constant. InitailizeOwnDefaults then writes default values into whichever children exist.
 * Defaults depend on LoadContent having run first, because each default block is skipped when its
 * property returns null.
 */
using System.ComponentModel;
using System.Drawing.Drawing2D;
using FOG.Interfaces.Settings;
using FOG.GraphControls.Settings;
using ESRI.ArcGIS.Carto;

namespace FOG.GraphControls.Settings
{
    class BackgroundAreaSetting : FOGSettingContainer, IBackgroundAreaSetting
    {
        #region Members

        /// <summary>
        /// Each constant is the single key shared by LoadContent, which registers a child under it,
        /// and by the matching property getter, which looks the child up with it. Keeping one
        /// constant per child keeps both sides in step.
        /// </summary>
        private const string TYPE_BACKGROUND_AREA_SETTING_NAME = "TypeBackgroundArea";
        private const string TOP_COLOR_SETTING_NAME = "TopColor";
        private const string BOTTOM_COLOR_SETTING_NAME = "BottomColor";
        private const string BACK_BITMAP_PATH_SETTING_NAME = "BackBitmapPath";

        private const string IS_VISIBLE_LINE_X_SETTING_NAME = "IsVisibleLineX";
        private const string IS_VISIBLE_LINE_Y_SETTING_NAME = "IsVisibleLineY";

        private const string IS_DRAW_MARK_LINE_X_SETTING_NAME = "IsDrawMarkLineX";
        private const string MARK_LINE_X_SETTING_NAME = "MarkLineX";
        private const string IS_DRAW_SIGNED_MARK_LINE_X_SETTING_NAME = "IsDrawSignedMarkLineX";
        private const string SIGNED_MARK_LINE_X_SETTING_NAME = "SignedMarkLineX";

        private const string IS_DRAW_MARK_LINE_Y_SETTING_NAME = "IsDrawMarkLineY";
        private const string MARK_LINE_Y_SETTING_NAME = "MarkLineY";
        private const string IS_DRAW_SIGNED_MARK_LINE_Y_SETTING_NAME = "IsDrawSignedMarkLineY";
        private const string SIGNED_MARK_LINE_Y_SETTING_NAME = "SignedMarkLineY";

        private const string IS_DRAW_AREA_SETTING_NAME = "IsDrawArea";
        private const string AREA_SETTING_NAME = "Area";

        #endregion

        public BackgroundAreaSetting(string settingName)
            : base(settingName)
        {
        }

        /// <summary>
        /// Like every property below, the getter fetches the child by its name constant and casts
        /// it. It returns null when no child has that name, and the explicit cast throws
        /// InvalidCastException if a child of another type sits under the name. AddSetting receives
        /// only the object, so the setter neither chooses nor checks the name it is stored under.
        /// </summary>
        public IFOGBoolSetting IsDrawArea
        {
            get
            {
                return (IFOGBoolSetting)GetSetting(IS_DRAW_AREA_SETTING_NAME);
            }

            set
            {
                AddSetting(value);
            }
        }

        /// <summary>
        /// Integer selector whose default is 1. This class stores the value and does not interpret
        /// it.
        /// </summary>
        public IFOGIntSetting TypeBackgroundArea
        {
            get
            {
                return (IFOGIntSetting)GetSetting(TYPE_BACKGROUND_AREA_SETTING_NAME);
            }

            set
            {
                AddSetting(value);
            }
        }

        /// <summary>
        /// Composite child. InitailizeOwnDefaults reaches into its BackColor and Border
        /// sub-settings, so those must exist once Area does, or the default step throws
        /// NullReferenceException.
        /// </summary>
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

        /// <summary>
        /// TopColor and BottomColor are separate color children. Their defaults are white on top
        /// and light green at the bottom.
        /// </summary>
        public IFOGColorSetting TopColor
        {
            get
            {
                return (IFOGColorSetting)GetSetting(TOP_COLOR_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public IFOGColorSetting BottomColor
        {
            get
            {
                return (IFOGColorSetting)GetSetting(BOTTOM_COLOR_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public IFOGStringSetting BackBitmapPath
        {
            get
            {
                return (IFOGStringSetting)GetSetting(BACK_BITMAP_PATH_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        /// <summary>
        /// The X and Y line visibility flags are independent bool children, and both default to
        /// true.
        /// </summary>
        public IFOGBoolSetting IsVisibleLineX
        {
            get
            {
                return (IFOGBoolSetting)GetSetting(IS_VISIBLE_LINE_X_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public IFOGBoolSetting IsVisibleLineY
        {
            get
            {
                return (IFOGBoolSetting)GetSetting(IS_VISIBLE_LINE_Y_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        /// <summary>
        /// The X mark-line group has four children: a flag and a line style for the plain mark
        /// line, and a flag and a line style for the signed mark line. The Y group starting at
        /// IsDrawMarkLineY mirrors it.
        /// </summary>
        public IFOGBoolSetting IsDrawMarkLineX
        {
            get
            {
                return (IFOGBoolSetting)GetSetting(IS_DRAW_MARK_LINE_X_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public IFOGLineSetting MarkLineX
        {
            get
            {
                return (IFOGLineSetting)GetSetting(MARK_LINE_X_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public IFOGBoolSetting IsDrawSignedMarkLineX
        {
            get
            {
                return (IFOGBoolSetting)GetSetting(IS_DRAW_SIGNED_MARK_LINE_X_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public IFOGLineSetting SignedMarkLineX
        {
            get
            {
                return (IFOGLineSetting)GetSetting(SIGNED_MARK_LINE_X_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public IFOGBoolSetting IsDrawMarkLineY
        {
            get
            {
                return (IFOGBoolSetting)GetSetting(IS_DRAW_MARK_LINE_Y_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public IFOGLineSetting MarkLineY
        {
            get
            {
                return (IFOGLineSetting)GetSetting(MARK_LINE_Y_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public IFOGBoolSetting IsDrawSignedMarkLineY
        {
            get
            {
                return (IFOGBoolSetting)GetSetting(IS_DRAW_SIGNED_MARK_LINE_Y_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public IFOGLineSetting SignedMarkLineY
        {
            get
            {
                return (IFOGLineSetting)GetSetting(SIGNED_MARK_LINE_Y_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        /// <summary>
        /// Creates a fresh child for every one of the sixteen name constants. Each created object
        /// must implement the interface its property casts to, or that property's getter throws.
        /// </summary>
        public override void LoadContent()
        {
            AddSetting(new FOGBoolSetting(IS_DRAW_AREA_SETTING_NAME));
            AddSetting(new FOGIntSetting(TYPE_BACKGROUND_AREA_SETTING_NAME));
            AddSetting(new FOGColorSetting(TOP_COLOR_SETTING_NAME));
            AddSetting(new FOGColorSetting(BOTTOM_COLOR_SETTING_NAME));

            AddSetting(new FOGStringSetting(BACK_BITMAP_PATH_SETTING_NAME));

            AddSetting(new FOGBoolSetting(IS_VISIBLE_LINE_X_SETTING_NAME));
            AddSetting(new FOGBoolSetting(IS_VISIBLE_LINE_Y_SETTING_NAME));

            AddSetting(new FOGBoolSetting(IS_DRAW_MARK_LINE_X_SETTING_NAME));
            AddSetting(new FOGLineSetting(MARK_LINE_X_SETTING_NAME));
            AddSetting(new FOGBoolSetting(IS_DRAW_SIGNED_MARK_LINE_X_SETTING_NAME));
            AddSetting(new FOGLineSetting(SIGNED_MARK_LINE_X_SETTING_NAME));

            AddSetting(new FOGBoolSetting(IS_DRAW_MARK_LINE_Y_SETTING_NAME));
            AddSetting(new FOGLineSetting(MARK_LINE_Y_SETTING_NAME));
            AddSetting(new FOGBoolSetting(IS_DRAW_SIGNED_MARK_LINE_Y_SETTING_NAME));
            AddSetting(new FOGLineSetting(SIGNED_MARK_LINE_Y_SETTING_NAME));

            AddSetting(new FOGAreaSetting(AREA_SETTING_NAME));
        }

        /// <summary>
        /// Assigns only Default members (DefaultValue, DefaultColor, DefaultWidth,
        /// DefaultDashStyle) and never a current value. Every block is guarded by a null check, so
        /// a child that was never added, or was removed, is skipped rather than causing an
        /// exception.
        /// </summary>
        protected override void InitailizeOwnDefaults()
        {
            // The area flag defaults to off even though the Area child itself gets full defaults
            // below.
            if (IsDrawArea != null)
            {
                IsDrawArea.DefaultValue = false;
            }
            if (TypeBackgroundArea != null)
            {
                TypeBackgroundArea.DefaultValue = 1;
            }
            if (Area != null)
            {
                // White fill with a transparent border of width 0, so the area has no visible
                // outline by default.
                Area.BackColor.DefaultColor = System.Drawing.Color.White;
                Area.Border.DefaultColor = System.Drawing.Color.Transparent;
                Area.Border.DefaultWidth = 0;
            }
            if (TopColor != null)
            {
                TopColor.DefaultColor = System.Drawing.Color.White;
            }
            if (BottomColor != null)
            {
                BottomColor.DefaultColor = System.Drawing.Color.LightGreen;
            }
            if (BackBitmapPath != null)
            {
                BackBitmapPath.DefaultValue = "";
            }
            if (IsVisibleLineX != null)
            {
                IsVisibleLineX.DefaultValue = true;
            }
            if (IsVisibleLineY != null)
            {
                IsVisibleLineY.DefaultValue = true;
            }
            // Plain mark lines on both axes default to off, light gray, width 1, dashed.
            if (IsDrawMarkLineX != null)
            {
                IsDrawMarkLineX.DefaultValue = false;
            }
            if (MarkLineX != null)
            {
                MarkLineX.DefaultColor = System.Drawing.Color.LightGray;
                MarkLineX.DefaultWidth = 1;
                MarkLineX.DefaultDashStyle = DashStyle.Dash;
            }
            // Signed mark lines on both axes default to on, dark gray, width 1, dotted. This makes
            // them the only mark lines drawn by default.
            if (IsDrawSignedMarkLineX != null)
            {
                IsDrawSignedMarkLineX.DefaultValue = true;
            }
            if (SignedMarkLineX != null)
            {
                SignedMarkLineX.DefaultColor = System.Drawing.Color.DarkGray;
                SignedMarkLineX.DefaultWidth = 1;
                SignedMarkLineX.DefaultDashStyle = DashStyle.Dot;
            }
            if (IsDrawMarkLineY != null)
            {
                IsDrawMarkLineY.DefaultValue = false;
            }
            // Same values as MarkLineX, so both axes start with identical plain mark lines.
            if (MarkLineY != null)
            {
                MarkLineY.DefaultColor = System.Drawing.Color.LightGray;
                MarkLineY.DefaultWidth = 1;
                MarkLineY.DefaultDashStyle = DashStyle.Dash;
            }
            if (IsDrawSignedMarkLineY != null)
            {
                IsDrawSignedMarkLineY.DefaultValue = true;
            }
            if (SignedMarkLineY != null)
            {
                SignedMarkLineY.DefaultColor = System.Drawing.Color.DarkGray;
                SignedMarkLineY.DefaultWidth = 1;
                SignedMarkLineY.DefaultDashStyle = DashStyle.Dot;
            }
        }

        /// <summary>
        /// Returns a new instance with the same SettingName. No children or values are copied into
        /// it.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new BackgroundAreaSetting(SettingName);
        }
    }
}
