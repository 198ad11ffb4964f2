/*
 * Dialog-level container that holds one longitudinal profile control setting under the name LP.
 * LoadContent creates that child, and ControlSettings gets it or replaces it.
 */
namespace FOG.GraphControls.Settings
{
    using FOG.Interfaces.Settings;

    /// <summary>
    /// Longitudal Profile Dialog Setting holder
    /// </summary>
    internal class ProfileDialogSetting : FOGSettingContainer, ILongitudalProfileDialogSetting
    {
        #region Constants

        private const string LP_CONTROL_SETTING_NAME = "LP";

        #endregion

        #region Constructors

        public ProfileDialogSetting(string settingName) : base(settingName)
        {
        }

        #endregion

        #region Properties

        public ILongitudalProfileControlSetting ControlSettings
        {
            get { return (ILongitudalProfileControlSetting) GetSetting(LP_CONTROL_SETTING_NAME); }
            // Unlike the other setters in these classes, this one ignores null: assigning null
            // leaves the current control settings in place.
            set
            {
                if (value != null)
                {
                    AddSetting(value);
                }
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Creates the nested ProfileControlSetting, which in turn registers its own work area
        /// child when its content is loaded.
        /// </summary>
        public override void LoadContent()
        {
            AddSetting(new ProfileControlSetting(LP_CONTROL_SETTING_NAME));
        }

        protected override IBaseSetting GetTemplate()
        {
            return new ProfileDialogSetting(SettingName);
        }

        #endregion
    }
}
