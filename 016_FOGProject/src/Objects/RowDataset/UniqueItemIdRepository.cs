/*
 * Hands out ids made of Prefix and a zero-padded number that no item in Items currently uses. Free
 * names are found in batches of up to 15 by scanning numbers upward from StartSuffix. They are
 * cached and handed out one per call. Each cached name is checked again against the current items
 * before it is returned, since an item may have taken it in the meantime. Prefix, StartSuffix and
 * Items must be set before the first call.
 */
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project.Objects.RowDataset
{
    public sealed class UniqueItemIdRepository
    {
        /// <summary>
        /// Size of each refill batch.
        /// </summary>
        private const int NAMES_TO_GENERATE_AT_ONCE = 15;
        /// <summary>
        /// Exclusive upper bound of the number scan, so suffixes run from StartSuffix up to 99999.
        /// </summary>
        private const int SAFETY_THRESHOLD = 100000;

        /// <summary>
        /// Cached free names; an entry found taken since it was cached is set to null and skipped
        /// afterwards.
        /// </summary>
        private IList<string> m_generatedNames = new List<string>();

        public UniqueItemIdRepository()
        {
        }

        public string Prefix
        {
            get;
            set;
        }
        public int StartSuffix
        {
            get;
            set;
        }
        public IEnumerable<IDistinguishable> Items
        {
            get;
            set;
        }

        public string GenerateNewUniqueId()
        {
            // try to get some generated name

            string name = null;
            if (m_generatedNames.Count > 0)
            {
                // it can be null, if generated name which was given to the another element

                var existingIds = CollectExistingIds();
                // Each non-empty name is set to null as soon as it is examined; a free one is then
                // removed and returned, and a taken one stays as a null placeholder. With cache
                // [P002, P004] and P002 now used, the call returns P004 and leaves [null].
                for (int i = 0; i < m_generatedNames.Count; i++)
                {
                    name = m_generatedNames[i];
                    if (!string.IsNullOrEmpty(name))
                    {
                        m_generatedNames[i] = null;
                        if (!existingIds.Contains(name))
                        {
                            m_generatedNames.RemoveAt(i);
                            return name;
                        }
                    }
                }
            }

            // if we are here, generated names were exhausted, or not found

            GetFreeIDs(NAMES_TO_GENERATE_AT_ONCE);
            name = m_generatedNames[0];
            m_generatedNames.RemoveAt(0);

            return name;
        }

        private HashSet<string> CollectExistingIds()
        {
            var idSet = new HashSet<string>();

            // Reads the items' current ID values, so each call builds a fresh set.
            foreach (var row in Items)
            {
                if (!idSet.Contains(row.ID))
                {
                    idSet.Add(row.ID);
                }
            }

            return idSet;
        }

        private void GetFreeIDs(int idsCount)
        {
            m_generatedNames.Clear();
            var idSet = CollectExistingIds();

            // Numbers are padded to at least three digits: with Prefix P and StartSuffix 1, and
            // P001 and P003 taken, the batch is P002, P004, P005 and so on, while 1000 and above
            // print in full.
            for (int i = StartSuffix; i < SAFETY_THRESHOLD; i++)
            {
                string newName = Prefix + i.ToString("000");
                if (!idSet.Contains(newName))
                {
                    m_generatedNames.Add(newName);
                    if (m_generatedNames.Count >= idsCount)
                    {
                        return;
                    }
                }
            }
        }
    }
}
