/*
 * Setting container for the graph work area, grouping five named children: the background area,
 * the cross-section draw area, two axis areas and the tabular data construct. LoadContent adds
 * them in that order, each under its own name constant. Each property getter fetches its child by
 * that same name and casts it to the matching interface.
 */
using FOG.Interfaces.Settings;
using FOG.GraphControls.Settings;

namespace FOG.GraphControls.Settings
{
    class TabularDataWorkAreaSetting : FOGSettingContainer,ITabularDataWorkAreaSetting
    {
        private const string BACKGROUND_AREA_SETTING_NAME = "BackgroundArea";
        private const string DRAW_AREA_SETTING_NAME = "DrawArea";
        /// <summary>
        /// AxisX and AxisY both hold an AxisAreaSetting, so only these two names tell the axes
        /// apart.
        /// </summary>
        private const string AXIS_X_SETTING_NAME = "AxisX";
        private const string AXIS_Y_SETTING_NAME = "AxisY";
        private const string CONSTRUCT_SETTING_NAME = "Construct";

        public TabularDataWorkAreaSetting(string settingName)
            : base(settingName)
        {

        }

        public override void LoadContent()
        {
            AddSetting(new BackgroundAreaSetting(BACKGROUND_AREA_SETTING_NAME));
            AddSetting(new CrossSectionDrawAreaSetting(DRAW_AREA_SETTING_NAME));
            AddSetting(new AxisAreaSetting(AXIS_X_SETTING_NAME));
            AddSetting(new AxisAreaSetting(AXIS_Y_SETTING_NAME));
            AddSetting(new FOGTabularDataSetting(CONSTRUCT_SETTING_NAME));
        }

        public IBackgroundAreaSetting BackgroundArea
        {
            get 
            {
                return (IBackgroundAreaSetting)GetSetting(BACKGROUND_AREA_SETTING_NAME);
            }
            set
            {
                // The setter hands only the value to AddSetting, without
                // BACKGROUND_AREA_SETTING_NAME, and casts it to ISettingContainer first. A value
                // that lacks that interface throws InvalidCastException before anything is added.
                AddSetting((ISettingContainer)value);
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
                AddSetting((ISettingContainer)value);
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
                AddSetting((ISettingContainer)value);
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
                AddSetting((ISettingContainer)value);
            }
        }

        public IFOGTabularDataSetting Construct
        {
            get
            {
                return (IFOGTabularDataSetting)GetSetting(CONSTRUCT_SETTING_NAME);
            }
            set
            {
                AddSetting((ISettingContainer)value);
            }
        }

        /// <summary>
        /// The template is a new, empty instance of this type with the same setting name.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new TabularDataWorkAreaSetting(SettingName);
        }
    }
}
