/*
 * Defines a time series of intervals, where each row's value holds from its time until the next
 * row's time, or for one step after the last row. FindNearest provides nearest-row lookup, and
 * InterpolateByTemplate uses it to fill another table. ReduceStepPattern resamples the series onto
 * a new step, and ReduceDurationPattern pads or trims the series to a new length. SetOfTabData2D
 * turns the rows into the corner points of a step plot.
 */
namespace FOG.Project
{
    using FOG.Interfaces;
    using FOG.Project.SpecificObjects.TimeSeries;
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class FOGBaseIntervalTimeSeries : FOGBaseTimeSeries, IFOGIntervalTimeSeries
    {
        /// <summary>
        /// Shared relative converter instance; ReduceStepPattern builds its resampled table with
        /// it.
        /// </summary>
        public static IFogTimeInfoConverter DefaultConverter = new FogRelativeTimeInfoConverter();

        public FOGBaseIntervalTimeSeries(IFOGSpecificObjectType typeObject) : base(typeObject)
        {
        }

        /// <summary>
        /// Scans every row and keeps the index with the smallest absolute time difference. The
        /// strict comparison means a tie keeps the earlier row. An empty series returns 0, and an
        /// exception returns the best index found so far. Example: with times 0, 3600 and 7200, a
        /// query of 5000 returns 1, because 1400 is less than 2200.
        /// </summary>
        public int FindNearest(double timeValue)
        {
            double nearestDistance = double.MaxValue;
            int nearestIndex = 0;
            try
            {
                for (int i = 0; i < this.Count; i++)
                {
                    double timeInSeconds = this.GetTimeInSeconds(i);
                    if (Math.Abs(timeInSeconds - timeValue) < nearestDistance)
                    {
                        nearestDistance = Math.Abs(timeInSeconds - timeValue);
                        nearestIndex = i;
                    }
                }
            }
            catch (Exception)
            {
            }
            return nearestIndex;
        }

        /// <summary>
        /// Gives each target row the value of the nearest row of this series, which is
        /// nearest-neighbour sampling, not blending, and writes it into column 0. On an exception
        /// it returns false, and target rows already written keep their new values.
        /// </summary>
        public bool InterpolateByTemplate(IFOGTable4TimeSeries target)
        {
            bool succeeded = false;
            try
            {
                for (int i = 0; i < target.RowCount; i++)
                {
                    double timeInSeconds = target.GetTimeInSeconds(i);
                    int nearestIndex = this.FindNearest(timeInSeconds);
                    target.SetData(i, 0, this.GetDataValue(nearestIndex));
                }
                succeeded = true;
            }
            catch (Exception)
            {
            }
            return succeeded;
        }

        protected override IFogTimeInfoConverter MakeConverter()
        {
            return new FogRelativeTimeInfoConverter();
        }

        /// <summary>
        /// Works like the absolute variant: it uses the last row's time, a step of 0 or less
        /// becomes one hour, and a negative maximum, including the empty-table sentinel, gives 0.
        /// The minimum time is read but not used.
        /// </summary>
        protected override double GetNextTime()
        {
            double timeStep = this.TimeStep;
            if (timeStep <= 0.0)
            {
                timeStep = SECONDS_PER_HOUR;
            }
            double maxTime = 0.0;
            double minTime = 0.0;
            this.GetMaxAndMinTimes(out maxTime, out minTime);
            if (maxTime < 0.0)
            {
                return 0.0;
            }
            return (maxTime + timeStep);
        }

        /// <summary>
        /// An empty or negative timeline returns true without touching TimeDuration. Each Add and
        /// DeleteRow recomputes the duration, so the final assignment of TimeDuration overrides
        /// that recomputed value.
        /// </summary>
        public bool ReduceDurationPattern(double newTimeDuration)
        {
            bool succeeded = false;
            try
            {
                double timeInSeconds = this.GetMaxTime();
                if (timeInSeconds < 0.0)
                {
                    return true;
                }
                int rowIndex = 0;
                if (timeInSeconds < newTimeDuration)
                {
                    // A step of 0 uses the default step of GetNextTime.
                    timeInSeconds = this.GetNextTime();
                    // Pads with rows of value 1.0 until the next time reaches the new duration.
                    // Example: last row 3600, step 3600, new duration 14400 adds rows at 7200 and
                    // 10800.
                    while (timeInSeconds < newTimeDuration)
                    {
                        this.Add(timeInSeconds, 1.0);
                        timeInSeconds = this.GetNextTime();
                    }
                }
                else
                {
                    rowIndex = this.Count - 1;
                    // Deletes from the end while the last row lies past the new duration. If the
                    // last remaining row is deleted, DeleteRow reseeds a row at time 0 and the
                    // loop ends.
                    while (rowIndex >= 0)
                    {
                        if (!(this.GetMaxTime() > newTimeDuration))
                        {
                            break;
                        }
                        this.DeleteRow(rowIndex);
                        rowIndex--;
                    }
                }
                this.TimeDuration = newTimeDuration;
                succeeded = true;
            }
            catch (Exception)
            {
            }
            return succeeded;
        }

        /// <summary>
        /// Returns true without changes when the timeline is empty or negative.
        /// </summary>
        public bool ReduceStepPattern(double newTimeStep)
        {
            bool succeeded = false;
            IFOGTable4TimeSeries target = new FOGTable4TimeSeries(DefaultConverter);
            double maxTime = this.GetMaxTime();
            if (maxTime < 0.0)
            {
                return true;
            }
            try
            {
                // The new rows start at 0 and stay strictly below the old last time. Example: last
                // time 7200 with a new step of 1800 gives rows at 0, 1800, 3600 and 5400.
                for (double i = 0.0; i < maxTime; i += newTimeStep)
                {
                    target.Add(i, 1.0);
                }
                succeeded = this.InterpolateByTemplate(target);
                // The table is swapped even if interpolation failed; succeeded then reports false.
                this.Table = target;
                this.TimeStep = newTimeStep;
            }
            catch (Exception)
            {
            }
            return succeeded;
        }

        /// <summary>
        /// Builds a step plot from the rows. Example: rows (0,5) and (3600,7) with a step of 3600
        /// give the points (0,5), (3600,5), (3600,7) and (7200,7). An exception yields the empty
        /// set, because the curve is only added at the end.
        /// </summary>
        public override IFOGSetOfTabData2D SetOfTabData2D
        {
            get
            {
                IFOGSetOfTabData2D ed = this.GetEmptySetOfTabData2D();
                try
                {
                    if (this.Table != null)
                    {
                        double[] item = new double[2];
                        IFOGTabData2D xd = new FOGTabData2D();
                        item = new double[] { this.GetTimeInSeconds(0), this.GetDataValue(0) };
                        xd.Add(item);
                        for (int i = 0; i < (this.Table.RowCount - 1); i++)
                        {
                            // Each later row adds a vertical jump at its time: the previous value
                            // first, then the new one.
                            item = new double[] { this.GetTimeInSeconds(i + 1), this.GetDataValue(i) };
                            xd.Add(item);
                            item = new double[] { this.GetTimeInSeconds(i + 1), this.GetDataValue(i + 1) };
                            xd.Add(item);
                        }
                        // The last value is held for one TimeStep past the last row time.
                        item = new double[] { this.GetTimeInSeconds(this.Table.RowCount - 1) + this.TimeStep, this.GetDataValue(this.Table.RowCount - 1) };
                        xd.Add(item);
                        xd.IsVisible = true;
                        xd.NameSettings = this.ID;
                        // The unit comes from the second entry of the type's unit list.
                        xd.Unit = this.TypeObject.Units4Type[1];
                        xd.Caption = this.Description;
                        if (this.LineSetting != null)
                        {
                            xd.LineSetting = this.LineSetting;
                        }
                        ed.Add(xd);
                    }
                }
                catch (Exception)
                {
                }
                return ed;
            }
        }
    }
}
