/*
 * Holds the settings for longitudinal profile structures. ProfileStructureSetting adds nothing to
 * its linear-element base except its own template. ProfileStructureSettingSet is a container that
 * registers three of these settings in LoadContent, under the fixed names Pump, Weir and
 * Regulation. It exposes them as typed properties that look each one up by its name and cast it.
 * Both classes override GetTemplate to return a new instance of their own type that carries the
 * same setting name.
 */
using FOG.Interfaces;
namespace FOG.GraphControls.Settings
{
    using FOG.Interfaces.Settings;

    /// <summary>
    /// Longitudal Profile Structures Setting holder
    /// </summary>
    internal class ProfileStructureSetting : BaseChangableLinearElementSetting, IProfileStructureSetting
    {
        #region Constructors

        public ProfileStructureSetting(string containerName) : base(containerName)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Returns a new ProfileStructureSetting with this name, so the base class's template logic
        /// yields the derived type and not the base one.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new ProfileStructureSetting(SettingName);
        }

        #endregion
    }

    /// <summary>
    /// Set of Longitudal Profile Structures Setting holder
    /// </summary>
    internal class ProfileStructureSettingSet : FOGSettingContainer, IProfileStructureSettingSet
    {
        #region Constants
        /// <summary>
        /// Child keys; each one is both the registration name in LoadContent and the lookup name in
        /// the matching property getter.
        /// </summary>
        private const string PUMP_SETTING_NAME = "Pump";
        private const string WEIR_SETTING_NAME = "Weir";
        private const string REGULATION_SETTING_NAME = "Regulation";
        #endregion

        #region Constructors

        public ProfileStructureSettingSet(string containerName) : base(containerName)
        {
        }

        #endregion

        #region Properties

        public IProfileStructureSetting PumpSetting
        {
            get { return (IProfileStructureSetting)GetSetting(PUMP_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IProfileStructureSetting WeirSetting
        {
            get { return (IProfileStructureSetting)GetSetting(WEIR_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IProfileStructureSetting RegulationSetting
        {
            get { return (IProfileStructureSetting)GetSetting(REGULATION_SETTING_NAME); }
            set { AddSetting(value); }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The three structure kinds share one setting type and differ only by name, so each can
        /// hold its own linear-element values.
        /// </summary>
        public override void LoadContent()
        {
            AddSetting(new ProfileStructureSetting(PUMP_SETTING_NAME));
            AddSetting(new ProfileStructureSetting(WEIR_SETTING_NAME));
            AddSetting(new ProfileStructureSetting(REGULATION_SETTING_NAME));
        }

        /// <summary>
        /// A new empty set with the same name; LoadContent supplies its three children.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new ProfileStructureSettingSet(SettingName);
        }

        #endregion
    }
}
