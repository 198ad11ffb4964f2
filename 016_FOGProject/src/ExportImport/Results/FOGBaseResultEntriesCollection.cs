/*
 * Holds an ordered list of result entries and groups them by ParentId, giving each entry a wrapper
 * that remembers its position in the list. AddEntry updates every index at once: the list, the
 * per-id groups, the id order and a register used for membership tests. Duplicates are kept in the
 * list and the groups but registered once, so Count can exceed the number of distinct entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FOG.Project.ExportImport.Results
{
    public abstract class FOGBaseResultEntriesCollection
    {
        private List<FOGResultFileEntryWrapping> m_entriesList = new List<FOGResultFileEntryWrapping>();
        private Dictionary<string, List<FOGResultFileEntryWrapping>> m_entriesById = new Dictionary<string, List<FOGResultFileEntryWrapping>>();
        private List<string> m_entryIds = new List<string>();
        private Dictionary<FOGBaseResultFileEntry, FOGBaseResultFileEntry> m_entriesRegister = new Dictionary<FOGBaseResultFileEntry, FOGBaseResultFileEntry>();
        public void AddEntry(FOGBaseResultFileEntry entry)
        {
            // The wrapper index equals the list position, so the first entry added gets 0.
            var entryWrapping = new FOGResultFileEntryWrapping(entry, m_entriesList.Count);
            m_entriesList.Add(entryWrapping);
            if (!m_entriesById.ContainsKey(entryWrapping.Entry.ParentId))
            {
                m_entriesById.Add(entryWrapping.Entry.ParentId, new List<FOGResultFileEntryWrapping>());
                // Ids are listed in the order they first appear.
                m_entryIds.Add(entryWrapping.Entry.ParentId);
            }
            m_entriesById[entryWrapping.Entry.ParentId].Add(entryWrapping);

            if (!m_entriesRegister.ContainsKey(entry))
            {
                m_entriesRegister.Add(entry, entry);
            }
        }

        public void AddEntryList(IList<FOGBaseResultFileEntry> entries)
        {
            foreach (FOGBaseResultFileEntry entry in entries)
            {
                AddEntry(entry);
            }
        }

        public int Count { get { return m_entriesList.Count; } }

        public FOGBaseResultFileEntry GetEntry(int index)
        {
            return m_entriesList[index].Entry;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an id that was never added or precreated.
        /// </summary>
        public List<FOGResultFileEntryWrapping> GetEntriesByID(string id)
        {
            return m_entriesById[id];
        }

        public List<string> GetEntryIDs()
        {
            // Returns the internal list, not a copy.
            return m_entryIds;
        }

        public bool ContainsId(string id)
        {
            return m_entriesById.ContainsKey(id);
        }

        public bool ContainsEntry(FOGBaseResultFileEntry entry)
        {
            return m_entriesRegister.ContainsKey(entry);
        }

        /// <summary>
        /// Creates empty groups so the ids appear in GetEntryIDs before any entry is added; an id
        /// that is already present makes Dictionary.Add throw.
        /// </summary>
        public void Precreate(string[] ids)
        {
            foreach (string id in ids)
            {
                m_entriesById.Add(id, new List<FOGResultFileEntryWrapping>());
                m_entryIds.Add(id);
            }
        }
    }
}
