/*
 * Groups the child settings of a cross-section work area: a background, a draw area, two axis
 * areas built from one type under the names AxisX and AxisY, and a construct setting. LoadContent
 * adds the five children, and each property fetches its child by name and casts it. GetTemplate
 * returns an empty instance with the same name.
 */
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    class CrossSectionWorkAreaSetting : FOGSettingContainer, ICrossSectionWorkAreaSetting
    {
        #region Members

        private const string BACKGROUND_AREA_SETTING_NAME = "BackgroundArea";
        private const string DRAW_AREA_SETTING_NAME = "DrawArea";

        private const string AXIS_X_SETTING_NAME = "AxisX";
        private const string AXIS_Y_SETTING_NAME = "AxisY";

        private const string CONSTRUCT_SETTING_NAME = "Construct";

        #endregion

        public CrossSectionWorkAreaSetting(string settingName)
            : base(settingName)
        {
        }

        /// <summary>
        /// Reuses BackgroundAreaSetting and CrossSectionDrawAreaSetting from this namespace. The
        /// two axis children are the same type and differ only by name, so exchanging the constants
        /// would silently exchange X and Y.
        /// </summary>
        public override void LoadContent()
        {
            AddSetting(new BackgroundAreaSetting(BACKGROUND_AREA_SETTING_NAME));
            AddSetting(new CrossSectionDrawAreaSetting(DRAW_AREA_SETTING_NAME));
            AddSetting(new AxisAreaSetting(AXIS_X_SETTING_NAME));
            AddSetting(new AxisAreaSetting(AXIS_Y_SETTING_NAME));
            AddSetting(new FogCrossingSectionSetting(CONSTRUCT_SETTING_NAME));
        }

        public IBackgroundAreaSetting BackgroundArea
        {
            get
            {
                return (IBackgroundAreaSetting)GetSetting(BACKGROUND_AREA_SETTING_NAME);
            }
            // Assigning null is ignored here and in the AxisX and AxisY setters. The DrawArea and
            // Construct setters pass null straight on to AddSetting instead.
            set
            {
                if (value != null)
                {
                    AddSetting(value);
                }
            }
        }

        public ICSDrawAreaSetting DrawArea
        {
            get
            {
                return (ICSDrawAreaSetting)GetSetting(DRAW_AREA_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public IAxisAreaSetting AxisX
        {
            get
            {
                return (IAxisAreaSetting)GetSetting(AXIS_X_SETTING_NAME);
            }
            set
            {
                if (value != null)
                {
                    AddSetting(value);
                }
            }
        }

        public IAxisAreaSetting AxisY
        {
            get
            {
                return (IAxisAreaSetting)GetSetting(AXIS_Y_SETTING_NAME);
            }
            set
            {
                if (value != null)
                {
                    AddSetting(value);
                }
            }
        }

        /// <summary>
        /// The getter casts to IFOGCrossingSectionSetting, so the object LoadContent creates under
        /// this name must implement that interface.
        /// </summary>
        public IFOGCrossingSectionSetting Construct
        {
            get
            {
                return (IFOGCrossingSectionSetting)GetSetting(CONSTRUCT_SETTING_NAME);
            }
            set
            {
                AddSetting(value); 
            }
        }

        protected override IBaseSetting GetTemplate()
        {
            return new CrossSectionWorkAreaSetting(SettingName);
        }
    }
}
