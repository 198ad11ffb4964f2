/*
 * Converts between absolute date-time strings and a double count of seconds measured from
 * DateTime's zero tick. It also formats those seconds as full, date-only or time-only text in the
 * current culture.
 */
using System;
using System.Globalization;
using FOG.Interfaces;
using FOG.Common;

namespace FOG.Project.SpecificObjects.TimeSeries
{
    public class FogAbsoluteTimeInfoConverter : IFogTimeInfoConverter
    {
        public double GetTimeInSecodsFromString(string timeAsString)
        {
            // Both operands are long, so the division truncates to whole seconds before the result
            // becomes a double. DateTime.Parse throws on text it cannot read.
            return DateTime.Parse(timeAsString).Ticks / TimeSpan.TicksPerSecond;
        }

        public string GetTimeAsStringFromSeconds(double timeInSeconds)
        {
            return (new DateTime((long)(timeInSeconds * (double)TimeSpan.TicksPerSecond))).ToString();
        }

        public string GetDatePartAsStringFromSeconds(double timeInSeconds)
        {
            return (new DateTime((long)(timeInSeconds * (double)TimeSpan.TicksPerSecond))).Date.ToString("d", System.Globalization.CultureInfo.CurrentCulture);
        }

        public string GetTimePartAsStringFromSeconds(double timeInSeconds)
        {
            // TimeOfDay keeps only the part after midnight, which CommonUtils.TimeSpanToString
            // then formats.
            return CommonUtils.TimeSpanToString((new DateTime((long)(timeInSeconds * (double)TimeSpan.TicksPerSecond))).TimeOfDay, true);
        }
    }
}
