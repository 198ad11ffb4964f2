/*
 * Base for settings data objects. It tracks whether any value changed outside initialization and
 * reads default values from the shared resource manager.
 */
using System;

using FOG.Common;

namespace FOG.Project.Settings
{
    public class FogSettingsSetData
    {
        protected System.Resources.ResourceManager m_resourceManager;

        public bool IsUpdated
        {
            get;
            set;
        }

        public bool IsInitializing
        {
            get;
            set;
        }

        public FogSettingsSetData()
        {
            m_resourceManager = FOG.Common.Properties.Resources.ResourceManager;
        }

        protected void CheckIfUpdated(object oldValue, object newValue)
        {
            // Changes made while IsInitializing is true are ignored. object.Equals treats two
            // nulls as equal. Nothing here ever sets IsUpdated back to false.
            if (!IsInitializing && !object.Equals(oldValue, newValue))
            {
                IsUpdated = true;
            }
        }

        public object GetFromResource(string name)
        {
            // Looks up the named resource using the culture set on the Resources class.
            return m_resourceManager.GetObject(name, FOG.Common.Properties.Resources.Culture);
        }

    }
}
