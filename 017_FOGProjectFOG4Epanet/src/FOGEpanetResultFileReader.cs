/*
 * Reads Epanet results of one type for one time step from a binary file of 4-byte floats described
 * by a FOGEpanetResultsHeader. GetSearchIndexInResultFile turns an entry's group, its MainSetIndex
 * and the time index into a byte offset. ReadCurrentResultsByType seeks once to the first matching
 * entry, then reads forward through the rest of the group. Both methods need each entry's
 * ParentGroup and MainSetIndex to be set, as UpdateObjectInternalLinks does after the header is
 * loaded.
 */
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using FOG.Project.ExportImport.Results;

namespace FOG.Project.FOG4Epanet
{
    internal sealed class FOGEpanetResultFileReader : FogResultFileReader
    {
        public FOGEpanetResultFileReader(string dataPath)
            : base(dataPath)
        {
        }

        /// <summary>
        /// Fills output with one value per ParentId for the entries of resultType. An existing
        /// dictionary is added to, and a later entry with the same ParentId overwrites an earlier
        /// one. A group name missing from the header makes the header indexer throw
        /// KeyNotFoundException.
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

            // Once the first matching entry is found, the stream is positioned and the group's
            // remaining entries are read in sequence, because their floats follow one another in
            // the file.
            bool foundNeededData = false;
            for (int index = 0; index < foundEntryGroup.Entries.Count; index++)
            {
                FOGEpanetResultEntry currentEntry = foundEntryGroup[index];
                if (foundNeededData)
                {
                    if (currentEntry.EntryType == resultType)
                    {
                        output[currentEntry.ParentId] = m_binaryReader.ReadSingle();
                    }
                    else
                    {
                        // Entries that do not match still consume one float each, which keeps the
                        // stream aligned with the entry list.
                        m_binaryReader.ReadSingle();
                    }
                }
                else
                {
                    if (currentEntry.EntryType == resultType)
                    {
                        // Only the first matching entry is sought; if the group has no entry of
                        // this type, nothing is read.
                        long readingPosition = GetSearchIndexInResultFile(currentEntry, currentTimeStep, resultsDescription);
                        m_binaryReader.BaseStream.Seek(readingPosition, SeekOrigin.Begin);
                        output[currentEntry.ParentId] = m_binaryReader.ReadSingle();
                        foundNeededData = true;
                    }
                }
            }
        }

        protected override long GetSearchIndexInResultFile(FOGBaseResultFileEntry currentEntry,
                                                        int timeIndex,
                                                        FogResultsHeader resultsDescription)
        {
            FOGEpanetResultEntry currentEpanetEntry = (FOGEpanetResultEntry)currentEntry;
            FOGEpanetResultsHeader resultsDescriptionEpanet = (FOGEpanetResultsHeader)resultsDescription;

            if (resultsDescriptionEpanet.Groups.Count == 1)
            {
                // With a single group, each time step holds one float per entry. Example:
                // HeaderLength 100, 10 entries, time 2 and MainSetIndex 3 give 100 + (2×10 + 3)×4
                // = 192.
                long readingPosition = resultsDescriptionEpanet.HeaderLength +
                                        ((long)timeIndex * resultsDescriptionEpanet.Groups[0].Entries.Count +
                                        currentEntry.MainSetIndex) * 4L;
                return readingPosition;
            }
            else
            {
                // The number of time-dependent blocks in the file: regular times plus additional
                // times.
                int timesCount = resultsDescription.TimesAsSeconds.Count + resultsDescription.AdditionalTimes.Count;

                // Floats per time step, summed over all time-dependent groups.
                long dependentEntriesCount = 0;
                for (int index = 0; index < resultsDescriptionEpanet.Groups.Count; index++)
                {
                    FOGEpanetResultsEntryGroup currentGroup = resultsDescriptionEpanet.Groups[index];
                    if (currentGroup.IsTimeDependent)
                    {
                        dependentEntriesCount += currentGroup.Entries.Count;
                    }
                }

                // These count the entries of the groups placed before the entry's group, kept
                // separately for time-dependent and time-independent groups.
                long previousDependentEntriesCount = 0;
                long previousIndependentEntriesCount = 0;
                for (int index = 0; index < resultsDescriptionEpanet.Groups.Count; index++)
                {
                    FOGEpanetResultsEntryGroup currentGroup = resultsDescriptionEpanet.Groups[index];
                    // Groups are matched by name through the entry's ParentGroup, which must be
                    // set.
                    if (currentGroup.GroupName == currentEpanetEntry.ParentGroup.GroupName)
                    {
                        if (currentGroup.IsTimeDependent)
                        {
                            // Example: Nodes (time dependent, 4 entries) followed by Links (time
                            // dependent, 6 entries). A Links entry with MainSetIndex 2 at time 1
                            // is at HeaderLength + (1×10 + 4 + 2)×4 = HeaderLength + 64.
                            long readingPosition = resultsDescriptionEpanet.HeaderLength +
                                        (timeIndex * dependentEntriesCount +
                                        previousDependentEntriesCount + currentEntry.MainSetIndex) * 4L;
                            return readingPosition;
                        }
                        else
                        {
                            // Time-independent groups follow all time blocks. Example: with 10
                            // time-dependent entries and 5 times, the first entry of the first
                            // time-independent group is at HeaderLength + 50×4 = HeaderLength +
                            // 200.
                            long readingPosition = resultsDescriptionEpanet.HeaderLength +
                                       (timesCount * dependentEntriesCount +
                                       previousIndependentEntriesCount + currentEntry.MainSetIndex) * 4L;
                            return readingPosition;
                        }
                    }
                    if (currentGroup.IsTimeDependent)
                    {
                        previousDependentEntriesCount += currentGroup.Entries.Count;
                    }
                    else
                    {
                        previousIndependentEntriesCount += currentGroup.Entries.Count;
                    }
                }
                // -1 means the entry's group name is not among the header's groups.
                return -1;
            }
        }
    }
}
