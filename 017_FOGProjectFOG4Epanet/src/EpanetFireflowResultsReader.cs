/*
 * Reads fireflow result values from a binary file that holds only 4-byte floats, with no header
 * bytes and no time steps. Because of that layout, an entry's offset depends only on its position
 * in its group.
 */
using FOG.Project.ExportImport.Results;

namespace FOG.Project.FOG4Epanet
{
    internal sealed class EpanetFireflowResultsReader : FogResultFileReader
    {
        public EpanetFireflowResultsReader(string dataPath)
            : base(dataPath)
        {
        }

        protected override long GetSearchIndexInResultFile(FOG.Project.ExportImport.Results.FOGBaseResultFileEntry currentEntry,
                                                        int timeIndex, 
                                                        FOG.Project.ExportImport.Results.FogResultsHeader resultsDescription)
        {
            // The offset is MainSetIndex times 4 bytes from the file start, and timeIndex is
            // ignored. For example, with five entries per node, the third field of the second node
            // has MainSetIndex 7 and sits at byte 28.
            return currentEntry.MainSetIndex * 4;
        }

        protected override int GetAdditionalTimeIndex(FogResultsHeader resultsDescription)
        {
            return 0;
        }
    }
}
