/*
 * Extends the setting container with a list of child names that fixes their order, and overrides
 * add, remove and clear to keep that list in step with the children. MoveUp and MoveDown swap a
 * name with its neighbour. OrderedSettingsContainers returns the container children in list order,
 * and writing walks the same list. On read, the order reported by the provider is adopted when its
 * length matches, and only after that are the values read by the base class.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces.Settings;
using FOG.GraphControls.Settings;

namespace FOG.GraphControls.Settings
{
    class OrderedSettingsContainer : FOGSettingContainer, IOrderedSettingsContainer
    {
        /// <summary>
        /// Invariant: every added child name appears exactly once, in the order the children are to
        /// be kept.
        /// </summary>
        private readonly List<string> m_settingNames = new List<string>();

        public OrderedSettingsContainer(string settingName)
            : base(settingName)
        {
        }

        /// <summary>
        /// A duplicate name is rejected with ArgumentException before anything changes, so the list
        /// never holds a name twice. A new name is appended at the end. A null setting fails when
        /// SettingName is read.
        /// </summary>
        public override void AddSetting(IBaseSetting setting)
        {
            if (ContainsSetting(setting.SettingName))
            {
                throw new ArgumentException(string.Format("Setting with the name '{0}' already exists", setting.SettingName));
            }
            m_settingNames.Add(setting.SettingName);
            base.AddSetting(setting);
        }

        /// <summary>
        /// Unknown names are ignored silently, whereas MoveUp and MoveDown throw for them.
        /// </summary>
        public override void RemoveSetting(string itemName)
        {
            if (ContainsSetting(itemName))
            {
                m_settingNames.Remove(itemName);
                base.RemoveSetting(itemName);
            }
        }

        /// <summary>
        /// Builds a new list on every read, so editing the returned collection does not change the
        /// order. Children that are not ISettingContainer are left out; for example, names [A,B,C]
        /// where B is not a container give [A,C].
        /// </summary>
        public ICollection<ISettingContainer> OrderedSettingsContainers
        {
            get
            {
                List<ISettingContainer> orderedItemsCollection = new List<ISettingContainer>();
                foreach (string name in m_settingNames)
                {
                    var item = GetSetting(name); 
                    if ( item is ISettingContainer )
                    {
                        orderedItemsCollection.Add( (ISettingContainer)item );
                    }
                }
                return orderedItemsCollection;
            }
        }

        public override void ClearSettings()
        {
            m_settingNames.Clear();
            base.ClearSettings();
        }

        /// <summary>
        /// Swaps the item with the one before it. For example, [A,B,C] with MoveUp("C") gives
        /// [A,C,B], while MoveUp("A") leaves the list unchanged.
        /// </summary>
        public void MoveUp(string itemName)
        {
            if (!ContainsSetting(itemName))
            {
                throw new ArgumentException("Item name does not exist in the collection");
            }
            int indexOfItem = m_settingNames.IndexOf(itemName); 
            if (indexOfItem > 0)
            {
                string temp = m_settingNames[indexOfItem - 1];
                m_settingNames[indexOfItem - 1] = itemName;
                m_settingNames[indexOfItem] = temp;
            }
        }

        /// <summary>
        /// Mirror of MoveUp: [A,B,C] with MoveDown("A") gives [B,A,C], and the last item stays put.
        /// </summary>
        public void MoveDown(string itemName)
        {
            if (!ContainsSetting(itemName))
            {
                throw new ArgumentException("Item name does not exist in the collection");
            }
            int indexOfItem = m_settingNames.IndexOf(itemName); 
            if (indexOfItem < m_settingNames.Count-1)
            {
                string temp = m_settingNames[indexOfItem + 1];
                m_settingNames[indexOfItem + 1] = itemName;
                m_settingNames[indexOfItem] = temp;
            }
        }

        protected override IBaseSetting GetTemplate()
        {
            return new OrderedSettingsContainer(SettingName);
        }

        /// <summary>
        /// Calls RemoveAllValues for FullName before writing anything, then writes each child in
        /// list order. A name whose lookup returns null is skipped.
        /// </summary>
        public override void WriteSettingsToProvider(ILongitudinalProfileSettingProvider settingsProvider)
        {
            settingsProvider.RemoveAllValues(FullName);
            foreach (string ElementName in this.m_settingNames)
            {
                IBaseSetting SettingItem = this[ElementName];
                if (SettingItem != null)
                {
                    SettingItem.WriteSettingsToProvider(settingsProvider);
                }
            }
        }

        /// <summary>
        /// Reordering happens only when the provider reports exactly as many sub-element names as
        /// there are local names; with null or a different count the current order stays. The base
        /// read runs in both cases.
        /// </summary>
        public override void ReadSettingsFromProvider(ILongitudinalProfileSettingProvider settingsProvider)
        {
            string[] OrderedElementsByLevel = settingsProvider.GetSubElementNames(this.FullName);
            if (AreProviderDataSeemsToFitExistingData(OrderedElementsByLevel))
            {
                CopyOrderWithContentGuaranteed(OrderedElementsByLevel);
            }
            base.ReadSettingsFromProvider(settingsProvider);
        }

        /// <summary>
        /// For example, local [A,B,C] with provider [C,X,A] yields [C,A] from the provider pass,
        /// and the leftover B is then appended, giving C, A, B. Provider names that are unknown or
        /// repeated are dropped.
        /// </summary>
        private void CopyOrderWithContentGuaranteed(IEnumerable<string> providerItemsOrderNames)
        {
            Dictionary<string, string> Remaining = new Dictionary<string, string>();
            //at first remember last order
            foreach (String Name in m_settingNames)
            {
                // Name-to-name map used as a set of local names, so that each name can be struck
                // out once it has been placed.
                Remaining[Name] = Name;
            }

            m_settingNames.Clear();

            foreach (string ElementName in providerItemsOrderNames)
            {
                // Only names still in the set are taken, which drops foreign names and second
                // occurrences of a name.
                if (Remaining.ContainsKey(ElementName))
                {
                    m_settingNames.Add(ElementName);
                    Remaining.Remove(ElementName);
                }
            }
            //добавление оставшихся элементов в порядке поиска необходимо для гарантии существования элеменов
            foreach (string ElementName in Remaining.Keys)
            {
                m_settingNames.Add(ElementName);
            }
        }

        /// <summary>
        /// Checks only the count, not the names. A same-sized list with foreign names still passes,
        /// and CopyOrderWithContentGuaranteed keeps every local name anyway.
        /// </summary>
        private bool AreProviderDataSeemsToFitExistingData(string[] providerItemsOrder)
        {
            return (providerItemsOrder != null && providerItemsOrder.Length == this.m_settingNames.Count);
        }
    }
}
