/*
 * Holds one named group of result entries and keeps each entry's back link to the group and its
 * position in the list. That position, MainSetIndex, is what the readers turn into a file offset,
 * so it must be set before reading. UpdateObjectInternalLinks sets both links for every entry,
 * while AddEntry sets only the back link. The GetEntries and GetEntryIds lookups also rewrite
 * every MainSetIndex as they scan. IsTimeDependent decides whether the group's values repeat per
 * time step in the file.
 */
using System;
using System.Collections.Generic;
using FOG.Project.ExportImport.Results;
using System.Xml.Serialization;

namespace FOG.Project.FOG4Epanet
{
    [Serializable]
    public sealed class FOGEpanetResultsEntryGroup
    {
        /// <summary>
        /// List order is file order: an entry's index here becomes its MainSetIndex.
        /// </summary>
        private List<FOGEpanetResultEntry> m_entries = new List<FOGEpanetResultEntry>();
        
        public FOGEpanetResultsEntryGroup()
        {
            // Groups default to time dependent; the fireflow writer sets its node group to false.
            IsTimeDependent = true;
            GroupPrefixLength = 0;
        }

        [XmlElement("ENTRIES", Type = typeof(FOGEpanetResultEntry))]
        public List<FOGEpanetResultEntry> Entries
        {
            get
            {
                return m_entries;
            }
            // Assigning a new list relinks its entries at once; a null list is stored without
            // relinking.
            set
            {
                m_entries = value;
                if (value != null)
                {
                    UpdateObjectInternalLinks();
                }
            }
        }

        public void UpdateObjectInternalLinks()
        {
            for (int index = 0; index < m_entries.Count; index++)
            {
                FOGEpanetResultEntry entry = m_entries[index];
                entry.ParentGroup = this;
                // The index is the entry's position, so reordering or removing entries changes the
                // offsets of every entry after it.
                entry.MainSetIndex = index;
            }
        }

        public void AddEntry(FOGEpanetResultEntry entry)
        {
            // MainSetIndex is left as it is; UpdateObjectInternalLinks or one of the lookups below
            // sets it later.
            entry.ParentGroup = this;
            this.Entries.Add(entry);
        }

        public int GroupPrefixLength
        {
            get;
            set;
        }

        [XmlAttribute("name")]
        public string GroupName
        {
            get;
            set;
        }

        [XmlAttribute("isTimeDependent")]
        public bool IsTimeDependent
        {
            get;
            set;
        }

        /// <summary>
        /// Collects entries of entryType whose ParentId passes the collection's ContainsId check
        /// after Precreate(ids), or equals ids[0]. Entries keep their group order.
        /// </summary>
        internal FOGEpanetResultEntriesCollection GetEntries(string[] ids, fogEpanetResultType entryType)
        {
            FOGEpanetResultEntriesCollection output = new FOGEpanetResultEntriesCollection();
            output.Precreate(ids);

            for (int index = 0; index < Entries.Count; index++)
            {
                // Refreshed on every scan so offsets match current positions, even for entries
                // added through AddEntry.
                Entries[index].MainSetIndex = index;
                if (output.ContainsId(Entries[index].ParentId) && Entries[index].EntryType == entryType)
                {
                    output.AddEntry(Entries[index]);
                }
                else if (Entries[index].ParentId == ids[0] && Entries[index].EntryType == entryType)
                {
                    output.AddEntry(Entries[index]);
                }
            }
            return output;
        }

        internal FOGEpanetResultEntriesCollection GetEntries(string id, fogEpanetResultType[] entryTypes)
        {
            FOGEpanetResultEntriesCollection output = new FOGEpanetResultEntriesCollection();
            output.Precreate(new string[] { id });
            // The dictionary serves as a set of the wanted types, so duplicates in entryTypes
            // collapse into one.
            Dictionary<fogEpanetResultType, fogEpanetResultType> types = 
                new Dictionary<fogEpanetResultType, fogEpanetResultType>();
            foreach (fogEpanetResultType type in entryTypes)
            {
                types[type] = type;
            }
            for (int index = 0; index < Entries.Count; index++)
            {
                Entries[index].MainSetIndex = index;
                if (Entries[index].ParentId == id && types.ContainsKey(Entries[index].EntryType))
                {
                    output.AddEntry(Entries[index]);
                }
            }
            return output;
        }

        /// <summary>
        /// Returns the distinct ParentIds of entries of entryType in first-seen order. Example: for
        /// Pressure, (A, Pressure), (A, Demand), (B, Pressure), (A, Pressure) gives [A, B].
        /// </summary>
        internal string[] GetEntryIds(fogEpanetResultType entryType)
        {
            Dictionary<string, string> idsDouble = new Dictionary<string, string>();
            List<string> ids = new List<string>();

            for (int index = 0; index < Entries.Count; index++)
            {
                Entries[index].MainSetIndex = index;
                if (Entries[index].EntryType == entryType && !idsDouble.ContainsKey(Entries[index].ParentId))
                {
                    idsDouble.Add(Entries[index].ParentId, Entries[index].ParentId);
                    ids.Add(Entries[index].ParentId);
                }
            }
            return ids.ToArray();
        }

        /// <summary>
        /// Access by position; an index out of range throws ArgumentOutOfRangeException.
        /// </summary>
        internal FOGEpanetResultEntry this[int index]
        {
            get
            {
                return m_entries[index];
            }
        }
    }
}
