/*
 * Implements ISimulationTimingData over an explicit list of times in seconds, and its members
 * treat that list as sorted ascending. TimesAsSeconds starts out null and must be assigned before
 * any member is used. The setters of StartTime, EndTime and ImpliedStep ignore their value,
 * because those properties are derived from the list.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.ExportImport.Results
{
    public class FOGListBasedTimingData : ISimulationTimingData
    {
        public FOGListBasedTimingData()
        {
            Init();
        }

        public void Init()
        {
        }
        #region Implementation of ISimulationTimingData

        public List<long> TimesAsSeconds { get; set; }

        public long StartTime
        {
            get { return TimesAsSeconds.Count > 0 ? TimesAsSeconds[0] : 0; }
            set { }
        }

        public long EndTime
        {
            get { return TimesAsSeconds.Count > 0 ? TimesAsSeconds[TimesAsSeconds.Count - 1] : 0; }
            set { }
        }

        public int StepCount
        {
            get { return TimesAsSeconds.Count; }
        }

        public long ImpliedStep
        {
            // Taken from the first two times only; for example, 0, 60, 120 gives 60, and fewer
            // than two times give 0.
            get { return TimesAsSeconds.Count <= 1 ? 0 : TimesAsSeconds[1] - TimesAsSeconds[0]; }
            set { }
        }

        /// <summary>
        /// Returns the first listed time greater than time, or EndTime + 1 past the end; for
        /// example, 120 gives 121 for 0, 60, 120.
        /// </summary>
        public long GetNextTime(long time)
        {
            foreach (long t in TimesAsSeconds)
            {
                if (t > time)
                {
                    return t;
                }
            }
            return EndTime + 1;
        }

        public long GetPreviousTime(long time)
        {
            for (var it = TimesAsSeconds.Count - 1; it >= 0; it--)
            {
                long t = TimesAsSeconds[it];
                if (t < time)
                {
                    return t;
                }
            }
            // StartTime - 1 signals that there is no earlier time; for example, 0 gives -1 for 0,
            // 60, 120.
            return StartTime - 1;
        }

        public long GetTime(int index)
        {
            if (index >= 0 && index < TimesAsSeconds.Count)
                return TimesAsSeconds[index];
            return StartTime - 1;
        }

        /// <summary>
        /// Finds the first time at or after time, then picks it or its predecessor, whichever is
        /// closer, and ties go to the predecessor. For 0, 60, 120, an input of 80 gives 1 and 90
        /// also gives 1. Anything up to 0 gives 0, while anything past 120, or an empty list, gives
        /// -1.
        /// </summary>
        public int GetNearestIndex(long time)
        {
            double prev = -1;
            int result = -1;
            for (int i = 0; i < TimesAsSeconds.Count; i++)
            {
                var t = (double)TimesAsSeconds[i];
                if (time <= t)
                {
                    // The first time is chosen when there is no previous time.
                    if (i > 0)
                    {
                        if (System.Math.Abs(t - time) < System.Math.Abs(prev - time))
                        {
                            result = i;
                        }
                        else
                        {
                            result = i - 1;
                        }
                    }
                    else
                    {
                        result = 0;
                    }
                    break;
                }
                prev = t;
            }
            return result;
        }

        public string ToString(long time)
        {
            return DefaultConverter.GetTimeAsStringFromSeconds(time);
        }
        
        /// <summary>
        /// Delegates to the converter shared by FOGBaseAbsoluteTimeSeries.
        /// </summary>
        public IFogTimeInfoConverter DefaultConverter
        {
            get { return FOGBaseAbsoluteTimeSeries.DefaultConverter; }
        }
        #endregion
    }
}
