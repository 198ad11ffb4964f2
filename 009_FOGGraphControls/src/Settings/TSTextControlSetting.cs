/*
 * Settings container for the time series text control; it registers no children and only overrides
 * GetTemplate to return its own type.
 */
namespace FOG.GraphControls.Settings
{
    using FOG.Interfaces.Settings;

    /// <summary>
    /// The Time Series Text Setting holder
    /// </summary>
    internal class TSTextControlSetting : FOGSettingContainer, ITSTextControlSetting
    {
        #region Constructors

        /// <summary>
        /// Only passes the name to the base container; no children are registered, because
        /// LoadContent is not overridden here.
        /// </summary>
        public TSTextControlSetting(string settingName) : base(settingName)
        {
        }

        #endregion

        #region Overrides

        protected override IBaseSetting GetTemplate()
        {
            return new TSTextControlSetting(SettingName);
        }

        #endregion
    }
}
