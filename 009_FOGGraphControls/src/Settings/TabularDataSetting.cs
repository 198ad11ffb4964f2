/*
 * Defines two containers with the same structure: a section line and a section point area. Both
 * are registered by LoadContent under the names "SectionLine" and "SectionPoint" and read back
 * through GetSetting with a cast. Both get the same defaults: an olive solid line of width 3, and
 * a white point with an olive solid border of width 1. FOGTabularDataSetting also allows both
 * children to be replaced through its properties. FogCrossingSectionSetting exposes them read-only
 * and adds a constructor that needs no name.
 */
using System.Drawing;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    /// <summary>
    /// Определяет стили атрибутов, фигурирующих в табличной части графика.
    /// </summary>
    class FOGTabularDataSetting : FOGSettingContainer, IFOGTabularDataSetting
    {
        #region Константы

        private const string SECTION_LINE_SETTING_NAME = "SectionLine";
        private const string SECTION_POINT_SETTING_NAME = "SectionPoint";

        #endregion

        #region Конструкторы класса

        public FOGTabularDataSetting(string containerName) : base(containerName)
        {
        }

        #endregion

        #region Свойства класса

        public IFOGLineSetting SectionLine
        {
            get { return (IFOGLineSetting)GetSetting(SECTION_LINE_SETTING_NAME); }
            // The value is cast to IFOGSettingObject before AddSetting. The cast throws
            // InvalidCastException if the passed line setting does not implement that interface.
            // The SectionPoint setter passes its value as is.
            set { AddSetting((IFOGSettingObject)value); }
        }

        public IFOGAreaSetting SectionPoint
        {
            get { return (IFOGAreaSetting)GetSetting(SECTION_POINT_SETTING_NAME); }
            set { AddSetting(value); }
        }

        #endregion

        #region Методы класса

        public override void LoadContent()
        {
            AddSetting(new FOGLineSetting(SECTION_LINE_SETTING_NAME));
            AddSetting(new FOGAreaSetting(SECTION_POINT_SETTING_NAME));
        }

        /// <summary>
        /// Each child is null-checked, so defaults go only to the children that exist.
        /// </summary>
        protected override void InitailizeOwnDefaults()
        {
            if (SectionLine != null)
            {
                SectionLine.DefaultColor = Color.Olive;
                SectionLine.DefaultWidth = 3;
                SectionLine.DefaultDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            }

            if (SectionPoint != null)
            {
                SectionPoint.BackColor.DefaultColor = Color.White;
                SectionPoint.Border.DefaultColor = Color.Olive;
                SectionPoint.Border.DefaultWidth = 1;
                SectionPoint.Border.DefaultDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            }
        }
        
        /// <summary>
        /// The new container has only the name, with no children copied.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new FOGTabularDataSetting(SettingName);
        }

        #endregion
    }

    /// <summary>
    /// Carries the same two children and defaults as FOGTabularDataSetting. The properties have no
    /// setters, so the children can only come from LoadContent.
    /// </summary>
    class FogCrossingSectionSetting : FOGSettingContainer, IFOGCrossingSectionSetting
    {
        #region Конструкторы класса

        /// <summary>
        /// Without an argument, the container is named "FOGCrossingSectionSetting".
        /// </summary>
        public FogCrossingSectionSetting() : this("FOGCrossingSectionSetting")
        {
        }

        public FogCrossingSectionSetting(string containerName)
            : base(containerName)
        {
        }

        #endregion

        #region Константы

        private const string SECTION_LINE_SETTING_NAME = "SectionLine";
        private const string SECTION_POINT_SETTING_NAME = "SectionPoint";

        #endregion

        #region Свойства класса

        public IFOGLineSetting SectionLine
        {
            get { return (IFOGLineSetting)GetSetting(SECTION_LINE_SETTING_NAME); }
        }

        public IFOGAreaSetting SectionPoint
        {
            get { return (IFOGAreaSetting)GetSetting(SECTION_POINT_SETTING_NAME); }
        }

        #endregion

        #region Методы класса

        public override void LoadContent()
        {
            AddSetting(new FOGLineSetting(SECTION_LINE_SETTING_NAME));
            AddSetting(new FOGAreaSetting(SECTION_POINT_SETTING_NAME));
        }

        protected override void InitailizeOwnDefaults()
        {
            if (SectionLine != null)
            {
                SectionLine.DefaultColor = Color.Olive;
                SectionLine.DefaultWidth = 3;
                SectionLine.DefaultDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            }

            if (SectionPoint != null)
            {
                SectionPoint.BackColor.DefaultColor = Color.White;
                SectionPoint.Border.DefaultColor = Color.Olive;
                SectionPoint.Border.DefaultWidth = 1;
                SectionPoint.Border.DefaultDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            }
        }

        /// <summary>
        /// The copy is built with this instance's SettingName, so a container made by the
        /// parameterless constructor yields one that has the fixed name.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new FogCrossingSectionSetting(SettingName);
        }

        #endregion
    }
}
