/*
 * Styles manholes in three states (normal, selected, changed), each with its own line and legend
 * symbol, plus a legend flag. IsDraw, Line, ChangedLine and SelectedLine are not declared here and
 * come from BaseChangableLinearElementSetting. This class adds the legend flag and three symbol
 * children under constant names. InitailizeOwnDefaults fills in defaults for whichever of these
 * children exist, and GetTemplate returns a new manhole setting with the same name.
 */
using System.Drawing;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    class FOGManholeSetting : BaseChangableLinearElementSetting, IFOGManholeSetting
    {
        #region Константы

        private const string IS_DRAW_LEGEND_SETTING_NAME = "IsDrawLegend";
        private const string LEGEND_SYMBOL_SETTING_NAME = "LegendSymbol";
        private const string SELECTED_LEGEND_SYMBOL_SETTING_NAME = "SelectedLegendSymbol";
        private const string CHANGED_LEGEND_SYMBOL_SETTING_NAME = "ChangedLegendSymbol";

        #endregion

        #region Конструкторы

        public FOGManholeSetting(string settingName) : base(settingName)
        {
        }

        #endregion

        #region Свойства класса

        /// <summary>
        /// The getter looks the flag up by name and casts it. The setter passes the object to
        /// AddSetting.
        /// </summary>
        public IFOGBoolSetting IsDrawLegend
        {
            get { return (IFOGBoolSetting) GetSetting(IS_DRAW_LEGEND_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public IFOGSymbolSetting LegendSymbol
        {
            get { return (IFOGSymbolSetting) GetSetting(LEGEND_SYMBOL_SETTING_NAME); }
            set { AddSetting(value); }
        }
        
        public IFOGSymbolSetting SelectedLegendSymbol
        {
            get { return (IFOGSymbolSetting) GetSetting(SELECTED_LEGEND_SYMBOL_SETTING_NAME); }
            set { AddSetting(value); }
        }
        
        public IFOGSymbolSetting ChangedLegendSymbol
        {
            get { return (IFOGSymbolSetting) GetSetting(CHANGED_LEGEND_SYMBOL_SETTING_NAME); }
            set { AddSetting(value); }
        }
        #endregion

        #region Методы класса

        /// <summary>
        /// base.LoadContent runs before the legend flag and the three symbol children are added
        /// here.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            AddSetting(new FOGBoolSetting(IS_DRAW_LEGEND_SETTING_NAME));
            AddSetting(new FOGSymbolSetting(LEGEND_SYMBOL_SETTING_NAME));
            AddSetting(new FOGSymbolSetting(SELECTED_LEGEND_SYMBOL_SETTING_NAME));
            AddSetting(new FOGSymbolSetting(CHANGED_LEGEND_SYMBOL_SETTING_NAME));
        }

        /// <summary>
        /// The three states differ only in colour: black for normal, red for changed and cyan for
        /// selected. Every line is solid with width 1.
        /// </summary>
        protected override void InitailizeOwnDefaults()
        {
            if (IsDraw != null)
                IsDraw.DefaultValue =  true;

            if (IsDrawLegend != null)
                IsDrawLegend.DefaultValue =  true;
            
            if (Line != null)
            {
                Line.DefaultColor = Color.Black;
                Line.DefaultWidth = 1;
                Line.DefaultDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            }

            if (ChangedLine != null)
            {
                ChangedLine.DefaultColor = Color.Red;
                ChangedLine.DefaultWidth = 1;
                ChangedLine.DefaultDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            }

            if (SelectedLine != null)
            {
                SelectedLine.DefaultColor = Color.Cyan;
                SelectedLine.DefaultWidth = 1;
                SelectedLine.DefaultDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            }

            // All three legend symbols are crosses of radius 3. Only the fill changes: white, cyan
            // or red, matching the line colours above.
            if (LegendSymbol != null)
            {
                LegendSymbol.DefaultSymbol = TypeSymbol.SymbolCross;
                LegendSymbol.RadiusSymbol.DefaultValue = 3;
                LegendSymbol.Area.BackColor.DefaultColor = Color.White;
            }

            if (SelectedLegendSymbol != null)
            {
                SelectedLegendSymbol.DefaultSymbol = TypeSymbol.SymbolCross;
                SelectedLegendSymbol.RadiusSymbol.DefaultValue = 3;
                SelectedLegendSymbol.Area.BackColor.DefaultColor = Color.Cyan;
            }

            if (ChangedLegendSymbol != null)
            {
                ChangedLegendSymbol.DefaultSymbol = TypeSymbol.SymbolCross;
                ChangedLegendSymbol.RadiusSymbol.DefaultValue = 3;
                ChangedLegendSymbol.Area.BackColor.DefaultColor = Color.Red;
            }
        }

        /// <summary>
        /// Only the name is carried over; the children and values come from LoadContent and the
        /// defaults.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new FOGManholeSetting(SettingName);
        }

        #endregion
    }
}
