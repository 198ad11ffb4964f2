/*
 * Reads float result values from a binary result file or a supplied stream, at byte offsets that
 * derived classes compute through GetSearchIndexInResultFile. Callers first call
 * PrepareResultsReading, which opens m_binaryReader and returns a token. The read methods return
 * empty arrays until then, and disposing the token closes the reader and its stream. Regular time
 * steps take the first TimesAsSeconds.Count time indices, and the header's AdditionalTimes columns
 * follow them. This is how ReadMaxTimeValues and ReadMinTimeValues reach the Max and Min values,
 * through indices past the last time step.
 */
using System;
using System.Linq;
using System.IO;
using System.Diagnostics;
using FOG.Common;
using FOG.Common.Properties;

namespace FOG.Project.ExportImport.Results
{
    public abstract class FogResultFileReader
    {
        protected FogResultFileReader(string dataPath)
        {
            DataPath = dataPath;
        }
        /// <summary>
        /// Reading then uses this stream instead of a file, and it is closed when the token from
        /// PrepareResultsReading is disposed.
        /// </summary>
        protected FogResultFileReader(Stream dataStream)
        {
            DataStreamForTesting = dataStream;
        }

        public string DataPath { get; private set; }
        private Stream DataStreamForTesting { get; set; }

        #region Create Result File Token

        /// <summary>
        /// Returned by PrepareResultsReading; Dispose closes the owner's reader once, and later
        /// calls do nothing.
        /// </summary>
        private class ReaderToken : IDisposable
        {
            private FogResultFileReader m_resultReader;

            public ReaderToken(FogResultFileReader resultReader)
            {
                m_resultReader = resultReader;
            }
            public void Dispose()
            {
                if (m_resultReader != null)
                {
                    m_resultReader.StopResultsReading();
                    m_resultReader = null;
                }
            }
        }

        #endregion

        /// <summary>
        /// Null until PrepareResultsReading is called and again after the token is disposed; each
        /// read method checks it.
        /// </summary>
        protected BinaryReader m_binaryReader;
        /// <summary>
        /// Returns a token that must be disposed to end reading; a supplied stream takes precedence
        /// over DataPath.
        /// </summary>
        public IDisposable PrepareResultsReading()
        {
            if (DataStreamForTesting != null)
            {
                return PrepareResultsReadingFromStream();
            }
            else
            {
                return PrepareResultsReadingFromFile();
            }
        }

