using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    /// <summary>
    /// Base setting
    /// </summary>
    public abstract class BaseSetting : IBaseSetting
    {
        #region Class fields

        private const string DELIMETER = ".";
        private string m_parentName = "";

        #endregion

        #region Constructors

        /// <summary>
        /// Order matters: LoadContent must add children before the default hooks run, because
        /// subclass defaults read those children. These virtual calls run before subclass
        /// constructor bodies, so subclass fields set in constructors are not yet assigned.
        /// </summary>
        protected BaseSetting(string settingName)
        {
            SettingName = settingName;
            LoadContent();
            InitailizeOwnDefaults();
            SetOwnValuesToDefaults();
        }

        #endregion

        #region IBaseSetting Members

        /// <summary>
        /// Parent name
        /// </summary>
        public string ParentName
        {
            get { return m_parentName; }
            set
            {
                m_parentName = value;
                OnParentNameChanged();
            }
        }

        protected virtual void OnParentNameChanged()
        {
        }

        /// <summary>
        /// Setting name
        /// </summary>
        public string SettingName { get; set; }

        /// <summary>
        /// Full name

        /// </summary>
        public string FullName
        {
            get
            {
                // A dot joins the two parts only when ParentName is non-empty, e.g. "Work" +
                // "AxisX" gives "Work.AxisX", and an empty parent gives "AxisX".
                return ParentName + (ParentName.Length > 0 ? DELIMETER : string.Empty) + SettingName;
            }
        }

        /// <summary>
        /// Load all setting objects
        /// </summary>
        public virtual void LoadContent()
        {
            
        }

        /// <summary>
        /// Initalize defaults and sets them to all children

        /// </summary>
        public virtual void InitailizeDefaultsWithChildren()
        {
            // Here only the own defaults are set; containers do not override this, so children
            // keep theirs.
            InitailizeOwnDefaults();
        }

        /// <summary>
        /// Dist cards all fields to defaults and discard all values to defaults of all children
        /// </summary>
        public virtual void DiscardAllValuesToDefaults()
        {
            SetOwnValuesToDefaults();
        }

        /// <summary>
        /// Initialize defaults
        /// </summary>
        protected virtual void InitailizeOwnDefaults()
        {
        }

        /// <summary>
        /// Sets all value to default version
        /// </summary>
        protected virtual void SetOwnValuesToDefaults()
        {
            
        }

        /// <summary>
        /// Assigns other setting to current one
        /// </summary>
        /// <param name="value"></param>
        public virtual void AssignTo(IBaseSetting value)
        {
            // Only the names are copied; subclasses copy their own values after calling this.
            ParentName = value.ParentName;
            SettingName = value.SettingName;
        }

        /// <summary>
        /// Copy of current setting
        /// </summary>
        /// <returns></returns>
        public virtual IBaseSetting Copy()
        {
            // The template must be the same concrete type as this object, or AssignTo on it may
            // reject this.
            IBaseSetting setting = GetTemplate();
            setting.AssignTo(this);
            return setting;
        }

        /// <summary>
        /// Write all settings to provider, the method is recursive

        /// </summary>
        /// <param name="settingsProvider"></param>
        public virtual void WriteSettingsToProvider(ILongitudinalProfileSettingProvider settingsProvider)
        {
        }

        /// <summary>
        /// Read all settings from provider, the method is recursive

        /// </summary>
        /// <param name="settingsProvider"></param>
        public virtual void ReadSettingsFromProvider(ILongitudinalProfileSettingProvider settingsProvider)
        {
        }

        /// <summary>
        /// Abstract creation method, that creates new instance of such object
        /// </summary>
        /// <returns></returns>
        protected abstract IBaseSetting GetTemplate();

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Shared by every setting, since the field is static.
        /// </summary>
        public static ProjectTypes CurrentEngine = ProjectTypes.Unknown;

        #endregion
    }
}
