/*
 * Lists time units from seconds to days, and each member carries a Description attribute with its
 * English name.
 */
namespace Fog.Extension.TimeManagement
{
    public enum TimeUnits
    {
        [System.ComponentModel.Description("Seconds")]
        tuSeconds,
        [System.ComponentModel.Description("Minutes")]
        tuMinutes,
        [System.ComponentModel.Description("Hours")]
        tuHours,
        [System.ComponentModel.Description("Days")]
        tuDays
    }
}
