/*
 * Time units from seconds to days, each tagged with a Description attribute naming it.
 */
using System.ComponentModel;

namespace FOG.Extension.TimeManagement
{
    internal enum TimeUnits
    {
        [Description("Seconds")]
        tuSeconds,
        [Description("Minutes")]
        tuMinutes,
        [Description("Hours")]
        tuHours,
        [Description("Days")]
        tuDays,
    }
}
