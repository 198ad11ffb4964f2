/*
 * Groups the settings for one piece of cell text as named children of a setting container: name,
 * caption, unit, an engine number, visibility, two alignments, a length limit and precision.
 * LoadContent creates the nine children under fixed keys, and InitailizeOwnDefaults gives each one
 * its default. Every property getter looks its child up by key and casts it to the expected
 * setting type. The getters return whatever GetSetting yields for the key, which is why the
 * defaults step checks each one for null.
 */
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    /// <summary>
    /// Configurator einer einzelnen Zelle.
    /// </summary>
    internal class FOGCellInfoSetting : FOGSettingContainer, IFOGCellInfoSetting
    {
        /// <summary>
        /// Keys under which the child settings are stored. The same string is passed to the child's
        /// constructor in LoadContent and looked up by the matching getter, so both must stay
        /// equal.
        /// </summary>
        private const string NAME_SETTING_NAME = "Name";
        private const string CAPTION_SETTING_NAME = "Caption";
        private const string UNIT_SETTING_NAME = "Unit";
        private const string ENGINE_NAME = "Engine";
        private const string IS_VISIBLE_SETTING_NAME = "IsVisible";
        private const string VERTICAL_ALIGNMENT_SETTING_NAME = "VerticalAlignment";
        private const string HORIZONTAL_ALIGNMENT_SETTING_NAME = "HorizontalAlignment";
        private const string RESTRICT_LENGTH_SETTING_NAME = "RestrictLength";
        private const string PRECISION_SETTING_NAME = "Precision";

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="settingName">Name der Einstellung</param>
        public FOGCellInfoSetting(string settingName)
            : base(settingName)
        {
        }
        
        /// <summary>
        /// Name des Textes in einer Zelle
        /// </summary>
        public IFOGStringSetting Name
        {
            get { return (IFOGStringSetting)GetSetting(NAME_SETTING_NAME); }
            // The setter hands the value to AddSetting and does not use NAME_SETTING_NAME, so the
            // slot it fills depends on the value passed, not on this property.
            set { AddSetting(value); }
        }

        /// <summary>
        /// Caption eines Textes einer Zelle
        /// </summary>
        public IFOGStringSetting Caption
        {
            get { return (IFOGStringSetting)GetSetting(CAPTION_SETTING_NAME); }
            set { AddSetting(value); }
        }

        /// <summary>
        /// Einheit eines Texes im Zelle
        /// </summary>
        public IFOGStringSetting Unit
        {
            get { return (IFOGStringSetting)GetSetting(UNIT_SETTING_NAME); }
            set { AddSetting(value); }
        }

        /// <summary>
        /// Integer child stored under the key "Engine"; its default is -1.
        /// </summary>
        public IFOGIntSetting Engine
        {
            get { return (IFOGIntSetting)GetSetting(ENGINE_NAME); }
            set { AddSetting(value); }
        }

        /// <summary>
        /// Der Test in einer Zelle ist sichtbar
        /// </summary>
        public IFOGBoolSetting IsVisible
        {
            get { return (IFOGBoolSetting)GetSetting(IS_VISIBLE_SETTING_NAME); }
            set { AddSetting(value); }
        }

        /// <summary>
        /// Vertikale Ausrichtung eines Textes
        /// </summary>
        public IFOGIntSetting VerticalAlignment
        {
            get { return (IFOGIntSetting)GetSetting(VERTICAL_ALIGNMENT_SETTING_NAME); }
            set { AddSetting(value); }
        }

        /// <summary>
        /// Horizontale Ausrichtung eines Textes
        /// </summary>
        public IFOGIntSetting HorizontalAlignment
        {
            get { return (IFOGIntSetting)GetSetting(HORIZONTAL_ALIGNMENT_SETTING_NAME); }
            set { AddSetting(value); }
        }

        /// <summary>
        /// Einschränkungswert der Länge des Textes
        /// </summary>
        public IFOGIntSetting RestrictLength
        {
            get { return (IFOGIntSetting)GetSetting(RESTRICT_LENGTH_SETTING_NAME); }
            set { AddSetting(value); }
        }

        /// <summary>
        /// Anzahl der Nachkommastellen eines Wertes in einer Zelle.
        /// </summary>
        public IFOGIntSetting Precision
        {
            get { return (IFOGIntSetting)GetSetting(PRECISION_SETTING_NAME); }
            set { AddSetting(value); }
        }

        /// <summary>
        /// Registers the children; a getter finds its setting only after this has run. The type
        /// created here must match the cast in that getter, e.g. Engine is created as FOGIntSetting
        /// and read as IFOGIntSetting.
        /// </summary>
        public override void LoadContent()
        {
            AddSetting(new FOGStringSetting(NAME_SETTING_NAME));
            AddSetting(new FOGStringSetting(CAPTION_SETTING_NAME));
            AddSetting(new FOGStringSetting(UNIT_SETTING_NAME));
            AddSetting(new FOGIntSetting(ENGINE_NAME));
            AddSetting(new FOGBoolSetting(IS_VISIBLE_SETTING_NAME));
            AddSetting(new FOGIntSetting(VERTICAL_ALIGNMENT_SETTING_NAME));
            AddSetting(new FOGIntSetting(HORIZONTAL_ALIGNMENT_SETTING_NAME));
            AddSetting(new FOGIntSetting(RESTRICT_LENGTH_SETTING_NAME));
            AddSetting(new FOGIntSetting(PRECISION_SETTING_NAME));
        }

        protected override void InitailizeOwnDefaults()
        {
            // Name and Caption default to their own key strings, so an unchanged Name reads
            // "Name".
            if (Name != null)
                Name.DefaultValue = NAME_SETTING_NAME;
            if (Caption != null)
                Caption.DefaultValue = CAPTION_SETTING_NAME;
            if (Unit != null)
                Unit.DefaultValue = "-";
            if (Engine != null)
                Engine.DefaultValue = -1;
            if (IsVisible != null)
                IsVisible.DefaultValue = true;
            if (VerticalAlignment != null)
                VerticalAlignment.DefaultValue = 0;
            if (HorizontalAlignment != null)
                HorizontalAlignment.DefaultValue = 0;
            if (RestrictLength != null)
                RestrictLength.DefaultValue = 0;

            // Precision defaults to 2, the only positive numeric default here.
            if (Precision != null)
                Precision.DefaultValue = 2;
        }

        /// <summary>
        /// Gibt das Muster-Setting zurück
        /// </summary>
        /// <returns>geklonte Einstellungsinstanz</returns>
        protected override IBaseSetting GetTemplate()
        {
            // Creates an empty instance of the same type and setting name, not a copy of the
            // current values.
            return new FOGCellInfoSetting(SettingName);
        }
    }
}
