/*
 * Setting container for the graph of the tabular data editor, with one child: the work area
 * setting, which LoadContent adds under the name WorkArea and the WorkArea property reads back.
 */
using FOG.Interfaces.Settings;
using FOG.GraphControls.Settings;

namespace FOG.GraphControls.Settings
{
    class TabularDataGraphControlSetting : FOGSettingContainer,ITabularDataGraphControlSetting
    {

        private const string WORK_AREA_SETTING_NAME = "WorkArea";

        public TabularDataGraphControlSetting(string settingName)
            : base(settingName)
        {
        }

        public override void LoadContent()
        {
            AddSetting(new TabularDataWorkAreaSetting(WORK_AREA_SETTING_NAME));
        }

        public ITabularDataWorkAreaSetting WorkArea
        {
            get 
            {
                return (ITabularDataWorkAreaSetting)
                    GetSetting(WORK_AREA_SETTING_NAME);
            }
        }

        /// <summary>
        /// The template is a new instance with the same setting name, and its constructor adds no
        /// children.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new TabularDataGraphControlSetting(SettingName);
        }
    }
}
