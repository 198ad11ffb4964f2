/*
 * Settings for the time series graph control, holding one work area child. LoadContent registers
 * it under WorkArea, and TSGraphControl passes that child to its drawing work area.
 */
namespace FOG.GraphControls.Settings
{
    using FOG.Interfaces.Settings;
    using WorkArea;

    /// <summary>
    /// The Time Series Setting holder
    /// </summary>
    internal class TSGraphControlSetting : FOGSettingContainer, ITSGraphControlSetting
    {
        #region Constants

        private const string WORK_AREA_SETTING_NAME = "WorkArea";

        #endregion

        #region Constructors

        public TSGraphControlSetting(string settingName) : base(settingName)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Without this registration the WorkArea getter has nothing to find, and TSGraphControl
        /// would give its work area no settings.
        /// </summary>
        public override void LoadContent()
        {
            AddSetting(new TSWorkAreaSetting(WORK_AREA_SETTING_NAME));
        }

        #endregion

        #region Properties

        /// <summary>
        /// TSGraphControl's Settings setter reads this property to configure the work area that
        /// does the drawing.
        /// </summary>
        public ITSWorkAreaSetting WorkArea
        {
            get { return (ITSWorkAreaSetting) GetSetting(WORK_AREA_SETTING_NAME); }
            set { AddSetting(value); }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// A new empty instance of the same type and name.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new TSGraphControlSetting(SettingName);
        }

        #endregion
    }
}
