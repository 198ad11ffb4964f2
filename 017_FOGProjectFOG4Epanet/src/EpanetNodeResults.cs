/*
 * Holds one EPANET node's results: elevation and time series for demand, total head, pressure and
 * quality, each keyed by the seconds value passed to its Add method. Summary statistics are keyed
 * by the result type OR-ed with the statistic type. Properties return the live dictionaries rather
 * than copies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using FOG.Project.FOG4Epanet.Properties;

namespace FOG.Project.FOG4Epanet
{
    internal sealed class EpanetNodeResults
    {
        public EpanetNodeResults(String nodeID)
        {
            NodeID = nodeID;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<Int32, Single> m_demands          = new Dictionary<Int32, Single>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<Int32, Single> m_totalHeads       = new Dictionary<Int32, Single>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<Int32, Single> m_pressures        = new Dictionary<Int32, Single>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<Int32, Single> m_qualities        = new Dictionary<Int32, Single>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<Int32, Single> m_statisticsValues = new Dictionary<Int32, float>();

        /// <summary>
        /// Storing the same pair again overwrites the earlier value.
        /// </summary>
        public void SetStatistics(fogEpanetResultType resultType, fogEpanetStatisticParameters statisticsType, Single value)
        {
          m_statisticsValues[(Int32) resultType | (Int32) statisticsType] = value;
        }

        /// <summary>
        /// A pair that was never set yields a neutral starting value, so any real value replaces it
        /// in a comparison: Single.MinValue for Max, Single.MaxValue for Min, and 0 for Average.
        /// Any other statistic type throws.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public Single GetStatistics(fogEpanetResultType resultType, fogEpanetStatisticParameters statisticsType)
        {
          Single res;
          if (m_statisticsValues.TryGetValue((Int32) resultType | (Int32) statisticsType, out res))
            return res;

          if (statisticsType == fogEpanetStatisticParameters.Max)
            return Single.MinValue;
          if (statisticsType == fogEpanetStatisticParameters.Min)
            return Single.MaxValue;

          if (statisticsType == fogEpanetStatisticParameters.Average)
            return 0.0f;
          
          throw new Exception(Resources.ERROR_METHOD_SUPPORTS_MAX_MIN_AND_AVERAGE_STATISTIC_TYPES_ONLY);
        }

        public IDictionary<Int32, Single> Demands
        {
            get { return m_demands; }
        }

        public IDictionary<Int32, Single> TotalHeads
        {
            get { return m_totalHeads; }
        }

        public IDictionary<Int32, Single> Pressures
        {
            get { return m_pressures; }
        }

        public IDictionary<Int32, Single> Qualities
        {
            get { return m_qualities; }
        }

        public String NodeID
        { get; private set; }
        public Single Elevation
        { get; set; }

        /// <summary>
        /// A repeated second overwrites the earlier value, and any exception is swallowed, as in
        /// the other Add methods.
        /// </summary>
        public void AddDemandValue(Int32 seconds, Single value)
        {
            try
            {
                m_demands[seconds] = value;
            }
            catch (Exception) { }
        }

        public void AddTotalHeadValue(Int32 seconds, Single value)
        {
            try
            {
                m_totalHeads[seconds] = value;
            }
            catch (Exception) { }
        }

        public void AddPressureValue(Int32 seconds, Single value)
        {
            try
            {
                m_pressures[seconds] = value;
            }
            catch (Exception) { }
        }

        public void AddQualityValue(Int32 seconds, Single value)
        {
            try
            {
                m_qualities[seconds] = value;
            }
            catch (Exception) { }
        }
    }
}
