/*
 * Defines the leaf settings: a base object and string, float, int and bool settings, each holding
 * a DefaultValue and a current Value. They plug into BaseSetting through overrides:
 * InitailizeOwnDefaults fills DefaultValue, SetOwnValuesToDefaults copies it into Value, AssignTo
 * copies from another setting of the same kind, and GetTemplate returns a blank object of the same
 * name. Persistence goes through an ILongitudinalProfileSettingProvider keyed by FullName and
 * SettingName, and writing and reading use the same pair of keys.
 */
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    class FOGSettingObject : BaseSetting, IFOGSettingObject
    {
        #region Конструкторы класса

        public FOGSettingObject(string settingName) : base(settingName)
        {
        }

        #endregion
        
        /// <summary>
        /// Builds an empty setting with the same name and carries ParentName across; the typed
        /// subclasses below override this and build theirs from SettingName alone.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new FOGSettingObject(SettingName) {ParentName = ParentName};
        }
    }

    class FOGStringSetting : FOGSettingObject, IFOGStringSetting
    {
        #region Константы

        private const string DEFAULT_STRING_VALUE = "";
        
        #endregion

        #region Конструкторы класса

        public FOGStringSetting(string settingName) : base(settingName)
        {
        }
        
        #endregion

        /// <summary>
        /// Only DefaultValue is filled here; Value stays as it is until SetOwnValuesToDefaults
        /// copies the default into it.
        /// </summary>
        protected override void InitailizeOwnDefaults()
        {
            DefaultValue = DEFAULT_STRING_VALUE;
        }

        protected override void SetOwnValuesToDefaults()
        {
            Value = DefaultValue;
        }

        public string DefaultValue { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// Base state is copied first, then the typed fields. The casts throw InvalidCastException
        /// when value is a different kind of setting, e.g. a FOGIntSetting passed to a
        /// FOGStringSetting.
        /// </summary>
        public override void AssignTo(IBaseSetting value)
        {
            base.AssignTo(value);

            DefaultValue = ((IFOGStringSetting)value).DefaultValue;
            Value = ((IFOGStringSetting)value).Value;
        }

        protected override IBaseSetting GetTemplate()
        {
            return new FOGStringSetting(SettingName);
        }

        /// <summary>
        /// The value is written under FullName and SettingName, the same keys
        /// ReadSettingsFromProvider uses, so a written value can be read back.
        /// </summary>
        public override void WriteSettingsToProvider(ILongitudinalProfileSettingProvider settingsProvider)
        {
            settingsProvider.SetValue(FullName, SettingName, Value);
        }

        public override void ReadSettingsFromProvider(ILongitudinalProfileSettingProvider settingsProvider)
        {
            string value = settingsProvider.GetValue(FullName, SettingName, DefaultValue);

            // A null or empty result leaves Value untouched, so an empty string is never read
            // back. If the provider returns "", the earlier Value remains.
            if (!string.IsNullOrEmpty(value))
                Value = value;
        }
    }

    class FOGFloatSetting : FOGSettingObject, IFOGFloatSetting
    {
        #region Константы

        /// <summary>
        /// A new float setting starts at 1 unless a container assigns DefaultValue in its own
        /// InitailizeOwnDefaults.
        /// </summary>
        private const float DEFAULT_FLOAT_VALUE = 1f;

        #endregion

        #region Конструкторы класса

        public FOGFloatSetting(string settingName) : base(settingName)
        {
        }
        
        #endregion

        #region Методы класса

        protected override void InitailizeOwnDefaults()
        {
            DefaultValue = DEFAULT_FLOAT_VALUE;
        }

        protected override void SetOwnValuesToDefaults()
        {
            Value = DefaultValue;
        }

        public float DefaultValue { get; set; }
        public float Value { get; set; }

        public override void AssignTo(IBaseSetting value)
        {
            base.AssignTo(value);

            DefaultValue = ((IFOGFloatSetting)value).DefaultValue;
            Value = ((IFOGFloatSetting)value).Value;
        }

        protected override IBaseSetting GetTemplate()
        {
            return new FOGFloatSetting(SettingName);
        }

        public override void WriteSettingsToProvider(ILongitudinalProfileSettingProvider settingsProvider)
        {
            settingsProvider.SetValue(FullName, SettingName, Value);
        }

        /// <summary>
        /// Unlike the string setting, whatever the provider returns is always assigned.
        /// DefaultValue is passed in the call.
        /// </summary>
        public override void ReadSettingsFromProvider(ILongitudinalProfileSettingProvider settingsProvider)
        {
            Value = settingsProvider.GetValue(FullName, SettingName, DefaultValue);
        }
        
        #endregion
    }

    class FOGIntSetting : FOGSettingObject, IFOGIntSetting
    {
        #region Константы

        /// <summary>
        /// A new int setting starts at 1, e.g. until a container such as the ground level one sets
        /// its own default.
        /// </summary>
        private const int DEFAULT_INT_VALUE = 1;

        #endregion

        #region Конструкторы класса

        public FOGIntSetting(string settingName) : base(settingName)
        {
        }
        
        #endregion

        #region Методы класса

        protected override void InitailizeOwnDefaults()
        {
            DefaultValue = DEFAULT_INT_VALUE;
        }

        protected override void SetOwnValuesToDefaults()
        {
            Value = DefaultValue;
        }

        public int DefaultValue { get; set; }
        public int Value { get; set; }

        public override void AssignTo(IBaseSetting value)
        {
            base.AssignTo(value);

            DefaultValue = ((IFOGIntSetting)value).DefaultValue;
            Value = ((IFOGIntSetting)value).Value;
        }

        protected override IBaseSetting GetTemplate()
        {
            return new FOGIntSetting(SettingName);
        }

        public override void WriteSettingsToProvider(ILongitudinalProfileSettingProvider settingsProvider)
        {
            settingsProvider.SetValue(FullName, SettingName, Value);
        }

        public override void ReadSettingsFromProvider(ILongitudinalProfileSettingProvider settingsProvider)
        {
            Value = settingsProvider.GetValue(FullName, SettingName, DefaultValue);
        }
        
        #endregion
    }

    class FOGBoolSetting : FOGSettingObject, IFOGBoolSetting
    {
        #region Константы

        /// <summary>
        /// Flags start as true, so draw switches are on unless a container sets them otherwise.
        /// </summary>
        private const bool DEFAULT_BOOL_VALUE = true;

        #endregion

        #region Конструкторы класса

        public FOGBoolSetting(string settingName) : base(settingName)
        {
        }
        
        #endregion
        
        #region Методы класса

        protected override void InitailizeOwnDefaults()
        {
            DefaultValue = DEFAULT_BOOL_VALUE;
        }

        protected override void SetOwnValuesToDefaults()
        {
            Value = DefaultValue;
        }

        public bool DefaultValue { get; set; }
        public bool Value { get; set; }

        public override void AssignTo(IBaseSetting value)
        {
            base.AssignTo(value);

            DefaultValue = ((IFOGBoolSetting)value).DefaultValue;
            Value = ((IFOGBoolSetting)value).Value;
        }

        protected override IBaseSetting GetTemplate()
        {
            return new FOGBoolSetting(SettingName);
        }

        public override void WriteSettingsToProvider(ILongitudinalProfileSettingProvider settingsProvider)
        {
            settingsProvider.SetValue(FullName, SettingName, Value);
        }

        /// <summary>
        /// The provider result is always assigned, as for the float and int settings.
        /// </summary>
        public override void ReadSettingsFromProvider(ILongitudinalProfileSettingProvider settingsProvider)
        {
            Value = settingsProvider.GetValue(FullName, SettingName, DefaultValue);
        }
        
        #endregion
    }
}
