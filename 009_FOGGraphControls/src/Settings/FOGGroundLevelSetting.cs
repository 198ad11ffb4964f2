/*
 * Describes how the ground level is drawn: a draw flag, an integer Type, a line, a plain area and
 * a gradient area. LoadContent registers the five children under constant names, and each property
 * reads its child back through GetSetting with a cast. InitailizeOwnDefaults gives each child a
 * default, checking each for null first. GetTemplate produces an empty container of the same name.
 */
using System.Drawing;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    class FOGGroundLevelSetting : FOGSettingContainer, IFOGGroundLevelSetting
    {
        #region Константы

        private const string IS_DRAW_SETTING_NAME = "IsDraw";
        private const string TYPE_SETTING_NAME = "Type";
        private const string LINE_SETTING_NAME = "Line";
        private const string AREA_SETTING_NAME = "Area";
        private const string GRADIENT_AREA_SETTING_NAME = "GradientArea";

        #endregion

        #region Конструкторы класса

        public FOGGroundLevelSetting(string settingName) : base(settingName)
        {
        }
        
        #endregion
        
        #region Свойства класса

        public IFOGBoolSetting IsDraw
        {
            get { return (IFOGBoolSetting) GetSetting(IS_DRAW_SETTING_NAME); }
            set { AddSetting(value); }
        }

        /// <summary>
        /// Type is a plain integer setting, not an enum. Its default of 3 is set in
        /// InitailizeOwnDefaults, and this class places no limit on its range.
        /// </summary>
        public IFOGIntSetting Type
        {
            get { return (IFOGIntSetting)GetSetting(TYPE_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGLineSetting Line
        {
            get { return (IFOGLineSetting)GetSetting(LINE_SETTING_NAME); }
            set { AddSetting(value); }
        }
        
        public IFOGAreaSetting Area
        {
            get { return (IFOGAreaSetting)GetSetting(AREA_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGGradientAreaSetting GradientArea
        {
            get { return (IFOGGradientAreaSetting)GetSetting(GRADIENT_AREA_SETTING_NAME); }
            set { AddSetting(value); }
        }
        
        #endregion

        #region Методы Класса

        public override void LoadContent()
        {
            AddSetting(new FOGBoolSetting(IS_DRAW_SETTING_NAME));
            AddSetting(new FOGIntSetting(TYPE_SETTING_NAME));
            AddSetting(new FOGLineSetting(LINE_SETTING_NAME));
            AddSetting(new FOGAreaSetting(AREA_SETTING_NAME));
            AddSetting(new FOGGradientAreaSetting(GRADIENT_AREA_SETTING_NAME));
        }

        /// <summary>
        /// Both a solid Area and a GradientArea get defaults. This container does not pick between
        /// them.
        /// </summary>
        protected override void InitailizeOwnDefaults()
        {
            if (IsDraw != null)
                IsDraw.DefaultValue =  true;

            if (Type != null)
            {
                Type.DefaultValue = 3;
            }
            
            if (Line != null)
            {
                // The line uses the same dotted style, width 2 and RGB colour as the gabarite
                // line.
                Line.DefaultColor = Color.FromArgb(153, 153, 51);
                Line.DefaultWidth = 2;
                Line.DefaultDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            }

            if (Area != null)
            {
                // FromArgb(alpha, baseColor) keeps Olive's RGB and replaces its alpha with 200.
                Area.BackColor.DefaultColor = Color.FromArgb(200, Color.Olive);
            }
            
            if (GradientArea != null)
            {
                // The gradient runs from a partly transparent white to a colour given by RGB. Both
                // ends use alpha 200.
                GradientArea.FromColor.DefaultColor = Color.FromArgb(200, Color.White);
                GradientArea.ToColor.DefaultColor = Color.FromArgb(200, 202, 202, 255);
            }
        }

        /// <summary>
        /// Only the name is copied into the new container.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new FOGGroundLevelSetting(SettingName);
        }
        #endregion
    }
}
