/*
 * Holds what is needed to draw a cell: a fill color, a border line setting, a text setting and two
 * flags for drawing horizontal and vertical lines. All of these are stored as named children of a
 * setting container. LoadContent creates the five children, InitailizeOwnDefaults fills in
 * defaults, and the properties fetch children by key and cast them. Each key's creation type in
 * LoadContent must therefore match its getter's cast.
 */
using System.Drawing;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    /// <summary>
    /// Configurator einer Zelle. Hier findet sich alle Einstellungen die mit der Zelle in Zusammenhang stehen.
    /// </summary>
    internal class FOGCellSetting : FOGSettingContainer, IFOGCellSetting
    {
        private const string COLOR_SETTING_NAME = "Color";
        private const string BORDER_SETTING_NAME = "Border";
        private const string TEXT_SETTING_NAME = "Text";
        private const string IS_DRAW_VERTICAL_LINE_SETTING_NAME = "IsDrawVerticalLine";
        private const string IS_DRAW_HORIZONTAL_LINE_SETTING_NAME = "IsDrawHorizontalLine";

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="settingName">Name der Einstellung</param>
        public FOGCellSetting(string settingName)
            : base(settingName)
        {
        }

        /// <summary>
        /// Farbe der Zelle.
        /// </summary>
        public IFOGColorSetting Color
        {
            get { return (IFOGColorSetting)GetSetting(COLOR_SETTING_NAME); }
            // Like the other setters, this passes the value to AddSetting without using this
            // property's key.
            set { AddSetting(value); }
        }

        /// <summary>
        /// Linie des Zellenrandes.
        /// </summary>
        public IFOGLineSetting Border
        {
            get { return (IFOGLineSetting)GetSetting(BORDER_SETTING_NAME); }
            set { AddSetting(value); }
        }

        /// <summary>
        /// Text der Zelle
        /// </summary>
        public IFOGTextSetting Text
        {
            get { return (IFOGTextSetting) GetSetting(TEXT_SETTING_NAME); }
            set { AddSetting(value); }
        }

        /// <summary>
        /// Gibt ob eine Verikale Linie gezeichnet werden soll.
        /// </summary>
        public IFOGBoolSetting IsDrawVerticalLine
        {
            get { return (IFOGBoolSetting) GetSetting(IS_DRAW_VERTICAL_LINE_SETTING_NAME);  }
            set { AddSetting(value); }
        }

        /// <summary>
        /// Gibt ob eine horizontale Linie gezeichnet werden soll.
        /// </summary>
        public IFOGBoolSetting IsDrawHorizontalLine
        {
            get { return (IFOGBoolSetting)GetSetting(IS_DRAW_HORIZONTAL_LINE_SETTING_NAME); }
            set { AddSetting(value); }
        }

        public override void LoadContent()
        {
            // Color, Border and Text are themselves composite settings, so the cell setting forms
            // a tree. Text brings its own font, color and rotation children, which
            // InitailizeOwnDefaults reaches through Text.
            AddSetting(new FOGColorSetting(COLOR_SETTING_NAME));
            AddSetting(new FOGLineSetting(BORDER_SETTING_NAME));
            AddSetting(new FOGTextSetting(TEXT_SETTING_NAME));
            AddSetting(new FOGBoolSetting(IS_DRAW_VERTICAL_LINE_SETTING_NAME));
            AddSetting(new FOGBoolSetting(IS_DRAW_HORIZONTAL_LINE_SETTING_NAME));
        }

        protected override void InitailizeOwnDefaults()
        {
            // The fill color defaults to fully transparent.
            if (Color != null)
                Color.DefaultColor = System.Drawing.Color.Transparent;
            // For the border, this sets its Color property directly rather than a default value as
            // the other entries do.
            if (Border != null)
                Border.Color = System.Drawing.Color.Black;
            if (Text != null)
            {
                // A new Font object (Tahoma, 10, regular) is created each time defaults are
                // initialized.
                Text.Font.DefaultFont = new Font("Tahoma", 10, FontStyle.Regular);
                Text.Color.DefaultColor = System.Drawing.Color.Black;
                Text.RotateAngle.DefaultValue = 0;
            }
            // Both grid-line flags default to true.
            if (IsDrawHorizontalLine != null)
                IsDrawHorizontalLine.DefaultValue = true;
            if (IsDrawVerticalLine != null)
                IsDrawVerticalLine.DefaultValue = true;
        }

        /// <summary>
        /// Gibt das Muster-Setting zurück
        /// </summary>
        /// <returns>geklonte Einstellungsinstanz</returns>
        protected override IBaseSetting GetTemplate()
        {
            // Returns a blank FOGCellSetting with the same name, not a copy of the current values.
            return new FOGCellSetting(SettingName);
        }
    }
}
