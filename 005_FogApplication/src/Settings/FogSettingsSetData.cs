using System;
using FOG.Common.Properties;

namespace Fog.Application.Settings
{
    /// <summary>
    /// This class defines base for settings data
    /// </summary>
    public class FogSettingsSetData
    {
        #region Properties

        /// <summary>
        /// Indicates whether this class is updated with new value via any
        /// setter property/method since last update.
        /// </summary>
        public bool IsUpdated { get; set; }

        /// <summary>
        /// Indicates whether this class in initializing state now or not
        /// </summary>
        public bool IsInitializing { get; set; }

        #endregion

        #region Constructor

        public FogSettingsSetData()
        {
            // Defaults come from the shared FOG.Common resources. Derived classes may assign
            // another manager through the protected field.
            m_resourceManager = Resources.ResourceManager;
        }

        #endregion

        #region Methods

        #region Protected

        /// <summary>
        /// Updates internal <see cref="FogSettingsSetData.IsUpdated"/> property due to old and new value
        /// </summary>
        /// <param name="oldValue">Old value</param>
        /// <param name="newValue">New value</param>
        protected void CheckIfUpdated(object oldValue, object newValue)
        {
            // Derived setters pass the old and new values here. Equals compares boxed values and
            // nulls, so setting 5 over 5 does not flag a change. Changes made during
            // initialization are ignored, and IsUpdated is only ever set here.
            if (!IsInitializing && !Equals(oldValue, newValue))
            {
                IsUpdated = true;
            }
        }
        protected System.Resources.ResourceManager m_resourceManager;

        #endregion

        #region Public

        /// <summary>
        /// This method gets the value (of <see cref="object"/> type) from application resource
        /// by the given resource's name
        /// </summary>
        /// <param name="name">The resource property name to get default value</param>
        /// <returns>Value from application resource by given name</returns>
        public object GetFromResource(string name)
        {
            // Uses Resources.Culture, and when that is null, ResourceManager uses the current UI
            // culture. A missing name returns null.
            return m_resourceManager.GetObject(name, FOG.Common.Properties.Resources.Culture);
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// This class handles information about settings that are displayed to end-user and could be changed by him
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class UserSettingDescriptionProperty : Attribute
    {
        #region Constructor

        /// <summary>
        /// Keys default to empty strings, never null. DefaultValue stays null unless set.
        /// </summary>
        public UserSettingDescriptionProperty()
        {
            TaskID = string.Empty;
            PropertyName = string.Empty;
            ResourceBasedDefault = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// With ResourceBasedDefault this holds the resource name, read through ToString.
        /// </summary>
        public object DefaultValue { get; set; }

        public string TaskID { get; set; }

        public string PropertyName { get; set; }

        public bool ResourceBasedDefault { get; set; }

        #endregion
    }
}