        private IDisposable PrepareResultsReadingFromFile()
        {
            string folder = Path.GetDirectoryName(DataPath);
            // When the file is not found but its folder exists, the folder's DirectoryInfo is
            // refreshed before the file is checked once more.
            if ((!File.Exists(DataPath)) && Directory.Exists(folder))
            {
                var dir = new DirectoryInfo(folder);
                dir.Refresh();
            }
            if (!File.Exists(DataPath))
            {
                // A missing file surfaces as FogResultReadingException with the path in the
                // message.
                throw new FogResultReadingException(string.Format(Resources.CANT_FIND_RESULT_FILE_TEMPLATE, DataPath));
            }
            // Opened read-only, allowing other readers and writers to share the file.
            var stream = File.Open(DataPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            m_binaryReader = new BinaryReader(stream);
            return new ReaderToken(this);
        }

        private IDisposable PrepareResultsReadingFromStream()
        {
            // Wraps the supplied stream directly, and BinaryReader.Close at the end of reading
            // also closes it.
            m_binaryReader = new BinaryReader(DataStreamForTesting); ;
            return new ReaderToken(this);
        }

        private void StopResultsReading()
        {
            if (m_binaryReader != null)
            {
                m_binaryReader.Close();
                m_binaryReader = null;
            }
        }

        /// <summary>
        /// Returns one row per selected entry and one column per regular time step; for example, 3
        /// entries and 10 times give a 3 by 10 array. Additional columns such as Max and Min are
        /// not included.
        /// </summary>
        public float[,] ReadAllTimeValues(FOGBaseResultEntriesCollection headerSelection, FogResultsHeader resultsDescription)
        {
            var startTime = DateTime.Now;
            if (m_binaryReader == null)
            {
                return new float[0, 0];
            }
            if (headerSelection.Count == 0)
            {
                return new float[0, 0];
            }
            // Sized by the header's time list, not by any cached step count.
            var result = new float[headerSelection.Count, resultsDescription.TimesAsSeconds.Count];
            bool isSeekable = m_binaryReader.BaseStream.CanSeek;

            // Entries are copied once so the inner loop does not call GetEntry for every time
            // step.
            var headerSelectionEntries = new FOGBaseResultFileEntry[headerSelection.Count];
            for (int i = 0; i < headerSelection.Count; i++)
            {
                headerSelectionEntries[i] = headerSelection.GetEntry(i);
            }

            // Rewinds so the relative seeks below start from a known position.
            m_binaryReader.BaseStream.Seek(0, SeekOrigin.Begin);
            // Time is the outer loop and entries the inner one, so the reads go step by step
            // through the whole selection.
            for (int t = 0; t < resultsDescription.TimesAsSeconds.Count; t++)
            {
                for (int i = 0; i < headerSelection.Count; i++)
                {
                    FOGBaseResultFileEntry currentEntry = headerSelectionEntries[i];
                    if (isSeekable)
                    {
                        long currentIndex = GetSearchIndexInResultFile(currentEntry, t, resultsDescription);
                        // ReadSingle advances Position by 4 bytes, so when the next value directly
                        // follows the last one, dt is 0 and no seek is made.
                        long dt = currentIndex - m_binaryReader.BaseStream.Position;
                        if (dt != 0)
                        {
                            m_binaryReader.BaseStream.Seek(dt, SeekOrigin.Current);
                        }
                        var value = m_binaryReader.ReadSingle();
                        result[i, t] = value;
                    }
                    else
                    {
                        result[i, t] = 0.0f;
                    }
                }
            }
            var endTime = DateTime.Now;
            // Debug.WriteLine runs only in debug builds.
            Debug.WriteLine("Streaming time = " + (endTime - startTime).TotalSeconds);
            return result;
        }

        /// <summary>
        /// Reads one value per selected entry at timeIndex without rewinding. Offsets are made
        /// relative to the current position, so earlier reads do not change the result.
        /// </summary>
        public float[] ReadSingleTimeValues(FOGBaseResultEntriesCollection headerSelection, FogResultsHeader resultsDescription, int timeIndex)
        {
            // Without a reader or a selection, an empty array comes back before timeIndex is
            // checked.
            if ((m_binaryReader != null) && (headerSelection.Count > 0))
            {
                var result = new float[headerSelection.Count];
                for (int i = 0; i < headerSelection.Count; i++)
                {
                    result[i] = 0.0f;
                }
                // Valid indices run from 0 to TimesAsSeconds.Count - 1, so this method cannot
                // reach the Max or Min columns.
                if ((timeIndex < 0) || (timeIndex >= resultsDescription.TimesAsSeconds.Count))
                {
                    throw new InvalidOperationException("Invalid time requested");
                }
                // Search incrementally from current position
                for (int i = 0; i < headerSelection.Count; i++)
                {
                    var entry = headerSelection.GetEntry(i);
                    if (m_binaryReader.BaseStream.CanSeek)
                    {
                        long index = GetSearchIndexInResultFile(entry, timeIndex, resultsDescription);
                        // Seek from current position
                        long dt = index - m_binaryReader.BaseStream.Position;
                        if (dt != 0)
                        {
                            m_binaryReader.BaseStream.Seek(dt, SeekOrigin.Current);
                        }
                        float value = m_binaryReader.ReadSingle();
                        result[i] = value;
                    }
                    else
                    {
                        result[i] = 0;
                    }
                }
                return result;
            }
            return new float[0];
        }

        /// <summary>
        /// Gives the absolute byte offset of the value for an entry at a time index; indices from
        /// TimesAsSeconds.Count upward address the additional columns.
        /// </summary>
        protected abstract long GetSearchIndexInResultFile(FOGBaseResultFileEntry currentEntry, int timeIndex, FogResultsHeader resultsDescription);

        /// <summary>
        /// Reads the stored Max column value for each selected entry, and throws
        /// InvalidOperationException when the header lists no Max column.
        /// </summary>
        public float[] ReadMaxTimeValues(FOGBaseResultEntriesCollection headerSelection, FogResultsHeader resultsDescription)
        {
            if ((m_binaryReader == null) || (headerSelection.Count == 0))
            {
                return new float[0];
            }
            var maximums = new float[headerSelection.Count];
            for (int i = 0; i < headerSelection.Count; i++)
            {
                maximums[i] = float.MinValue;
            }
            int maxIndex = GetAdditionalTimeIndex(resultsDescription);
            if (maxIndex < 0) 
                throw new InvalidOperationException(Resources.RESULT_FILE_CONTAINS_NO_MAX_VALUE);
            // With 10 time steps and AdditionalTimes Min, Max, the Max column has index 10 + 1 =
            // 11.
            int index = resultsDescription.TimesAsSeconds.Count + maxIndex;
            for (int i = 0; i < headerSelection.Count; i++)
            {
                var entry = headerSelection.GetEntry(i);
                if (m_binaryReader.BaseStream.CanSeek)
                {
                    long seekIndex = GetSearchIndexInResultFile(entry, index, resultsDescription);
                    if (m_binaryReader.BaseStream.Position != seekIndex)
                    {
                        // This seek is absolute from the start, unlike the relative seeks in
                        // ReadAllTimeValues and ReadSingleTimeValues.
                        m_binaryReader.BaseStream.Seek(seekIndex, SeekOrigin.Begin);
                    }
                    float value = m_binaryReader.ReadSingle();
                    // Only one value is read per entry, so this keeps that value against the
                    // float.MinValue starting value.
                    maximums[i] = Math.Max(maximums[i], value);
                }
                else
                {
                    maximums[i] = 0;
                }
            }
            for (int i = 0; i < headerSelection.Count; i++)
            {
                // A stored float.MinValue cannot be told apart from the starting value and is
                // reported as 0.
                if (maximums[i] == float.MinValue)
                {
                    maximums[i] = 0;
                }
            }
            return maximums;
        }

        /// <summary>
        /// Derived readers can override how the Max column is located. ReadMaxTimeValues uses this
        /// method, while HasInternalMaxStatistics and ReadMinTimeValues search the header list
        /// directly.
        /// </summary>
        protected virtual int GetAdditionalTimeIndex(FogResultsHeader resultsDescription)
        {
            return resultsDescription.AdditionalTimes.IndexOf(FogResultsHeader.MAX_ADDITIONAL_TIME_COLUMN);
        }

        /// <summary>
        /// True when the header lists a Max column.
        /// </summary>
        public bool HasInternalMaxStatistics(FogResultsHeader resultsDescription)
        {
            int indexOfTimeMax = resultsDescription.AdditionalTimes.IndexOf(FogResultsHeader.MAX_ADDITIONAL_TIME_COLUMN);
            return indexOfTimeMax >= 0;
        }

        public bool HasInternalMinStatistics(FogResultsHeader resultsDescription)
        {
            int indexOfTimeMin = resultsDescription.AdditionalTimes.IndexOf(FogResultsHeader.MIN_ADDITIONAL_TIME_COLUMN);
            return indexOfTimeMin >= 0;
        }

        /// <summary>
        /// Mirrors ReadMaxTimeValues for the Min column, starting from float.MaxValue and reporting
        /// that value as 0.
        /// </summary>
        public float[] ReadMinTimeValues(FOGBaseResultEntriesCollection headerSelection, FogResultsHeader resultsDescription)
        {
            if ((m_binaryReader == null) || (headerSelection.Count == 0))
            {
                return new float[0];
            }
            var minimums = new float[headerSelection.Count];
            for (int i = 0; i < headerSelection.Count; i++)
            {
                minimums[i] = float.MaxValue;
            }
            int minIndex = resultsDescription.AdditionalTimes.IndexOf(FogResultsHeader.MIN_ADDITIONAL_TIME_COLUMN);
            if (minIndex < 0)
                throw new InvalidOperationException(Resources.RESULT_FILE_CONTAINS_NO_MIN_VALUE);
            int index = resultsDescription.TimesAsSeconds.Count + minIndex;
            for (int i = 0; i < headerSelection.Count; i++)
            {
                var entry = headerSelection.GetEntry(i);
                if (m_binaryReader.BaseStream.CanSeek)
                {
                    long seekIndex = GetSearchIndexInResultFile(entry, index, resultsDescription);
                    if (m_binaryReader.BaseStream.Position != seekIndex)
                    {
                        m_binaryReader.BaseStream.Seek(seekIndex, SeekOrigin.Begin);
                    }
                    var value = m_binaryReader.ReadSingle();
                    minimums[i] = Math.Min(minimums[i], value);
                }
                else
                {
                    minimums[i] = 0;
                }
            }
            for (int i = 0; i < headerSelection.Count; i++)
            {
                if (minimums[i] == float.MaxValue)
                {
                    minimums[i] = 0;
                }
            }
            return minimums;
        }
    }

    /// <summary>
    /// Thrown by PrepareResultsReading when the result file is missing; the second constructor also
    /// carries an inner exception.
    /// </summary>
    public class FogResultReadingException : Exception
    {
        public FogResultReadingException(string message)
            : base(message)
        {
        }

        public FogResultReadingException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
