using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Settings
{
    public class FogSettings : IFogSettings
    {
        /// <summary>
        /// Sub settings keeping this value count as having no explicit priority.
        /// </summary>
        private const int DEFAULT_APPLYING_PRIORITY = -1;

        #region Fields

        private List<IFogSettings> m_subSettings;
        protected Control m_settingsControl;
        protected ICalveNiaRepository m_projectRepository;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="FogSettings" /> class.
        /// </summary>
        /// <param name="extension">The extension.</param>
        /// <exception cref="System.ArgumentNullException">extension</exception>
        public FogSettings(IFogExtension extension)
        {
            if (extension == null)
                throw new ArgumentNullException("extension");
            Extension = extension;
            m_projectRepository = extension.ProjectRepository;
            ApplyingPriority = DEFAULT_APPLYING_PRIORITY;
        }

        #endregion Constructor

        #region Protected Properties

        protected IFogExtension Extension { get; private set; }

        #endregion Protected Properties

        #region Protected methods

        /// <summary>
        /// Base implementation that iterates through sub settings and process them.
        /// </summary>
        public virtual void Apply()
        {
            if (HasSubSettings)
            {
                IEnumerable<IFogSettings> settings;
                // Sort only when some priority is set; otherwise sub settings apply in the order
                // they were added.
                if (HasApplyingPriorities())
                {
                    // 按应用优先级排序                   
                    settings = SubSettings.OrderBy(setting => setting.ApplyingPriority);
                }
                else
                {
                    settings = SubSettings;
                }
                foreach (IFogSettings settingPanel in settings)
                {
                    settingPanel.Apply();
                }
            }
        }

        /// <summary>
        /// 是否有指定应用优先级的节点
        /// </summary>
        /// <returns></returns>
        private bool HasApplyingPriorities()
        {
            return SubSettings.Any(setting => setting.ApplyingPriority  != DEFAULT_APPLYING_PRIORITY);
        }

        /// <summary>
        /// Can modify settings or should be default settings panel with text that no settings panel for a selected object avalible.
        /// </summary>
        /// <returns></returns>
        public virtual bool CanModifySettings()
        {
            return true;
        }

        public Control Control
        {
            get
            {
                // Recreate the panel after disposal so the property stays usable after
                // DisposeControls.
                if (m_settingsControl == null || m_settingsControl.IsDisposed)
                    m_settingsControl = CreateControl();
                // Disabling happens on every read, so a panel created by an override is still
                // locked when modification is not allowed.
                if (m_settingsControl != null && !CanModifySettings())
                    m_settingsControl.Enabled = false;
                return m_settingsControl;
            }
        }

        public string Name
        {
            get;
            protected set;
        }

        public virtual string DisplayName
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool HasSubSettings
        {
            get
            {
                // False both before the first AddSubSettings call and for an empty list.
                return m_subSettings != null && m_subSettings.Count > 0;
            }
        }

        public IEnumerable<IFogSettings> SubSettings
        {
            get
            {
                // Null until a sub setting is added, so callers should check HasSubSettings first.
                return m_subSettings;
            }
        }

        /// <summary>
        /// Initializes all SubSettings layers.
        /// </summary>
        public virtual void Initialize()
        {
            //Nothing to initialize here.
        }

		/// <summary>
		/// 应用优先级
		/// </summary>
		public int ApplyingPriority
		{
			get;
			set;
		}

		/// <summary>
		/// Reads data into the properties of the settings reference object.
		/// </summary>
		/// <param name="settingsData">The settings data.</param>
        protected void InitializeSettings(FogSettingsSetData settingsData)
        {
            // An empty delegate lets the overload invoke custom steps without a null check.
            InitializeSettings(settingsData, delegate { });
        }

        protected delegate void InitializeCustomSettings(FogSettingsSetData settingsData);

        /// <summary>
        /// Reads data into the properties of the settings reference object.
        /// </summary>
        /// <param name="settingsData">The settings data.</param>
        /// <param name="customSteps"></param>
        protected void InitializeSettings(FogSettingsSetData settingsData, InitializeCustomSettings customSteps)
        {
            IFogUser user = m_projectRepository.ConfigurationManager.CurrentUser;

            // Suppresses CheckIfUpdated while stored values are assigned, so loading does not mark
            // the data as changed.
            settingsData.IsInitializing = true;

            // foreach property in settingsData   
            foreach (System.Reflection.PropertyInfo property in settingsData.GetType().GetProperties())
            {
                // find the UserSettingDescriptionProperty attribute
                object[] attributes = property.GetCustomAttributes(typeof(UserSettingDescriptionProperty), false);
                if (attributes != null && attributes.Length > 0)
                {
                    // setup variables
                    UserSettingDescriptionProperty description = (UserSettingDescriptionProperty)attributes[0];
                    // With ResourceBasedDefault, DefaultValue must be non-null because its text is
                    // used as the resource name.
                    object defaultValue = description.ResourceBasedDefault ?
                        settingsData.GetFromResource(description.DefaultValue.ToString()) :
                        description.DefaultValue;

                    // get the value from the user's settings
                    property.SetValue(settingsData, user.GetValue(description.TaskID, description.PropertyName, defaultValue), null);
                }
            }

            // do any custom steps for initialization
            customSteps(settingsData);

            // Reset only after custom steps, so their assignments are not counted as user edits;
            // an exception leaves the flag set.
            settingsData.IsInitializing = false;
        }

        /// <summary>
        /// Initializes the settings from properties.
        /// </summary>
        /// <param name="arrayProperty">The array property.</param>
        public virtual void InitializeFromProperties(IFOGArrayProperty arrayProperty)
        {
            InitializeObjectFromProperties(this, arrayProperty);
        }

        /// <summary>
        /// Initializes the object from array properties (extracted from esriBasicArray).
        /// </summary>
        /// <param name="objToSet">The object to set.</param>
        /// <param name="extracteeProperty">The properties.</param>
        protected void InitializeObjectFromProperties(object objToSet, IFOGArrayProperty extracteeProperty)
        {
            // A null or empty property list leaves every property at its current value.
            if (extracteeProperty == null)
                return;
            IFOGSimpleProperties properties = extracteeProperty.SimpleProperties;
            if (properties.Count == 0)
                return;
            Type settingsType = objToSet.GetType();
            foreach (var propertyInfo in
                from property in settingsType.GetProperties()
                where property.CanWrite && property.IsDefined(typeof(UserSettingDescriptionProperty), false)
                select new { property, simpleProperty = properties.GetPropertyByName(property.Name) } into a
                where a.simpleProperty != null
                select new { simpleProperty = a.simpleProperty, ObjectProperty = a.property })
            {
                string value = propertyInfo.simpleProperty.Value;

                Type type = propertyInfo.ObjectProperty.PropertyType;
                object converted = null;
                // An empty string for a Nullable type means null, since FillProperty writes a null
                // value that way.
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>) && string.IsNullOrEmpty(value))
                { 
                    //left value as null
                }
                else
                {
                    TypeConverter typeConverter = TypeDescriptor.GetConverter(type);
                    if (typeConverter != null)
                        converted = typeConverter.ConvertFromString(null, CultureInfo.InvariantCulture, value);
                    else
                        converted = Convert.ToString(value, CultureInfo.InvariantCulture);
                }

                propertyInfo.ObjectProperty.SetValue(objToSet, converted, null);
            }
        }

        protected delegate void StoreCustomSettings(FogSettingsSetData settingsData);

        /// <summary>
        /// Writes the data in the settings reference object to the user registry.
        /// </summary>
        /// <param name="settingsData">The settings data.</param>
        protected void StoreSettings(FogSettingsSetData settingsData)
        {
            StoreSettings(settingsData, delegate { });
        }

        /// <summary>
        /// Writes the data in the settings reference object to the user registry.
        /// </summary>
        /// <param name="settingsData">The settings data.</param>
        /// <param name="customSteps"></param>
        protected void StoreSettings(FogSettingsSetData settingsData, StoreCustomSettings customSteps)
        {
            // Nothing is written or saved unless a setter reported a change after initialization.
            if (!settingsData.IsUpdated)
                return;
            IFogUser user = m_projectRepository.ConfigurationManager.CurrentUser;

            // foreach property in settingsData   
            foreach (System.Reflection.PropertyInfo property in settingsData.GetType().GetProperties())
            {
                // find the UserSettingDescriptionProperty attribute
                object[] attributes = property.GetCustomAttributes(typeof(UserSettingDescriptionProperty), false);
                if (attributes != null && attributes.Length > 0)
                {
                    // setup variables
                    UserSettingDescriptionProperty description = (UserSettingDescriptionProperty)attributes[0];
                    object propertyValue = property.GetValue(settingsData, null);
                    // store the value to the user's settings
                    user.SetValue(description.TaskID, description.PropertyName, propertyValue);
                }
            }

            // do any custom steps for storing
            customSteps.Invoke(settingsData);

            // Persist once after all values and custom steps, instead of per property.
            user.SaveSettings();

        }



        /// <summary>
        /// Writes the property values to the array properties that will be saved into esriBasicArray.
        /// </summary>
        /// <param name="arrayProperty">The array property to be saved into esriBasicArray.</param>
        public virtual void WriteToProperties(IFOGArrayProperty arrayProperty)
        {
            FillProperty(this, arrayProperty);
        }

        /// <summary>
        /// Writes the object's properties to the array properties.
        /// </summary>
        /// <param name="objToSerialize">The object to serialize.</param>
        /// <param name="arrayProperty">The array property to save into esriBasicArray.</param>
        protected void FillProperty(object objToSerialize, IFOGArrayProperty arrayProperty)
        {
            Type settingsType = objToSerialize.GetType();
            // Only readable attributed properties are written, keyed by CLR property name for
            // InitializeObjectFromProperties.
            foreach (System.Reflection.PropertyInfo info in
                from property in settingsType.GetProperties()
                where property.CanRead && property.IsDefined(typeof(UserSettingDescriptionProperty), false)
                select property)
            {
                Type type = info.PropertyType;
                FogSimpleProperty simpleProperty = new FogSimpleProperty
                                                       {Name = info.Name, Type = type.Name};
                object propertyValue = info.GetValue(objToSerialize, null);

                // Nullable types are recorded by underlying name, so an int? property is stored
                // with type "Int32".
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                    simpleProperty.Type = Nullable.GetUnderlyingType(type).Name;

                TypeConverter typeConverter = TypeDescriptor.GetConverter(type);
                if (typeConverter != null)
                    simpleProperty.Value = typeConverter.ConvertToString(null, CultureInfo.InvariantCulture, propertyValue);
                else
                    simpleProperty.Value = Convert.ToString(propertyValue, CultureInfo.InvariantCulture);
                // Properties are appended, so calling this twice on one array adds duplicate
                // entries.
                arrayProperty.SimpleProperties.AddProperty(simpleProperty);
            }
        }

        protected virtual Control CreateControl()
        {
            // Fallback panel for settings that do not override CreateControl.
            return new Label()
            {
                AutoSize = true,
                Text = "There is no property page."
            };
        }

        protected void AddSubSettings(IFogSettings settings)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");

            if (m_subSettings == null)
                m_subSettings = new List<IFogSettings>();

            // No duplicate check; adding the same instance twice applies it twice.
            m_subSettings.Add(settings);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sub settings are disposed first, then this panel; the field is kept so Control can
        /// recreate it.
        /// </summary>
        public virtual void DisposeControls()
        {
            if (HasSubSettings)
            {
                foreach (IFogSettings setting in SubSettings)
                {
                    setting.DisposeControls();
                }
            }
            if (m_settingsControl != null && !m_settingsControl.IsDisposed)
                m_settingsControl.Dispose();
        }

        #endregion Public Methods
    }
}
