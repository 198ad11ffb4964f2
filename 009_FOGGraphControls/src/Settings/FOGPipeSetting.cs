/*
 * Holds line-drawing settings for a pipe element. LoadContent first lets the base class add its
 * children, then adds a legend toggle and two legend line settings, each read back by name through
 * typed properties. InitailizeOwnDefaults then gives each child it finds a default: IsDraw and
 * IsDrawLegend become true, the line is black, the changed line red, both selected lines cyan and
 * the legend line gray. All lines are one unit wide and solid. GetTemplate yields a new
 * FOGPipeSetting with the same name.
 */
using System.Drawing;
using FOG.GraphControls.Settings;
using FOG.Interfaces.Settings;
using System.Drawing.Drawing2D;


namespace FOG.GraphControls.Settings
{
    internal class FOGPipeSetting:BaseChangableLinearElementSetting, IFOGPipeSetting
    {
        private const string IS_DRAW_LEGEND_SETTING_NAME = "IsDrawLegend";
        private const string LEGEND_LINE_SETTING_NAME = "LegendLine";
        private const string LEGEND_SELECTED_LINE_SETTING_NAME = "LegendSelectedLine";
        public FOGPipeSetting(string containerName): base(containerName)
        {
        }

        #region IFOGPipeSetting Members

        public IFOGBoolSetting IsDrawLegend
        {
            get
            {
                return (IFOGBoolSetting)GetSetting(IS_DRAW_LEGEND_SETTING_NAME);
            }
            set
            {
               // The bool setting is added as an IFOGSettingObject, whereas the line setters below
               // cast to ISettingContainer; passing the wrong kind throws InvalidCastException.
               AddSetting((IFOGSettingObject)value);
            }
        }

        public IFOGLineSetting LegendLine
        {
            get
            {
                return (IFOGLineSetting)GetSetting(LEGEND_LINE_SETTING_NAME);
            }
            set
            {
                AddSetting((ISettingContainer)value);
            }
        }

        public IFOGLineSetting SelectedLegendLine
        {
            get
            {
                return (IFOGLineSetting)GetSetting(LEGEND_SELECTED_LINE_SETTING_NAME);
            }
            set
            {
                AddSetting((ISettingContainer)value);
            }
        }


        #endregion

        public override void LoadContent()
        {
            // The base call runs first, so whatever the base class adds is in place before the
            // three legend children are added.
            base.LoadContent();
            AddSetting(new FOGBoolSetting(IS_DRAW_LEGEND_SETTING_NAME));
            AddSetting(new FOGLineSetting(LEGEND_LINE_SETTING_NAME));
            AddSetting(new FOGLineSetting(LEGEND_SELECTED_LINE_SETTING_NAME));

        }

        protected override void InitailizeOwnDefaults()
        {
            // Each child is null-checked so that a missing child is skipped instead of throwing,
            // and the remaining children still get their defaults.
            if (IsDraw != null)
            {
                IsDraw.DefaultValue = true;
            }
            if (IsDrawLegend != null)
            {
                IsDrawLegend.DefaultValue = true;
            }
            if (Line != null)
            {
                Line.DefaultColor = Color.Black;
                Line.DefaultWidth = 1;
                Line.DefaultDashStyle = DashStyle.Solid;
            }
            if (ChangedLine != null)
            {
                ChangedLine.DefaultColor = Color.Red;
                ChangedLine.DefaultWidth = 1;
                ChangedLine.DefaultDashStyle = DashStyle.Solid;
            }
            if (SelectedLine != null)
            {
                SelectedLine.DefaultColor = Color.Cyan;
                SelectedLine.DefaultWidth = 1;
                SelectedLine.DefaultDashStyle = DashStyle.Solid;
            }
            if (LegendLine != null)
            {
                LegendLine.DefaultColor = Color.Gray;
                LegendLine.DefaultWidth = 1;
                LegendLine.DefaultDashStyle = DashStyle.Solid;
            }
            if (SelectedLegendLine != null)
            {
                SelectedLegendLine.DefaultColor = Color.Cyan;
                SelectedLegendLine.DefaultWidth = 1;
                SelectedLegendLine.DefaultDashStyle = DashStyle.Solid;
            }
            
        }

        /// <summary>
        /// Returns a new FOGPipeSetting under the same SettingName.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new FOGPipeSetting(SettingName);
        }
    }
}
