/*
 * Base for a settings node that can hold child settings, create a Windows Forms editor and move
 * its values among three places: the current user's stored settings, an IFOGArrayProperty of
 * name/value strings, and public properties. Each of these transfers uses reflection and only acts
 * on properties marked with UserSettingDescriptionProperty. Apply and DisposeControls recurse into
 * the children added through AddSubSettings. The repository is taken from the extension in the
 * constructor, and InitializeSettings and StoreSettings reach the current user through that
 * repository's configuration manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;

namespace Fog.Application.Settings
{
    /// <summary>
    /// This is an abstract class, which is genera, base for settings-defining class.
    /// </summary>
    /// <remarks>
    /// It has it's own settings data class.
    /// </remarks>
    public class FogSettings : IFogSettings
    {
        #region Constansts

        /// <summary>
        /// This is the default applying priority
        /// </summary>
        private const int DEFAULT_APPLYING_PRIORITY = -1;

        #endregion

        #region Fields

        /// <summary>
        /// The list of sub settings
        /// </summary>
        private List<IFogSettings> m_subSettings;

        /// <summary>
        /// The control, which is created from <see cref="CreateControl"/>
        /// </summary>
        protected Control m_settingsControl;

        /// <summary>
        /// The current project repository
        /// </summary>
        protected ICalveNiaRepository m_projectRepository;

        #endregion

        #region Constructors

        /// <summary>
        /// Main constructor
        /// </summary>
        /// <param name="extension">The extension, which will contain any data handler/settings instance</param>
        public FogSettings(IFogExtension extension)
        {
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }

            Extension = extension;

            // The repository is read once here, so InitializeSettings and StoreSettings keep using
            // this instance.
            m_projectRepository = extension.ProjectRepository;

            // The value -1 means that no priority is set, and Apply relies on it to decide whether
            // to sort the children.
            ApplyingPriority = DEFAULT_APPLYING_PRIORITY;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The current extension that uses <see cref="FogSettings"/>
        /// </summary>
        protected IFogExtension Extension { get; private set; }
        #endregion

        #region Abstract/Virtual methods

        public virtual void Apply()
        {
            // Without children this base Apply does nothing, so derived classes override it to
            // apply their own values.
            if (HasSubSettings)
            {
                IEnumerable<IFogSettings> orderedSettings;

                if (HasApplyingPriorities())
                {
                    // Sorting only happens when at least one child has a priority other than -1.
                    // Example: priorities -1, 2, 0 are applied in the order -1, 0, 2. OrderBy is
                    // stable, so children with equal priorities keep the order in which they were
                    // added.
                    orderedSettings = SubSettings.OrderBy(setting => setting.ApplyingPriority);
                }
                else
                {
                    orderedSettings = SubSettings;
                }

                foreach (IFogSettings setting in orderedSettings)
                {
                    setting.Apply();
                }
            }
        }

        private bool HasApplyingPriorities()
        {
            // Only called when HasSubSettings is true, so SubSettings is not null here.
            return SubSettings.Any(setting => setting.ApplyingPriority != DEFAULT_APPLYING_PRIORITY);
        }

        public virtual bool CanModifySettings()
        {
            return true;
        }

        #endregion

        #region Properties

        #region Default

        /// <summary>
        /// A user-interface component, which can assist an end-user to change settings
        /// </summary>
        public Control Control
        {
            get
            {
                // A new control is created when none exists or the old one was disposed, for
                // example after DisposeControls, so reading the property after disposal returns a
                // fresh control.
                if (m_settingsControl == null || m_settingsControl.IsDisposed)
                {
                    m_settingsControl = CreateControl();
                }

                // The control is disabled on each read while CanModifySettings returns false;
                // nothing in this class enables it again.
                if (m_settingsControl != null && !CanModifySettings())
                {
                    m_settingsControl.Enabled = false;
                }

                return m_settingsControl;
            }
        }

        public string Name { get; protected set; }

        public virtual string DisplayName
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Does this object contain sub-settings
        /// </summary>
        public bool HasSubSettings
        {
            // The list stays null until the first AddSubSettings call.
            get { return m_subSettings != null && m_subSettings.Count > 0; }
        }

        /// <summary>
        /// Sub-settings
        /// </summary>
        public IEnumerable<IFogSettings> SubSettings
        {
            // Returns null rather than an empty sequence when no children were added, which is why
            // callers check HasSubSettings first.
            get { return m_subSettings; }
        }

        #endregion

        #region Virtual methods

        public virtual void Initialize()
        {
        }
        
        #endregion

        #endregion

        public int ApplyingPriority { get; set; }

        #region Protected methods

        /// <summary>
        /// Initialize the state of <see cref="FogSettings"/> object with the given <see cref="FogSettingsSetData"/>
        /// </summary>
        /// <param name="settingsData"></param>
        protected void InitializeSettings(FogSettingsSetData settingsData)
        {
            // The empty delegate lets both overloads share a single implementation.
            InitializeSettings(settingsData, (data) => { });
        }

        /// <summary>
        /// Initialize the state of <see cref="FogSettings"/> object with the given <see cref="FogSettingsSetData"/>
        /// </summary>
        /// <param name="settingsData"></param>
        protected void InitializeSettings(FogSettingsSetData settingsData, InitializeCustomSettings customSteps)
        {
            IFogUser user = m_projectRepository.ConfigurationManager.CurrentUser;

            // While IsInitializing is true, CheckIfUpdated does not set IsUpdated, so loading
            // stored values does not count as a change.
            settingsData.IsInitializing = true;

            foreach (System.Reflection.PropertyInfo propertyInfo in settingsData.GetType().GetProperties())
            {
                object[] propertyAttributes = propertyInfo.GetCustomAttributes(typeof (UserSettingDescriptionProperty), false);

                if (propertyAttributes != null && propertyAttributes.Length > 0)
                {
                    // Only the first UserSettingDescriptionProperty on a property is used;
                    // properties without it are skipped.
                    UserSettingDescriptionProperty descriptionData = (UserSettingDescriptionProperty) propertyAttributes[0];

                    // With ResourceBasedDefault set, DefaultValue is taken as a resource name and
                    // the default is the resource object of that name; otherwise DefaultValue
                    // itself is the default.
                    object propertyDefaultValue = descriptionData.ResourceBasedDefault
                                                      ? settingsData.GetFromResource(descriptionData.DefaultValue.ToString())
                                                      : descriptionData.DefaultValue;
                    
                    // The user's GetValue is keyed by the attribute's TaskID and PropertyName,
                    // which are the same keys StoreSettings writes, and it also receives the
                    // default.
                    propertyInfo.SetValue(settingsData, user.GetValue(descriptionData.TaskID, descriptionData.PropertyName, propertyDefaultValue), null);
                }
            }

            // Custom steps run while IsInitializing is still true, so values they assign do not
            // mark the data as updated either.
            customSteps(settingsData);

            settingsData.IsInitializing = false;
        }
        
        /// <summary>
        /// This virtual methods initializes state of <see cref="FogSettings"/>
        /// from provided <see cref="IFOGArrayProperty"/> (source)
        /// </summary>
        /// <param name="arrayProperty">Source of serialized data</param>
        public virtual void InitializeFromProperties(IFOGArrayProperty arrayProperty)
        {
            InitializeObjectFromProperties(this, arrayProperty);
        }

        protected void InitializeObjectFromProperties(object objToSet, IFOGArrayProperty extracteeProperty)
        {
            // A null source, or one with no simple properties, leaves the object unchanged.
            if (extracteeProperty == null)
            {
                return;
            }

            IFOGSimpleProperties simpleProperties = extracteeProperty.SimpleProperties;
            if (simpleProperties.Count == 0)
            {
                return;
            }

            Type type = objToSet.GetType();

            // Writable public instance properties that carry the attribute are matched by their
            // .NET property name, not by the attribute's PropertyName, to simple properties;
            // properties with no matching entry keep their current value.
            var simplePropertiesPairs =
                type.GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).Cast
                    <System.Reflection.PropertyInfo>().Where
                    (property => property.CanWrite && property.IsDefined(typeof (UserSettingDescriptionProperty), false)).Select
                    (property => new { property, simpleProperty = simpleProperties.GetPropertyByName(property.Name) }).Where
                    (a => a.simpleProperty != null).Select(a => new { ObjectProperty = a.property, SimpleProperty = a.simpleProperty });

            foreach (var pair in simplePropertiesPairs)
            {
                string sourceValue = pair.SimpleProperty.Value;
                Type destType = pair.ObjectProperty.PropertyType;
                object destValue = null;

                // For a Nullable<T> property with a null or empty string, conversion is skipped
                // and the property becomes null. Example: an int? with "" becomes null, while an
                // int with "5" is converted to 5.
                if (!destType.IsGenericType || destType.GetGenericTypeDefinition() != typeof (Nullable<>) || !string.IsNullOrEmpty(sourceValue))
                {
                    TypeConverter convert = TypeDescriptor.GetConverter(destType);

                    if (convert != null)
                    {
                        // The invariant culture matches FillProperty, so a value such as "1.5"
                        // reads back the same under any UI culture.
                        destValue = convert.ConvertFromString(null, CultureInfo.InvariantCulture, sourceValue);
                    }
                    else
                    {
                        destValue = Convert.ToString(sourceValue, CultureInfo.InvariantCulture);
                    }
                }

                // Properties are assigned one at a time, so if a converter throws on a bad string,
                // the properties already set keep their new values.
                pair.ObjectProperty.SetValue(objToSet, destValue, null);
            }
        }

        protected delegate void InitializeCustomSettings(FogSettingsSetData settingsData);

        protected delegate void StoreCustomSettings(FogSettingsSetData settingsData);

        /// <summary>
        /// This method stores state of <see cref="FogSettings"/> object with the given <see cref="FogSettingsSetData"/>
        /// </summary>
        /// <param name="settingsData"></param>
        protected void StoreSettings(FogSettingsSetData settingsData)
        {
            StoreSettings(settingsData, (data) => { });
        }

        /// <summary>
        /// This method stores state of <see cref="FogSettings"/> object with the given <see cref="FogSettingsSetData"/>
        /// </summary>
        /// <param name="settingsData"></param>
        protected void StoreSettings(FogSettingsSetData settingsData, StoreCustomSettings customSteps)
        {
            // Nothing is written and SaveSettings is not called unless a setter has marked the
            // data as updated.
            if (!settingsData.IsUpdated)
            {
                return;
            }

            IFogUser user = m_projectRepository.ConfigurationManager.CurrentUser;

            foreach (System.Reflection.PropertyInfo propertyInfo in settingsData.GetType().GetProperties())
            {
                object[] propertyAttributes = propertyInfo.GetCustomAttributes(typeof (UserSettingDescriptionProperty), false);

                if (propertyAttributes != null && propertyAttributes.Length > 0)
                {
                    UserSettingDescriptionProperty descriptionData = (UserSettingDescriptionProperty) propertyAttributes[0];

                    object propertyValue = propertyInfo.GetValue(settingsData, null);

                    // Writes under the same TaskID and PropertyName keys that InitializeSettings
                    // reads.
                    user.SetValue(descriptionData.TaskID, descriptionData.PropertyName, propertyValue);
                }
            }

            // Custom steps run before SaveSettings, so anything they set on the user is saved in
            // the same call.
            customSteps(settingsData);

            user.SaveSettings();
        }

        /// <summary>
        /// This virtual method serializes current state <see cref="FogSettings"/>
        /// to given <see cref="IFOGArrayProperty"/> (destination)
        /// </summary>
        /// <param name="arrayProperty">Destination of state serialization</param>
        public virtual void WriteToProperties(IFOGArrayProperty arrayProperty)
        {
            FillProperty(this, arrayProperty);
        }

        protected void FillProperty(object objToSerialize, IFOGArrayProperty arrayProperty)
        {
            Type type = objToSerialize.GetType();
            System.Reflection.PropertyInfo[] allProperties =
                type.GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

            IEnumerable<System.Reflection.PropertyInfo> settingsProperties = from property in allProperties
                                                                             where
                                                                                 property.CanRead &&
                                                                                 property.IsDefined(
                                                                                     typeof(UserSettingDescriptionProperty), false)
                                                                             select property;

            foreach (System.Reflection.PropertyInfo property in settingsProperties)
            {
                Type propertyType = property.PropertyType;

                // The name stored is the .NET property name, which is the key
                // InitializeObjectFromProperties uses to find the property again.
                FogSimpleProperty simpleProperty = new FogSimpleProperty
                {
                    Name = property.Name,
                    Type = propertyType.Name
                };

                object propertyValue = property.GetValue(objToSerialize, null);

                if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == typeof (Nullable<>))
                {
                    // For Nullable<T> the underlying type name is recorded; for example, int? is
                    // stored as "Int32".
                    simpleProperty.Type = Nullable.GetUnderlyingType(propertyType).Name;
                }

                TypeConverter convert = TypeDescriptor.GetConverter(propertyType);

                if (convert != null)
                {
                    // For a null Nullable value, the nullable converter returns an empty string,
                    // and InitializeObjectFromProperties turns that back into null.
                    simpleProperty.Value = convert.ConvertToString(null, CultureInfo.InvariantCulture, propertyValue);
                }
                else
                {
                    simpleProperty.Value = Convert.ToString(propertyValue, CultureInfo.InvariantCulture);
                }

                // Entries are appended without checking whether the name is already present.
                arrayProperty.SimpleProperties.AddProperty(simpleProperty);
            }
        }

        #endregion

        #region Virtual methods

        /// <summary>
        /// This is the default virtual method for control creation
        /// </summary>
        /// <returns>The actually created <see cref="Control"/></returns>
        protected virtual Control CreateControl()
        {
            // Placeholder editor for settings that have no property page of their own.
            return new Label
                   {
                       AutoSize = true,
                       Text = "There is no property page."
                   };
        }

        #endregion

        /// <summary>
        /// A null child is rejected. The list is created on first use, and the same child can be
        /// added more than once.
        /// </summary>
        protected void AddSubSettings(IFogSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (m_subSettings == null)
            {
                m_subSettings = new List<IFogSettings>();
            }

            m_subSettings.Add(settings);
        }

        #region Implementation of IFogSettings

        public virtual void DisposeControls()
        {
            if (HasSubSettings)
            {
                // Children are disposed before this node's own control; a later read of Control
                // creates a new one.
                foreach (IFogSettings setting in SubSettings)
                {
                    setting.DisposeControls();
                }
            }

            if (m_settingsControl != null && !m_settingsControl.IsDisposed)
            {
                m_settingsControl.Dispose();
            }
        }

        #endregion
    }
}
