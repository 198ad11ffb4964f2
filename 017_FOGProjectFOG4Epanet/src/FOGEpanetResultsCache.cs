/*
 * Serves results of one type for one time step from cached per-entry arrays rather than from the
 * binary file. It also makes the base cache store its entries in a
 * FOGEpanetResultEntriesCollection.
 */
using System.Collections.Generic;
using FOG.Project.ExportImport.Results;

namespace FOG.Project.FOG4Epanet
{
    internal sealed class FOGEpanetResultsCache : FOGBaseResultCache
    {
        /// <summary>
        /// Same contract as the file reader's method: output is created if null and filled by
        /// ParentId, and a later entry with the same ParentId overwrites an earlier one.
        /// </summary>
        public void ReadCurrentResultsByType(fogEpanetResultType resultType, int currentTimeStep,
            FogResultsHeader resultsDescription, ref IDictionary<string, float> output)
        {
            FOGEpanetResultsHeader resultsDescriptionEpanet =
                (FOGEpanetResultsHeader)resultsDescription;
            FOGEpanetResultsEntryGroup foundEntryGroup =
                resultsDescriptionEpanet[FOGEpanetResultsHeader.GetGroupNameByType(resultType)];

            if (output == null)
            {
                output = new Dictionary<string, float>();
            }

            //find all entries for current page, read them and write the result to the output
            for (int index = 0; index < foundEntryGroup.Entries.Count; index++)
            {
                FOGEpanetResultEntry currentEntry = foundEntryGroup[index];
                if (currentEntry.EntryType == resultType)
                {
                    // The cached array for an entry holds one value per time step; a step past its
                    // end throws IndexOutOfRangeException.
                    float[] entryResults = this[currentEntry];
                    output[currentEntry.ParentId] = entryResults[currentTimeStep];
                }
            }
        }

        protected override FOGBaseResultEntriesCollection CreateEntriesCollection()
        {
            return new FOGEpanetResultEntriesCollection();
        }
    }
}
