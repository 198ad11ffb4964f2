/*
 * Treats time as a duration rather than a point in time. Strings are read and written as TimeSpan
 * text, and the date part is the count of whole days.
 */
using System;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.SpecificObjects.TimeSeries
{
    public class FogRelativeTimeInfoConverter : IFogTimeInfoConverter
    {
        public double GetTimeInSecodsFromString(string timeAsString)
        {
            TimeSpan time;
            if (TimeSpan.TryParse(timeAsString, out time))
            {
                return time.TotalSeconds;
            }
            // Unreadable text maps to 0.0 seconds instead of throwing.
            return 0.0;
        }

        public string GetTimeAsStringFromSeconds(double timeInSeconds)
        {
            return TimeSpan.FromSeconds(timeInSeconds).ToString();
        }

        public string GetDatePartAsStringFromSeconds(double timeInSeconds)
        {
            return TimeSpan.FromSeconds(timeInSeconds).Days.ToString();
        }

        public string GetTimePartAsStringFromSeconds(double timeInSeconds)
        {
            TimeSpan time = TimeSpan.FromSeconds(timeInSeconds);
            // Removes the whole days so only the remainder is shown. For example, 90000 seconds is
            // 1 day and 01:00:00, so the date part is "1" and this line formats 01:00:00.
            return CommonUtils.TimeSpanToString(time.Subtract(TimeSpan.FromDays(time.Days)), true);
        }
    }
}
