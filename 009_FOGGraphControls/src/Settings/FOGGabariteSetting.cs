/*
 * Holds the styling for the gabarite: a draw flag, a line, and an area for spans that have no
 * value. LoadContent adds the three children under constant names, and the typed properties fetch
 * and cast them by those names. InitailizeOwnDefaults sets their defaults, skipping any child the
 * getter returns as null. GetTemplate returns an empty container of the same name.
 */
using System.Drawing;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    class FOGGabariteSetting : FOGSettingContainer, IFOGGabariteSetting
    {
        #region Константы

        private const string IS_DRAW_SETTING_NAME = "IsDraw";
        private const string LINE_SETTING_NAME = "Line";
        private const string NO_VALUE_AREA_SETTING_NAME = "NoValueArea";

        #endregion

        #region Конструкторы класса

        public FOGGabariteSetting(string settingName) : base(settingName)
        {
        }
        
        #endregion

        #region Свойства класса

        public IFOGBoolSetting IsDraw
        {
            get { return (IFOGBoolSetting) GetSetting(IS_DRAW_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGLineSetting Line
        {
            get { return (IFOGLineSetting) GetSetting(LINE_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGAreaSetting NoValueArea
        {
            get { return (IFOGAreaSetting) GetSetting(NO_VALUE_AREA_SETTING_NAME); }
            set { AddSetting(value); }
        }
        
        #endregion

        #region Методы Класса

        public override void LoadContent()
        {
            AddSetting(new FOGBoolSetting(IS_DRAW_SETTING_NAME));
            AddSetting(new FOGLineSetting(LINE_SETTING_NAME));
            AddSetting(new FOGAreaSetting(NO_VALUE_AREA_SETTING_NAME));
        }

        protected override void InitailizeOwnDefaults()
        {
            if (IsDraw != null)
                IsDraw.DefaultValue =  true;
            
            if (Line != null)
            {
                // The line defaults to a dotted stroke of width 2 in the RGB colour given here.
                Line.DefaultColor = Color.FromArgb(153, 153, 51);
                Line.DefaultWidth = 2;
                Line.DefaultDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            }

            if (NoValueArea != null)
            {
                // An alpha of 200 out of 255 makes the fill partly transparent. With a transparent
                // border of width 0, only the fill is visible.
                NoValueArea.BackColor.DefaultColor = Color.FromArgb(200, 219, 219, 219);
                NoValueArea.Border.DefaultColor = Color.Transparent;
                NoValueArea.Border.DefaultWidth = 0;
            }
        }

        /// <summary>
        /// The new container has the same name but none of this one's children or values.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new FOGGabariteSetting(SettingName);
        }
        #endregion
    }
}
