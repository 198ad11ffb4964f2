/*
 * Base for settings that keep a separate ordered list of items for each simulation engine.
 * LoadContent creates one ordered container each for Mouse, Epanet and HystemExtran and registers
 * them as children. Derived classes place items with AddAccordingToEngineType, and reordering goes
 * through the container chosen by the current engine. ClearSettings also empties the map, so
 * LoadContent must run again before any container lookup.
 */
using System;
using System.Collections.Generic;

using FOG.Interfaces.Settings;
using FOG.Interfaces;

namespace FOG.GraphControls.Settings
{
    abstract class EngineDependentValuesSetSetting : FOGSettingContainer
    {
        private readonly Dictionary<ProjectTypes, IOrderedSettingsContainer> m_settingsByEngineType = new Dictionary<ProjectTypes, IOrderedSettingsContainer>();

        protected EngineDependentValuesSetSetting(string settingName)
            : base(settingName)
        {
        }

        public override void LoadContent()
        {
            base.LoadContent();

            m_settingsByEngineType[ProjectTypes.Mouse] = new OrderedSettingsContainer(MOUSE);
            m_settingsByEngineType[ProjectTypes.Epanet] = new OrderedSettingsContainer(EPANET);
            m_settingsByEngineType[ProjectTypes.HystemExtran] = new OrderedSettingsContainer(HYSTEM_EXTRAN7);

            AddSetting(m_settingsByEngineType[ProjectTypes.Mouse]);
            AddSetting(m_settingsByEngineType[ProjectTypes.Epanet]);
            AddSetting(m_settingsByEngineType[ProjectTypes.HystemExtran]);
        }

        private static readonly string MOUSE = "Mouse";
        private static readonly string EPANET = "Epanet";
        private static readonly string HYSTEM_EXTRAN7 = "HystemExtran7";

        protected IOrderedSettingsContainer GetContainerForEngineType(ProjectTypes engineType)
        {
            // None counts as Mouse, so an unset engine still resolves to a container; any engine
            // type absent from the map throws.
            ProjectTypes engineTypeBySelection = engineType == ProjectTypes.None ? ProjectTypes.Mouse : engineType;
            
            IOrderedSettingsContainer result;
            if (!m_settingsByEngineType.TryGetValue(engineTypeBySelection, out result))
            {
                throw new Exception("Incorrect project type");
            }
            return result;
        }

        protected IOrderedSettingsContainer CurrentContainer
        {
            get { return GetContainerForEngineType(BaseSetting.CurrentEngine); }
        }

        protected ICollection<IOrderedSettingsContainer> AvailableContainers
        {
            get { return m_settingsByEngineType.Values; }
        }

        /// <summary>
        /// A concrete engine gets the item itself, while None puts a separate copy into every
        /// container so each engine holds its own instance; that copy step requires the item to
        /// implement IFOGSettingAssign.
        /// </summary>
        protected void AddAccordingToEngineType(ISettingContainer setting, ProjectTypes engineType)
        {
            if (engineType != ProjectTypes.None)
            {
                GetContainerForEngineType(engineType).AddSetting(setting);
            }
            else
            {
                foreach (IOrderedSettingsContainer settingContainer in AvailableContainers)
                {
                    settingContainer.AddSetting((ISettingContainer)((IFOGSettingAssign)setting).Copy());
                }
            }
        }

        /// <summary>
        /// Reordering acts only on the current engine's list; the other engines keep their order.
        /// </summary>
        public void MoveUp(string itemName)
        {
            CurrentContainer.MoveUp(itemName);
        }

        public void MoveDown(string itemName)
        {
            CurrentContainer.MoveDown(itemName);
        }

        public override void ClearSettings()
        {
            base.ClearSettings();
            m_settingsByEngineType.Clear();
        }
    }
}
