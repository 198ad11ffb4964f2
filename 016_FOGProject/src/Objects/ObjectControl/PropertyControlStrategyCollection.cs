/*
 * Keeps a form's control strategies in three name-keyed sets (data, find and select) plus one
 * delete strategy created in the constructor. Each Add overload throws when a name repeats within
 * its own set. The same name may appear in different sets.
 */
using System.Collections.Generic;

namespace FOG.Project.Objects.ObjectControl
{
    public class PropertyControlStrategyCollection
    {
        private readonly Dictionary<string, FogDataControlStrategy> m_dataControls = new Dictionary<string, FogDataControlStrategy>();
        private readonly Dictionary<string, FogFindControlStrategy> m_findControls = new Dictionary<string, FogFindControlStrategy>();
        private readonly Dictionary<string, FogSelectControlStrategy> m_selectControls = new Dictionary<string, FogSelectControlStrategy>();

        public PropertyControlStrategyCollection()
        {
            DeleteControl = new FogDeleteControlStrategy();
        }

        public void Add(FogDataControlStrategy dataControl)
        {
            m_dataControls.Add(dataControl.Name, dataControl);
        }

        public void Add(FogFindControlStrategy findControl)
        {
            m_findControls.Add(findControl.Name, findControl);
        }

        public void Add(FogSelectControlStrategy selectControl)
        {
            m_selectControls.Add(selectControl.Name, selectControl);
        }

        public FogDeleteControlStrategy DeleteControl { get; private set; }
        
        public IEnumerable<FogDataControlStrategy> DataControls => m_dataControls.Values;

        public IEnumerable<FogFindControlStrategy> FindControls => m_findControls.Values;

        public IEnumerable<FogSelectControlStrategy> SelectControls => m_selectControls.Values;

        /// <summary>
        /// Returns null rather than throwing when no data control has the name, though a null name
        /// still throws from the dictionary.
        /// </summary>
        public FogDataControlStrategy TryGetDataControlByName(string name)
        {
            FogDataControlStrategy result;
            m_dataControls.TryGetValue(name, out result);
            return result;
        }
    }
}
