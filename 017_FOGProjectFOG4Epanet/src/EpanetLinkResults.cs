/*
 * Holds one EPANET link's results: fixed attributes, time series for flow, velocity, setting, head
 * loss, friction factor, reaction rate, quality and status, summary statistics and optional pump
 * energy. Each series is a dictionary keyed by the integer seconds value passed to its Add method.
 * It is exposed through a property that returns the same dictionary instance, so callers can read
 * it and also change it directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace FOG.Project.FOG4Epanet
{
    internal sealed class EpanetLinkResults
    {
        public EpanetLinkResults(String linkID)
        {
            LinkID = linkID;
        }

        /// <summary>
        /// Hidden from the debugger's variable view; the series are seen through their public
        /// properties instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<Int32, Single> m_flows            = new Dictionary<Int32, Single>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<Int32, Single> m_velocities       = new Dictionary<Int32, Single>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<Int32, Single> m_settings         = new Dictionary<Int32, Single>();  
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<Int32, Single> m_headLosses       = new Dictionary<Int32, Single>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<Int32, Single> m_frictionFactors  = new Dictionary<Int32, Single>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<Int32, Single> m_reactionRate     = new Dictionary<Int32, Single>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<Int32, Single> m_qualities        = new Dictionary<Int32, Single>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<Int32, String> m_statuses         = new Dictionary<Int32, String>();
        /// <summary>
        /// Statistics keyed by the result type OR-ed with the statistic type into one Int32, so one
        /// dictionary holds every pair.
        /// </summary>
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
        /// A pair that was never set returns 0, the default Single.
        /// </summary>
        public Single GetStatistics(fogEpanetResultType resultType, fogEpanetStatisticParameters statisticsType)
        {
            Single res;
            m_statisticsValues.TryGetValue((Int32) resultType | (Int32) statisticsType, out res);
            return res;
        }

        public String LinkID
        { get; private set; }

        public String FromNode
        { get; set; }

        public String ToNode
        { get; set; }

        public Single Length
        { get; set; }
        
        public Single Diameter
        { get; set; }

        /// <summary>
        /// Returns the live dictionary, not a copy; changes made through it alter this object.
        /// </summary>
        public IDictionary<Int32, Single> Flows
        {
            get { return m_flows; }
        }

        public IDictionary<Int32, Single> Velocities
        {
            get { return m_velocities; }
        }

        public IDictionary<Int32, Single> Settings
        {
            get { return m_settings; }
        }

        public IDictionary<Int32, Single> HeadLosses
        {
            get { return m_headLosses; }
        }

        public IDictionary<Int32, Single> FrictionFactors
        {
            get { return m_frictionFactors; }
        }

        public IDictionary<Int32, Single> ReactionRates
        {
            get { return m_reactionRate; }
        }

        public IDictionary<Int32, Single> Qualities
        {
            get { return m_qualities; }
        }

        public IDictionary<Int32, String> Statuses
        {
            get { return m_statuses; }
        }

        /// <summary>
        /// Null unless a caller assigns it; nothing in this class sets it.
        /// </summary>
        public FOGEpanetPumpEnergyResults PumpEnergy
        { get; set; }

        /// <summary>
        /// A second value for the same second replaces the first. The try/catch swallows any
        /// exception so the caller never sees one; the other Add methods follow the same pattern.
        /// </summary>
        public void AddFlowValue(Int32 seconds, Single value)
        {
            try
            {
                m_flows[seconds] = value;
            }
            catch (Exception) { }
        }

        public void AddVelocityValue(Int32 seconds, Single value)
        {
            try
            {
                m_velocities[seconds] = value;
            }
            catch (Exception) { }
        }

        public void AddHeadLossValue(Int32 seconds, Single value)
        {
            try
            {
                m_headLosses[seconds] = value;
            }
            catch (Exception) { }
        }

        public void AddFrictionFactorValue(Int32 seconds, Single value)
        {
            try
            {
                m_frictionFactors[seconds] = value;
            }
            catch (Exception) { }
        }

        public void AddReactionRateValue(Int32 seconds, Single value)
        {
            try
            {
                m_reactionRate[seconds] = value;
            }
            catch (Exception) { }
        }

        public void AddSettingsValue(Int32 seconds, Single value)
        {
            try
            {
                m_settings[seconds] = value;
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

        /// <summary>
        /// Convert.ToInt32 rounds the numeric status to the nearest integer, which is then mapped
        /// to text. 0 to 2 give CLOSED, 4 gives ACTIVE, 3 and 5 to 7 give OPEN, and any other value
        /// gives an empty string; e.g. 3.6 rounds to 4 and stores ACTIVE.
        /// </summary>
        public void AddStatusValue(Int32 seconds, Single value)
        {
            try
            {
                String statusStr = "";
                switch (Convert.ToInt32(value))
                {
                    case 0:
                        statusStr = "CLOSED";
                        break;
                    case 1:
                        statusStr = "CLOSED";
                        break;
                    case 2:
                        statusStr = "CLOSED";
                        break;
                    case 3:
                        statusStr = "OPEN";
                        break;
                    case 4:
                        statusStr = "ACTIVE";
                        break;
                    case 5:
                        statusStr = "OPEN";
                        break;
                    case 6:
                        statusStr = "OPEN";
                        break;
                    case 7:
                        statusStr = "OPEN";
                        break;
                }
                m_statuses[seconds] = statusStr;
            }
            catch (Exception) { }
        }
    }
}
