/*
 * Pairs a result entry with the list index it received when added to a
 * FOGBaseResultEntriesCollection.
 */
using System;

namespace FOG.Project.ExportImport.Results
{
    public class FOGResultFileEntryWrapping
    {
        public FOGResultFileEntryWrapping(FOGBaseResultFileEntry entry, int index)
        {
            Entry = entry;
            Index = index;
        }
        public FOGBaseResultFileEntry Entry { get; set; }
        public int Index { get; set; }
    }
}
