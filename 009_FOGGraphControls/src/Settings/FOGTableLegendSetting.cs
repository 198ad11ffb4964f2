/*
 * Wraps a single TableSetSetting child named TableSet. LoadContent creates it, the TableSet
 * property fetches it by name with a cast, and the setter hands a replacement to AddSetting. The
 * class sets no defaults of its own, and GetTemplate returns an empty instance with the same name.
 */
using FOG.Interfaces.Settings;
using FOG.GraphControls.Settings;

namespace FOG.GraphControls.Settings
{
    class FOGTableLegendSetting : FOGSettingContainer, IFOGTableLegendSetting
    {
        private const string TABLE_SET_SETTING_NAME = "TableSet";

        public FOGTableLegendSetting(string settingName)
            : base(settingName)
        {
        }

        public ITableSetSetting TableSet
        {
            get
            {
                return (ITableSetSetting)GetSetting(TABLE_SET_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public override void LoadContent()
        {
            AddSetting(new TableSetSetting(TABLE_SET_SETTING_NAME));
        }

        protected override IBaseSetting GetTemplate()
        {
            return new FOGTableLegendSetting(SettingName);
        }
    }
}
