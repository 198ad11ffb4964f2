/*
 * Keeps time series of result values in memory, one column per FOGBaseResultFileEntry, so keyed by
 * ParentId and Position, with a cap of ten million floats in total. Store loads whole rows from a
 * matrix, StoreCurrent fills one time step at a time, and Get, GetForSingleTime and the indexer
 * read the values back. GetUncachedEntries tells callers which entries still need reading.
 * m_register keeps insertion order, so when the cap would be exceeded the oldest entries are
 * evicted first. With AllowAutoClearing off, the store is refused instead and FullCache turns
 * false until Clear. TimeStepsCount must be nonzero before StoreCurrent, since it sizes each new
 * column and divides the cap.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FOG.Project.ExportImport.Results
{
    public abstract class FOGBaseResultCache
    {
        /// <summary>
        /// Marks time steps that have not been written yet in a column created by StoreCurrent.
        /// </summary>
        public const float NO_VALUE = float.MinValue;
        protected FOGBaseResultCache()
        {
            AllowAutoClearing = true;
            TimeStepsCount = 0;
            FullCache = true;
        }
        /// <summary>
        /// Total float budget, divided by the column length to get how many entries fit; for
        /// example, 1000 time steps allow 10000 entries.
        /// </summary>
        private const long MAX_CACHE_VALUES = 10000000;
        private readonly Dictionary<FOGBaseResultFileEntry, float[]> m_cache = new Dictionary<FOGBaseResultFileEntry, float[]>();
        /// <summary>
        /// Cached entries in the order they were last stored; index 0 is evicted first.
        /// </summary>
        private readonly List<FOGBaseResultFileEntry> m_register = new List<FOGBaseResultFileEntry>();
        public int TimeStepsCount { get; set; }
        public bool AllowAutoClearing { get; set; }
        /// <summary>
        /// Becomes false when a store is refused with auto clearing off; only Clear sets it back to
        /// true.
        /// </summary>
        public bool FullCache { get; private set; }
        /// <summary>
        /// Writes one value at currentTimeStep. An existing column is updated in place; otherwise a
        /// new column is created after making room. A refused store returns false and leaves the
        /// cache unchanged.
        /// </summary>
        public bool StoreCurrent(FOGBaseResultFileEntry headerEntry, int currentTimeStep, float resultValue)
        {
            const int resultsCount = 1;
            int timeStepsCount = TimeStepsCount;
            // Experimental strategy of caching results
            float[] column;

            if (!m_cache.TryGetValue(headerEntry, out column))
            {
                // With TimeStepsCount 1000 this gives 10000, so a cache holding 10000 entries that
                // adds one more evicts exactly one.
                int maxResultsCount = (int)(MAX_CACHE_VALUES / timeStepsCount);
                if (m_cache.Count + resultsCount > maxResultsCount)
                {
                    if (AllowAutoClearing)
                    {
                        // Evicts only the excess, and never more than the number of entries held.
                        var entriesToRemove = Math.Min(m_cache.Count + resultsCount - maxResultsCount, m_cache.Count);
                        for (int i = 0; i < entriesToRemove; i++)
                        {
                            // The front of the register is the least recently stored entry.
                            var entry = m_register[0];
                            m_cache.Remove(entry);
                            m_register.RemoveAt(0);
                        }
                    }
                    else
                    {
                        FullCache = false;
                        return false;
                    }
                }

                column = new float[timeStepsCount];
                for (int t = 0; t < timeStepsCount; t++)
                {
                    // Every other step gets NO_VALUE, so readers can tell unwritten steps from
                    // real values.
                    column[t] = (t == currentTimeStep) ? resultValue : NO_VALUE;
                }
                if (m_cache.ContainsKey(headerEntry))
                {
                    m_register.Remove(headerEntry);
                }
                m_cache[headerEntry] = column;
                m_register.Add(headerEntry);
            }
            else
            {
                // currentTimeStep must be within the column length fixed when the column was
                // created.
                column[currentTimeStep] = resultValue;
            }
            return true;
        }

        /// <summary>
        /// Stores one row of resultValues for each entry of headerSelection, matched by index, and
        /// replaces any column already cached for that entry. Capacity is checked once for the
        /// whole batch.
        /// </summary>
        public bool Store(FOGBaseResultEntriesCollection headerSelection, float[,] resultValues)
        {
            var timeStepsCount = resultValues.GetLength(1);
            // The first batch fixes the column length when none was set; later batches leave it
            // unchanged.
            if (TimeStepsCount == 0)
            {
                TimeStepsCount = timeStepsCount;
            }
            var resultsCount = resultValues.GetLength(0);
            // Experimental strategy of caching results

            int maxResultsCount = (int)(MAX_CACHE_VALUES / timeStepsCount);
            // Each row counts as new even if its entry is already cached; for example, 9999 cached
            // plus 3 rows against a limit of 10000 evicts 2.
            if (m_cache.Count + resultsCount > maxResultsCount)
            {
                if (AllowAutoClearing)
                {
                    var entriesToRemove = Math.Min(m_cache.Count + resultsCount - maxResultsCount, m_cache.Count);
                    for (int i = 0; i < entriesToRemove; i++)
                    {
                        var entry = m_register[0];
                        m_cache.Remove(entry);
                        m_register.RemoveAt(0);
                    }
                }
                else
                {
                    FullCache = false;
                    return false;
                }
            }
            for (int i = 0; i < headerSelection.Count; i++)
            {
                var headerEntry = headerSelection.GetEntry(i);
                var column = new float[timeStepsCount];
                for (int t = 0; t < timeStepsCount; t++)
                {
                    column[t] = resultValues[i, t];
                }
                // A re-stored entry moves to the end of the register, so it becomes the last to be
                // evicted.
                if (m_cache.ContainsKey(headerEntry))
                {
                    m_register.Remove(headerEntry);
                }
                m_cache[headerEntry] = column;
                m_register.Add(headerEntry);
            }
            return true;
        }

        protected abstract FOGBaseResultEntriesCollection CreateEntriesCollection();

        /// <summary>
        /// Returns, in selection order, the entries that have no cached column, collected in a new
        /// collection made by the derived class.
        /// </summary>
        public FOGBaseResultEntriesCollection GetUncachedEntries(FOGBaseResultEntriesCollection headerSelection)
        {
            var collection = CreateEntriesCollection();
            for (int i = 0; i < headerSelection.Count; i++)
            {
                var entry = headerSelection.GetEntry(i);
                if (!m_cache.ContainsKey(entry))
                {
                    collection.AddEntry(entry);
                }
            }
            return collection;
        }

        public void Clear()
        {
            m_cache.Clear();
            m_register.Clear();
            FullCache = true;
        }

        /// <summary>
        /// Copies cached columns into rows that follow the selection order. Rows for uncached
        /// entries stay zero, and null is returned when none of the entries are cached.
        /// </summary>
        public float[,] Get(FOGBaseResultEntriesCollection headerSelection)
        {
            float[,] values = null;
            for (int i = 0; i < headerSelection.Count; i++)
            {
                var entry = headerSelection.GetEntry(i);
                if (m_cache.ContainsKey(entry))
                {
                    var valuesForParent = m_cache[entry];
                    if (values == null)
                    {
                        // The column count comes from the first cached entry found.
                        values = new float[headerSelection.Count, valuesForParent.Length];
                    }
                    for (int t = 0; t < valuesForParent.Length; t++)
                    {
                        values[i, t] = valuesForParent[t];
                    }
                }
            }
            return values;
        }

        /// <summary>
        /// Works like Get but for one time index; uncached entries give 0, and the result is null
        /// when none are cached.
        /// </summary>
        public float[] GetForSingleTime(FOGBaseResultEntriesCollection headerSelection, int timeIndex)
        {
            float[] values = null;
            for (int i = 0; i < headerSelection.Count; i++)
            {
                var entry = headerSelection.GetEntry(i);
                if (m_cache.ContainsKey(entry))
                {
                    var valuesForParent = m_cache[entry];
                    if (values == null)
                    {
                        values = new float[headerSelection.Count];
                    }
                    // timeIndex must be within the column length, or the array access throws.
                    values[i] = valuesForParent[timeIndex];
                }
            }
            return values;
        }

        /// <summary>
        /// Returns the cached array itself, so writes to it change the cache; returns null when the
        /// entry is absent.
        /// </summary>
        public float[] this[FOGBaseResultFileEntry headerEntry]
        {
            get
            {
                float[] values;
                m_cache.TryGetValue(headerEntry, out values);
                return values;
            }
        }
    }
}
