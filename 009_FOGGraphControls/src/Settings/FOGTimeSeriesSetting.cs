/*
 * Defines the settings container for a time series section: one line setting and one area setting,
 * each stored as a named child. LoadContent registers both children under fixed names, and the
 * typed properties fetch them back by those names and cast them. InitailizeOwnDefaults then gives
 * whichever children exist their default colours, widths and dash styles. GetTemplate produces a
 * new, empty container carrying the same name.
 */
namespace FOG.GraphControls.Settings
{
    using FOG.Interfaces.Settings;

    internal class FOGTimeSeriesSetting : FOGSettingContainer, IFOGTimeSeriesSetting
    {
        #region Constants

        /// <summary>
        /// Lookup keys for the two children; LoadContent registers them under these names and the
        /// getters read them back by these names.
        /// </summary>
        private const string SECTION_LINE_SETTING_NAME = "SectionLine";
        private const string SECTION_POINT_SETTING_NAME = "SectionPoint";

        #endregion

        #region Constructors

        public FOGTimeSeriesSetting(string containerName) : base(containerName)
        {
        }

        #endregion

        #region Properties

        public IFOGLineSetting SectionLine
        {
            get { return (IFOGLineSetting) GetSetting(SECTION_LINE_SETTING_NAME); }
            // The setter passes no name to AddSetting, so the getter finds an assigned value again
            // only if that value carries the same name as the constant.
            set { AddSetting((IFOGSettingObject) value); }
        }

        public IFOGAreaSetting SectionPoint
        {
            get { return (IFOGAreaSetting) GetSetting(SECTION_POINT_SETTING_NAME); }
            set { AddSetting(value); }
        }

        #endregion

        #region Overrides

        public override void LoadContent()
        {
            AddSetting(new FOGLineSetting(SECTION_LINE_SETTING_NAME));

            AddSetting(new FOGAreaSetting(SECTION_POINT_SETTING_NAME));
        }

        /// <summary>
        /// Each block is skipped when its child is not registered, so only the children that exist
        /// get defaults.
        /// </summary>
        protected override void InitailizeOwnDefaults()
        {
            if (SectionLine != null)
            {
                SectionLine.DefaultColor = System.Drawing.Color.Olive;
                SectionLine.DefaultWidth = 2;
                SectionLine.DefaultDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            }

            if (SectionPoint != null)
            {
                // The point marker defaults to a white fill with a 1-wide olive border, matching
                // the olive section line above.
                SectionPoint.BackColor.DefaultColor = System.Drawing.Color.White;

                SectionPoint.Border.DefaultColor = System.Drawing.Color.Olive;
                SectionPoint.Border.DefaultWidth = 1;
                SectionPoint.Border.DefaultDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            }
        }

        /// <summary>
        /// Returns a new container with this SettingName; no child values are copied here.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new FOGTimeSeriesSetting(SettingName);
        }

        #endregion
    }
}
