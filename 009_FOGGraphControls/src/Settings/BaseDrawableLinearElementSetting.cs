/*
 * Base settings for a drawable line element: a container holding an IsDraw flag and a Line
 * setting, both created by LoadContent during the BaseSetting constructor.
 */
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    abstract class BaseDrawableLinearElementSetting : FOGSettingContainer, IDrawableLinearElementSetting
    {
        private const string IS_DRAW_SETTING_NAME = "IsDraw";
        private const string LINE_SETTING_NAME = "Line";

        #region Constructors
        
        protected BaseDrawableLinearElementSetting(string settingName) : base(settingName)
        {
        }

        #endregion
        #region IDrawableLinearElementSetting Members

        public IFOGBoolSetting IsDraw
        {
            get
            {
                // The cast throws if a child of another type was stored under the IsDraw key.
                return (IFOGBoolSetting)GetSetting(IS_DRAW_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        public IFOGLineSetting Line
        {
            get
            {
                return (IFOGLineSetting)GetSetting(LINE_SETTING_NAME);
            }
            set
            {
                AddSetting(value);
            }
        }

        /// <summary>
        /// Does not call the base LoadContent; subclasses that add children call this one first, as
        /// BaseChangableLinearElementSetting does.
        /// </summary>
        public override void LoadContent()
        {
            AddSetting(new FOGBoolSetting(IS_DRAW_SETTING_NAME));
            AddSetting(new FOGLineSetting(LINE_SETTING_NAME));
        }

        #endregion
    }
}
