/*
 * Line legend settings holding an Area and a Text child, with defaults of a white background,
 * black 10-point regular Tahoma text and no rotation.
 */
using System.Drawing;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    internal class TSLineLegendAreaSetting : FOGSettingContainer, ITSLineLegendAreaSetting
    {
        #region Const fields

        //constant parameter names
        private const string AREA_SETTING_NAME = "Area";
        private const string TEXT_SETTING_NAME = "Text";

        #endregion

        #region Constructors

        public TSLineLegendAreaSetting(string settingName) : base(settingName)
        {
        }

        #endregion

        #region Overrides

        public override void LoadContent()
        {
            AddSetting(new FOGAreaSetting(AREA_SETTING_NAME));
            AddSetting(new FOGTextSetting(TEXT_SETTING_NAME));
        }

        /// <summary>
        /// Runs from the BaseSetting constructor after LoadContent, where both children exist, and
        /// again from InitailizeDefaultsWithChildren. The null checks skip a child that was removed
        /// or set to null by then.
        /// </summary>
        protected override void InitailizeOwnDefaults()
        {
            if (Area != null)
            {
                Area.BackColor.DefaultColor = Color.White;
            }
            if (Text != null)
            {
                Text.Font.DefaultFont = new Font("Tahoma", 10, FontStyle.Regular);
                Text.Color.DefaultColor = Color.Black;
                Text.RotateAngle.DefaultValue = 0;
            }
        }

        #endregion

        #region ITSLineLegendAreaSetting Members

        public IFOGAreaSetting Area
        {
            get { return (IFOGAreaSetting) GetSetting(AREA_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGTextSetting Text
        {
            get { return (IFOGTextSetting) GetSetting(TEXT_SETTING_NAME); }
            set { AddSetting(value); }
        }

        #endregion

        /// <summary>
        /// Returns a fresh instance with its own loaded children; Copy then fills and replaces them
        /// from the source.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new TSLineLegendAreaSetting(SettingName);
        }
    }
}
