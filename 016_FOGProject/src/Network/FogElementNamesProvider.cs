/*
 * Hands out unique ids for Element one at a time from a batch it fetches in advance. Initialize
 * must be called first to set the batch size and fetch the first batch. When the batch runs out,
 * another batch of the same size is fetched.
 */
using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Project.Structure;

namespace FOG.Project.Network
{
    public class FogElementNamesProvider
    {
        private int m_capacity;

        private IList<string> m_newNames;

        public ICalveNia Project { get; set; }

        public IFogElement Element { get; set; }

        public void Initialize(int capacity)
        {
            m_capacity = capacity;
            m_newNames = Element.GetNewUniqueIds(m_capacity);
        }
        public string GetNextName()
        {
            if (m_newNames.Count == 0)
            {
                m_newNames = Element.GetNewUniqueIds(m_capacity);
            }
            string result = m_newNames[0];
            m_newNames.RemoveAt(0);
            return result;
        }
    }
}
