/*
 * Work area settings tree with a background, draw area, line legend, two axes and a Construct
 * child. LoadContent creates each one under a fixed key, and a typed property reads it back. No
 * defaults are set here.
 */
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    internal class TSWorkAreaSetting : FOGSettingContainer, ITSWorkAreaSetting
    {
        #region Const fields

        private const string BACKGROUND_AREA_SETTING_NAME = "BackgroundArea";
        private const string DRAW_AREA_SETTING_NAME = "DrawArea";
        private const string LINE_LEGEND_AREA_SETTING_NAME = "LineLegendArea";
        private const string AXIS_X_SETTING_NAME = "AxisX";
        private const string AXIS_Y_SETTING_NAME = "AxisY";
        private const string CONSTRUCT_SETTING_NAME = "Construct";

        #endregion

        #region Constructors

        public TSWorkAreaSetting(string settingName)
            : base(settingName)
        {
        }

        #endregion

        /// <summary>
        /// Runs from the BaseSetting constructor before this class's constructor body, so all six
        /// children exist and carry this setting's name as ParentName once construction ends.
        /// </summary>
        public override void LoadContent()
        {
            AddSetting(new BackgroundAreaSetting(BACKGROUND_AREA_SETTING_NAME));
            AddSetting(new TSDrawAreaSetting(DRAW_AREA_SETTING_NAME));
            AddSetting(new TSLineLegendAreaSetting(LINE_LEGEND_AREA_SETTING_NAME));
            AddSetting(new AxisAreaSetting(AXIS_X_SETTING_NAME));
            AddSetting(new AxisAreaSetting(AXIS_Y_SETTING_NAME));
            AddSetting(new FogCrossingSectionSetting(CONSTRUCT_SETTING_NAME));
        }

        #region ITSWorkAreaSetting Members

        /// <summary>
        /// Setters go through AddSetting, so a replacement is returned by the getter only if its
        /// SettingName equals the key. The keys BackgroundArea, DrawArea, AxisX and AxisY match
        /// those of ProfileWorkAreaSetting, though DrawArea holds a different type here.
        /// </summary>
        public IBackgroundAreaSetting BackgroundArea
        {
            get { return (IBackgroundAreaSetting) GetSetting(BACKGROUND_AREA_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public ITSDrawAreaSetting DrawArea
        {
            get { return (ITSDrawAreaSetting) GetSetting(DRAW_AREA_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public ITSLineLegendAreaSetting LineLegendArea
        {
            get { return (ITSLineLegendAreaSetting) GetSetting(LINE_LEGEND_AREA_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IAxisAreaSetting AxisX
        {
            get { return (IAxisAreaSetting) GetSetting(AXIS_X_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IAxisAreaSetting AxisY
        {
            get { return (IAxisAreaSetting) GetSetting(AXIS_Y_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGCrossingSectionSetting Construct
        {
            get { return (IFOGCrossingSectionSetting) GetSetting(CONSTRUCT_SETTING_NAME); }
            set { AddSetting(value); }
        }

        #endregion

        /// <summary>
        /// A fresh instance with its own six children; Copy fills them through AssignTo and then
        /// replaces them with copies of the source children.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new TSWorkAreaSetting(SettingName);
        }
    }
}
