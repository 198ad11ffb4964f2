using System.Drawing;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    /// <summary>
    /// Setting Klasse zum Speichern von Einstellungen mit Farbwerten.
    /// </summary>
    internal class FOGColorSetting : FOGSettingObject, IFOGColorSetting
    {
        /// <summary>
        /// Color.Transparent has ARGB 0, 255, 255, 255, so it is stored as 16777215.
        /// </summary>
        static private readonly Color DEFAULT_COLOR_SETTING = Color.Transparent;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="settingName">Name des Setting</param>
        public FOGColorSetting(string settingName)
            : base(settingName)
        {
        }

        /// <summary>
        /// Default Farbwert Schnittstelle.
        /// </summary>
        public Color DefaultColor
        {
            get;
            set;
        }

        /// <summary>
        /// Aktuelle Farbwert Schnittstelle.
        /// </summary>
        public Color Color
        {
            get;
            set;
        }


        /// <summary>
        /// Zuweisung der vorliegenden Einstellung zu einer anderen Einstellungsinstanz.
        /// </summary>
        /// <param name="value">Eine Einstellung die diese Einstellung zugewiesen wird.</param>
        public override void AssignTo(IBaseSetting value)
        {
            // Copies the base part first, then the default and current colour from value into this
            // instance. A value that is not an IFOGColorSetting raises an InvalidCastException.
            base.AssignTo(value);

            DefaultColor = ((IFOGColorSetting)value).DefaultColor;
            Color = ((IFOGColorSetting)value).Color;
        }

        /// <summary>
        /// Initialisiert diese eigenen Einstellungen mit Standardwerten.
        /// </summary>
        protected override void InitailizeOwnDefaults()
        {
            // Only the default is set here. Color keeps its value until SetOwnValuesToDefaults or
            // a read from the provider.
            DefaultColor = DEFAULT_COLOR_SETTING;
        }

        /// <summary>
        /// Setzt diese eigenen Einstellungen auf die Standardwerte zurück.
        /// </summary>
        protected override void SetOwnValuesToDefaults()
        {
            Color = this.DefaultColor;
        }

        /// <summary>
        /// Schreibt Einstellungen in einen Provider.
        /// </summary>
        /// <param name="settingsProvider">Provider wo die Einstellungen reingeschrieben werden.</param>
        public override void WriteSettingsToProvider(FOG.Interfaces.Settings.ILongitudinalProfileSettingProvider settingsProvider)
        {
            if (settingsProvider != null)
            {
                // Only the current colour is stored, as one ARGB integer. For example Color.Red
                // becomes -65536, while DefaultColor is never written. With a null provider
                // nothing is written.
                settingsProvider.SetValue(FullName, SettingName, Color.ToArgb());
            }
        }

        /// <summary>
        /// Liest die Einstellungen aus dem Provider.
        /// </summary>
        /// <param name="settingsProvider">Provider aus dem die Einstellungen gelesen werden.</param>
        public override void ReadSettingsFromProvider(FOG.Interfaces.Settings.ILongitudinalProfileSettingProvider settingsProvider)
        {
            if (settingsProvider != null)
            {
                // A missing entry falls back to the default colour's ARGB value. With a null
                // provider Color stays unchanged.
                int color = settingsProvider.GetValue(FullName, SettingName, DefaultColor.ToArgb());
                // FromArgb returns an unnamed colour. A colour read back therefore has the same
                // ARGB as Color.Black but does not compare equal to Color.Black.
                Color = Color.FromArgb(color);
            }
        }

        /// <summary>
        /// Gibt das Muster-Setting zurück
        /// </summary>
        /// <returns>geklonte Einstellungsinstanz</returns>
        protected override IBaseSetting GetTemplate()
        {
            return new FOGColorSetting(SettingName);
        }
    }
}
