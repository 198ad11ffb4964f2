/*
 * Top-level container for the longitudinal profile control settings, holding a single work area
 * child. LoadContent registers that child under a fixed name, and the WorkArea property reads it
 * back by that name.
 */
namespace FOG.GraphControls.Settings
{
    using FOG.Interfaces.Settings;

    /// <summary>
    /// Longitudal Profile Control Setting holder
    /// </summary>
    internal class ProfileControlSetting : FOGSettingContainer, ILongitudalProfileControlSetting
    {
        #region Constants

        public const string PROFILE_SETTING_NAME = "fogLPcontrol";
        /// <summary>
        /// Key for the work area child; LoadContent and the WorkArea getter must use the same
        /// string.
        /// </summary>
        private const string WORK_AREA_SETTING_NAME = "LPctrl";

        #endregion

        #region Constructors

        public ProfileControlSetting(string settingName) : base(settingName)
        {
        }

        #endregion

        #region Properties

        public IProfileWorkAreaSetting WorkArea
        {
            get { return (IProfileWorkAreaSetting) GetSetting(WORK_AREA_SETTING_NAME); }
            set { AddSetting(value); }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Registers the profile work area settings so that the WorkArea getter has something to
        /// find.
        /// </summary>
        public override void LoadContent()
        {
            AddSetting(new ProfileWorkAreaSetting(WORK_AREA_SETTING_NAME));
        }

        /// <summary>
        /// A new, empty instance of the same type and name.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new ProfileControlSetting(SettingName);
        }

        #endregion
    }
}
