/*
 * Defines a time series whose row times are absolute, built on the base time series. It supplies
 * the absolute time converter and places each appended row one time step after the current last
 * row.
 */
namespace FOG.Project
{
    using FOG.Interfaces;
    using FOG.Project.SpecificObjects.TimeSeries;
    using System.Runtime.InteropServices;

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class FOGBaseAbsoluteTimeSeries : FOGBaseTimeSeries, IFOGAbsoluteTimeSeries
    {
        public const long TICKS_PER_SECOND = 0x989680L;
        /// <summary>
        /// Shared absolute converter instance, separate from the per-instance converter that
        /// MakeConverter creates.
        /// </summary>
        public static IFogTimeInfoConverter DefaultConverter = new FogAbsoluteTimeInfoConverter();

        public FOGBaseAbsoluteTimeSeries(IFOGSpecificObjectType typeObject) : base(typeObject)
        {
        }

        /// <summary>
        /// Uses the time of the last row, not a scanned maximum. A step of 0 or less falls back to
        /// one hour. A negative result, including the double.MinValue sentinel for an empty table,
        /// starts the series at 0. Example: last row at 7200 with a step of 1800 returns 9000.
        /// </summary>
        protected override double GetNextTime()
        {
            double timeStep = this.TimeStep;
            if (timeStep <= 0.0)
            {
                timeStep = SECONDS_PER_HOUR;
            }
            double maxTime = this.GetMaxTime();
            if (maxTime < 0.0)
            {
                return 0.0;
            }
            return (maxTime + timeStep);
        }

        /// <summary>
        /// Called from the base constructor before this class's constructor body runs, so it must
        /// not depend on fields set in this class.
        /// </summary>
        protected override IFogTimeInfoConverter MakeConverter()
        {
            return new FogAbsoluteTimeInfoConverter();
        }
    }
}
