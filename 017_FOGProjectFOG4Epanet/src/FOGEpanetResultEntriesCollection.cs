/*
 * Typed wrapper over the base entry collection that accepts only FOGEpanetResultEntry items and
 * returns them with that type.
 */
using System.Collections.Generic;
using FOG.Project.ExportImport.Results;

namespace FOG.Project.FOG4Epanet
{
    internal sealed class FOGEpanetResultEntriesCollection : FOGBaseResultEntriesCollection
    {
        public void AddEntry(FOGEpanetResultEntry entry)
        {
            base.AddEntry(entry);
        }

        public void AddEntryList(IList<FOGEpanetResultEntry> entries)
        {
            // Adds entries one at a time in list order; a null list throws NullReferenceException.
            foreach (FOGEpanetResultEntry entry in entries)
            {
                AddEntry(entry);
            }
        }

        public void AddEntryCollection(FOGEpanetResultEntriesCollection collection)
        {
            // Copies the other collection's entries by index, keeping their order.
            for (int index = 0; index < collection.Count; index++)
            {
                AddEntry(collection.GetEntry(index));
            }
        }

        public FOGEpanetResultEntry GetEntry(int index)
        {
            // The as cast yields null if the base holds an entry of another type.
            return base.GetEntry(index) as FOGEpanetResultEntry;
        }
    }
}
