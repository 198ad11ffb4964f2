/*
 * Marks a settings property with a task ID, a property name and a default value. When
 * ResourceBasedDefault is true, DefaultValue is treated as a resource name rather than the value
 * itself.
 */
using System;

using FOG.Common;

namespace FOG.Project.Settings
{
    [AttributeUsage(AttributeTargets.Property)]
    public class UserSettingDescriptionProperty : Attribute
    {
        /// <summary>
        /// TaskID and PropertyName start empty, and DefaultValue stays null until it is set.
        /// </summary>
        public UserSettingDescriptionProperty()
        {
            TaskID = string.Empty;
            PropertyName = string.Empty;
            ResourceBasedDefault = false;
        }

        public object DefaultValue
        {
            get;
            set;
        }

        public string TaskID
        {
            get;
            set;
        }

        public string PropertyName
        {
            get;
            set;
        }

        public bool ResourceBasedDefault
        {
            get;
            set;
        }
    }
}
