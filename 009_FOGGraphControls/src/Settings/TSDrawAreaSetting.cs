/*
 * Setting container with no children of its own; GetTemplate lets Copy produce an instance of this
 * same type.
 */
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    internal class TSDrawAreaSetting : FOGSettingContainer, ITSDrawAreaSetting
    {
        #region Constructors

        public TSDrawAreaSetting(string settingName) : base(settingName)
        {
        }

        #endregion

        protected override IBaseSetting GetTemplate()
        {
            return new TSDrawAreaSetting(SettingName);
        }
    }
}
