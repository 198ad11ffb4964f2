/*
 * Abstract base class for manual assigners. It holds the structure and the assignment domain, and
 * derived classes implement Initialize and Assign.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual
{
    public abstract class FogManualAssigner
    {
        public IFogStructure Structure { get; set; }
        public IFogRunoffSourceAssignmentDomain AssignmentDomain { get; set; }
        
        public abstract void Initialize();
        
        public abstract void Assign();
        
        /// <summary>
        /// Groups ids into one set per dataset name. Calling Add("A","1") twice and then
        /// Add("B","1") gives two names with one id each.
        /// </summary>
        protected class DatasetIdsCollection
        {
            public void Add(string datasetName, string id)
            {
                HashSet<string> ids;
                if (!m_idsByDatasetName.TryGetValue(datasetName, out ids))
                    m_idsByDatasetName[datasetName] = ids = new HashSet<string>();   

                ids.Add(id);
            }

            public IEnumerable<string> DatasetNames
            {
                get { return m_idsByDatasetName.Keys; }
            }
            
            public IEnumerable<string> GetDatasetIds(string datasetName)
            {
                // An unknown name throws KeyNotFoundException, so take names from DatasetNames.
                return m_idsByDatasetName[datasetName];
            }
            
            public bool IsEmpty
            {
                get { return m_idsByDatasetName.Count == 0; }    
            }
            
            protected readonly Dictionary<string, HashSet<string>> m_idsByDatasetName = new Dictionary<string, HashSet<string>> ();
        }
    }
}
