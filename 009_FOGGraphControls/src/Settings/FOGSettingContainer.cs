/*
 * Holds named child settings in a dictionary and passes defaults reset, provider reads and writes,
 * disposal, assignment and copying on to them, so each call walks the whole tree below. AddSetting
 * points each child's ParentName at this container's FullName, and OnParentNameChanged renews that
 * link on rename, which keeps dotted full names consistent down the tree.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    public class FOGSettingContainer : BaseSetting, ISettingContainer
    {
        /// <summary>
        /// A field initializer runs before the BaseSetting constructor, so the dictionary already
        /// exists when that constructor calls LoadContent. Values can be null when set through the
        /// indexer, hence the null checks in the loops.
        /// </summary>
        private readonly IDictionary<string, IBaseSetting> m_settings = new Dictionary<string, IBaseSetting>();

        #region Constructors

        public FOGSettingContainer(string settingName)
            : base(settingName)
        {

        }

        #endregion

        /// <summary>
        /// Example: child AxisX of container Work has ParentName "Work"; setting Work's ParentName
        /// to "Root" resets the child's to "Root.Work", giving FullName "Root.Work.AxisX", and the
        /// child repeats this for its own children.
        /// </summary>
        protected override void OnParentNameChanged()
        {
            base.OnParentNameChanged();
            foreach (IBaseSetting setting in m_settings.Values)
            {
                if (setting != null)
                {
                    SetParentNameToChild(setting);
                }
            }
        }

        #region Overrides

        public override void DiscardAllValuesToDefaults()
        {
            SetOwnValuesToDefaults();
            foreach (IBaseSetting value in m_settings.Values)
            {
                if (value != null)
                {
                    value.DiscardAllValuesToDefaults();
                }
            }
        }

        public override void WriteSettingsToProvider(ILongitudinalProfileSettingProvider settingsProvider)
        {
            foreach (IBaseSetting value in m_settings.Values)
            {
                if (value != null)
                {
                    value.WriteSettingsToProvider(settingsProvider);
                }
            }
        }

        public override void ReadSettingsFromProvider(ILongitudinalProfileSettingProvider settingsProvider)
        {
            foreach (IBaseSetting value in m_settings.Values)
            {
                if (value != null)
                {
                    value.ReadSettingsFromProvider(settingsProvider);
                }
            }
        }

        public override void Dispose()
        {
            foreach (IBaseSetting value in m_settings.Values)
            {
                if (value != null)
                {
                    value.Dispose();
                }
            }
        }

        protected override IBaseSetting GetTemplate()
        {
            return new FOGSettingContainer(SettingName) {ParentName = ParentName};
        }

        /// <summary>
        /// Copies from value into this setting. Names are copied first, which also reparents the
        /// children. Then each own child takes the same-named child of value; own children that
        /// value lacks keep their values, and extra children of value are not added.
        /// </summary>
        public override void AssignTo(IBaseSetting value)
        {
            if (!(value is ISettingContainer))
            {
                throw new ArgumentException("value is expected to implement ISettingContainer");
            }
            base.AssignTo(value);

            foreach (IBaseSetting setting in m_settings.Values)
            {
                IBaseSetting otherSetting = ((ISettingContainer)value).GetSetting(setting.SettingName);
                try
                {
                    //защита от требования (ислючения) разных объектов для присвоения
                    if (otherSetting != null)
                    {
                        setting.AssignTo(otherSetting);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Works in three steps. GetTemplate makes a new instance of the same type, and AssignTo
        /// copies names and matching child values into it. Each child is then copied and added,
        /// replacing any same-named child the template created, and AddSetting reparents it under
        /// the copy.
        /// </summary>
        public override IBaseSetting Copy()
        {
            ISettingContainer setting = (ISettingContainer)base.Copy();
            foreach (IBaseSetting value in m_settings.Values)
            {
                IBaseSetting innerSetting = value.Copy();
                setting.AddSetting(innerSetting);
            }
            return setting;
        }

        #endregion

        #region ISettingContainer Members

        /// <summary>
        /// value must not be null. Its ParentName is set even when its name is empty, but only
        /// named values are stored, and a second value with the same name replaces the first
        /// without disposing it.
        /// </summary>
        public virtual void AddSetting(IBaseSetting value)
        {
            String settingName = value.SettingName;
            SetParentNameToChild(value);
            if (!String.IsNullOrEmpty(settingName))
            {
                m_settings[settingName] = value;
            }
        }

        private void SetParentNameToChild(IBaseSetting value)
        {
            value.ParentName = FullName;
        }

        public bool ContainsSetting(string name)
        {
            if (name == null)
            {
                return false;
            }
            return m_settings.ContainsKey(name);
        }

        public virtual void RemoveSetting(string name)
        {
            if (name != null)
            {
                m_settings.Remove(name);
            }
        }

        public ICollection<string> SettingNames
        {
            get { return m_settings.Keys; }
        }

        public ICollection<IBaseSetting> Settings
        {
            get { return m_settings.Values; }
        }

        public virtual void ClearSettings()
        {
            m_settings.Clear();
        }

        public int SettingCount
        {
            get { return m_settings.Count; }
        }

        public IBaseSetting GetSetting(string name)
        {
            IBaseSetting setting = null;
            if (name != null)
            {
                m_settings.TryGetValue(name, out setting);
            }
            return setting;
        }

        public IBaseSetting this[string settingName]
        {
            get { return GetSetting(settingName); }
            // Unlike AddSetting, stores under the given key without reparenting the value, and
            // accepts null.
            set { m_settings[settingName] = value;}
        }

        #endregion
    }
}
