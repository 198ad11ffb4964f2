/*
 * Extends the drawable linear element settings with two more line settings, SelectedLine and
 * ChangedLine, stored as named children in the same container as IsDraw and Line.
 */
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    abstract class BaseChangableLinearElementSetting : BaseDrawableLinearElementSetting, IChangableLinearElementSetting
    {
        #region Constructors

        protected BaseChangableLinearElementSetting(string settingName)
            : base(settingName)
        {
        }

        #endregion

        #region ChangableLinearSetting Members

        private const string SELECTED_LINE_SETTING_NAME = "SelectedLine";
        private const string CHANGED_LINE_SETTING_NAME = "ChangedLine";

        public IFOGLineSetting SelectedLine
        {
            get
            {
                return (IFOGLineSetting) GetSetting(SELECTED_LINE_SETTING_NAME);
            }
            // AddSetting keys the value by its own SettingName, so the getter finds it only if
            // that name is SelectedLine; the same holds for ChangedLine.
            set
            {
                AddSetting(value);
            }
        }

        public IFOGLineSetting ChangedLine
        {
            get
            {
                return (IFOGLineSetting) GetSetting(CHANGED_LINE_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public override void LoadContent()
        {
            // Runs first so IsDraw and Line exist before the two extra lines are added.
            base.LoadContent();
            AddSetting(new FOGLineSetting(SELECTED_LINE_SETTING_NAME));
            AddSetting(new FOGLineSetting(CHANGED_LINE_SETTING_NAME));
        }

        #endregion
    }
}
