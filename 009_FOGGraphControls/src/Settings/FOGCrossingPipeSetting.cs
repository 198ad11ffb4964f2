/*
 * Groups the styling of a crossing pipe into one container: a draw flag, a filled area, a legend
 * flag and a legend symbol. LoadContent creates the four children under fixed names. Each typed
 * property finds its child through GetSetting by that name and casts it. InitailizeOwnDefaults
 * then writes default values into whichever children the getters return, and GetTemplate yields a
 * container of the same name.
 */
using System.Drawing;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    class FOGCrossingPipeSetting : FOGSettingContainer, IFOGCrossingPipeSetting
    {
        #region Константы

        private const string IS_DRAW_SETTING_NAME = "IsDraw";
        private const string AREA_SETTING_NAME = "Area";
        private const string IS_DRAW_LEGEND_SETTING_NAME = "IsDrawLegend";
        private const string LEGEND_SYMBOL_SETTING_NAME = "LegendSymbol";

        #endregion

        #region Конструкторы

        public FOGCrossingPipeSetting(string containerName) : base(containerName)
        {
        }
        
        #endregion

        #region Методы класса

        public override void LoadContent()
        {
            AddSetting(new FOGBoolSetting(IS_DRAW_SETTING_NAME));
            AddSetting(new FOGAreaSetting(AREA_SETTING_NAME));
            AddSetting(new FOGBoolSetting(IS_DRAW_LEGEND_SETTING_NAME));
            AddSetting(new FOGSymbolSetting(LEGEND_SYMBOL_SETTING_NAME));
        }

        /// <summary>
        /// Each child is null-checked first, so defaults reach only the children that exist. The
        /// area defaults to white with a solid red border of width 1. The legend marker is a
        /// red-filled polygon of radius 5.
        /// </summary>
        protected override void InitailizeOwnDefaults()
        {
            if (IsDraw != null)
                IsDraw.DefaultValue = true;

            if (IsDrawLegend != null)
                IsDrawLegend.DefaultValue = true;

            if (Area != null)
            {
                Area.BackColor.DefaultColor = Color.White;
                Area.Border.DefaultColor = Color.Red;
                Area.Border.DefaultWidth = 1;
                Area.Border.DefaultDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            }

            if (LegendSymbol != null)
            {
                LegendSymbol.DefaultSymbol = TypeSymbol.SymbolPolygon;
                LegendSymbol.RadiusSymbol.DefaultValue = 5;
                LegendSymbol.Area.BackColor.DefaultColor = Color.Red;
            }
        }

        #endregion
        
        #region Свойства класса

        /// <summary>
        /// The getter casts whatever is stored under the constant name. The setter passes the
        /// object to AddSetting without that name.
        /// </summary>
        public IFOGBoolSetting IsDraw
        {
            get { return (IFOGBoolSetting) GetSetting(IS_DRAW_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGBoolSetting IsDrawLegend
        {
            get { return (IFOGBoolSetting)GetSetting(IS_DRAW_LEGEND_SETTING_NAME); }
            set { AddSetting(value); }
        }
        
        public IFOGAreaSetting Area
        {
            get { return (IFOGAreaSetting)GetSetting(AREA_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGSymbolSetting LegendSymbol
        {
            get { return (IFOGSymbolSetting)GetSetting(LEGEND_SYMBOL_SETTING_NAME); }
            set { AddSetting(value); }
        }

        /// <summary>
        /// Only the name is carried over; the new container gets neither these children nor
        /// ParentName here.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new FOGCrossingPipeSetting(SettingName);
        }
        
        #endregion
    }
}
