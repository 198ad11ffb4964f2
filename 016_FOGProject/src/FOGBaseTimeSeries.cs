/*
 * Provides the abstract base for time series kept in a single-value table addressed by row index,
 * with times stored in seconds. Subclasses supply the time converter and the rule for the next row
 * time. The constructor creates the converter, then the table, then seeds one row, and Clear,
 * DeleteRow and DeleteDay reseed a row whenever the table becomes empty. Day-based editing numbers
 * days from the first row's time through GetDay. Most mutators catch exceptions and report failure
 * with false. Change tracking combines this object's flag with the table's own flag.
 */
namespace FOG.Project
{
    using FOG.Interfaces;
    using FOG.Interfaces.Settings;
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public abstract class FOGBaseTimeSeries : IFOGTimeSeries
    {
        public const int SECONDS_PER_DAY = 0x15180;
        /// <summary>
        /// SECONDS_PER_HOUR is the fallback time step, and SECONDS_PER_DAY sets the span covered by
        /// GenerateDay.
        /// </summary>
        public const int SECONDS_PER_HOUR = 0xe10;
        public const int SECONDS_PER_MINUTE = 60;
        public const int SECONDS_PER_WEEK = 0x93a80;
        protected IFOGSpecificObjectType m_typeObject;
        private string m_id = "";
        private string m_guid = "";
        private string m_description = "";
        private IFOGTable4TimeSeries m_table;
        /// <summary>
        /// A step of 0 is allowed; GetNextTime and GenerateDay then use an hour.
        /// </summary>
        protected double m_timeStep = SECONDS_PER_HOUR;
        /// <summary>
        /// Derived by RecalculateDuration after row changes, but also settable directly through
        /// TimeDuration.
        /// </summary>
        protected double m_timeDuration = 0.0;
        protected bool m_isRowDeleted = false;
        protected bool m_isUpdated = false;
        protected IFogTimeInfoConverter m_converter;

        /// <summary>
        /// The order matters. The table needs the converter, and Add calls the subclass's
        /// GetNextTime and reads TypeObject.TypeOfEditing, so typeObject must be set first. Because
        /// the table is empty at that point, both subclasses place the seeded row at time 0 with
        /// value 1.0.
        /// </summary>
        public FOGBaseTimeSeries(IFOGSpecificObjectType typeObject)
        {
            this.IsRowAdded = true;
            this.m_typeObject = typeObject;
            this.m_converter = this.MakeConverter();
            this.m_table = new FOGTable4TimeSeries(this.m_converter);
            this.Add(1.0);
        }

        protected abstract IFogTimeInfoConverter MakeConverter();

        protected abstract double GetNextTime();

        public bool Add()
        {
            return this.Add(1.0);
        }

        public bool Add(double dataValue)
        {
            double nextTime = this.GetNextTime();
            return this.Add(nextTime, dataValue);
        }

        /// <summary>
        /// If the table throws, it returns false and leaves the flags and duration unchanged.
        /// Otherwise the duration is recomputed after every row.
        /// </summary>
        public bool Add(double timeInSeconds, double dataValue)
        {
            try
            {
                this.m_table.Add(timeInSeconds, dataValue);
                this.IsUpdated = true;
                this.RecalculateDuration();
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Ignores the result of each Add and always returns true.
        /// </summary>
        public bool AddDay()
        {
            double nextTime = this.GetNextTime();
            double[] dayTimes = this.GenerateDay(nextTime);
            for (int i = 0; i < dayTimes.Length; i++)
            {
                double time = dayTimes[i];
                this.Add(time, 1.0);
            }
            return true;
        }

        /// <summary>
        /// Uses the table's MaxTime and MinTime, not the first and last rows. Example: rows at 0,
        /// 3600 and 7200 with a step of 3600 give 7200, or 10800 under extended editing, where the
        /// last row covers its step.
        /// </summary>
        protected void RecalculateDuration()
        {
            if (this.m_table.RowCount > 1)
            {
                this.m_timeDuration = this.m_table.MaxTime - this.m_table.MinTime;
            }
            else
            {
                this.m_timeDuration = 0.0;
            }
            if (this.TypeObject.TypeOfEditing == tsEditingType.tsEditingExtended)
            {
                this.m_timeDuration += this.m_timeStep;
            }
        }

        /// <summary>
        /// GetDay is evaluated for every row, and only data values change, so day membership stays
        /// fixed during the loop.
        /// </summary>
        public bool AssignValueToDay(int dayIndex, double dataValue)
        {
            try
            {
                for (int i = 0; i < this.Count; i++)
                {
                    if (this.GetDay(i) == dayIndex)
                    {
                        this.SetDataValue(i, dataValue);
                    }
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Reseeds one row, so a cleared series still has a row at the next time.
        /// </summary>
        public bool Clear()
        {
            this.Table.Clear();
            this.Add(1.0);
            return true;
        }

        public string Copy(int from, int to)
        {
            return string.Empty;
        }

        /// <summary>
        /// Copies the rows of the given day after the last row, shifted so that the first copied
        /// row lands at the old next time. Example: day rows at 86400 and 90000 with a next time of
        /// 180000 are copied to 180000 and 183600.
        /// </summary>
        public bool CopyDay(int dayIndex)
        {
            bool succeeded = false;
            try
            {
                double nextTime = this.GetNextTime();
                double dayStartTime = -1.0;
                // Count is taken once before the pass, so rows appended here are not visited.
                int count = this.Count;
                for (int i = 0; i < count; i++)
                {
                    double rowTime = this.GetTimeInSeconds(i);
                    // The first match fixes the start of the day, and the next condition then
                    // copies that same row.
                    if ((dayStartTime < 0.0) && (this.GetDay(i) == dayIndex))
                    {
                        dayStartTime = rowTime;
                    }
                    if ((dayStartTime >= 0.0) && (this.GetDay(i) == dayIndex))
                    {
                        this.Add(rowTime + (nextTime - dayStartTime), this.GetDataValue(i));
                    }
                }
                this.IsUpdated = true;
                succeeded = true;
            }
            catch (Exception)
            {
            }
            return succeeded;
        }

        /// <summary>
        /// Keeps only the values and order of the day's rows. New times run from startTime in steps
        /// of timeStep, whatever the original spacing.
        /// </summary>
        public bool CopyDayFrom(int dayIndex, double startTime, double timeStep)
        {
            bool succeeded = false;
            try
            {
                double timeInSeconds = startTime;
                int count = this.Count;
                for (int i = 0; i < count; i++)
                {
                    if (this.GetDay(i) == dayIndex)
                    {
                        this.Add(timeInSeconds, this.GetDataValue(i));
                        timeInSeconds += timeStep;
                    }
                }
                this.IsUpdated = true;
                succeeded = true;
            }
            catch (Exception)
            {
            }
            return succeeded;
        }

        /// <summary>
        /// Compacts the values of the rows kept toward the front, then trims deletedCount rows from the end.
        /// Times stay where they were; only values shift.
        /// </summary>
        public bool DeleteDay(int dayIndex)
        {
            try
            {
                int deletedCount = 0;
                int count = this.Count;
                // Example: values a, b, c, d on days 0, 1, 1, 2, with day 1 deleted. Value d moves
                // to row 1 and two rows are trimmed, leaving a and d at the first two original
                // times.
                for (int i = 0; i < count; i++)
                {
                    int rowIndex = i;
                    double timeInSeconds = this.GetTimeInSeconds(rowIndex);
                    if (this.GetDay(rowIndex) == dayIndex)
                    {
                        deletedCount++;
                        continue;
                    }
                    if (deletedCount > 0)
                    {
                        this.m_table.SetData(rowIndex - deletedCount, 0, this.GetDataValue(rowIndex));
                    }
                }
                // Always deletes the index count - deletedCount, which after each removal is the new last
                // row.
                for (int j = count - deletedCount; j < count; j++)
                {
                    this.m_table.Delete(count - deletedCount);
                }
                if (this.Count < 1)
                {
                    this.Add(1.0);
                }
                else
                {
                    this.RecalculateDuration();
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        public bool DeleteRow(int number)
        {
            try
            {
                this.m_table.Delete(number);
                if (this.Count < 1)
                {
                    this.Add(1.0);
                }
                else
                {
                    this.RecalculateDuration();
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Checks for a non-decreasing order, so equal times pass. An empty series counts as
        /// ordered, and an exception reports false.
        /// </summary>
        public bool IsTimeLineOrdered()
        {
            try
            {
                double previousTime = double.MinValue;
                for (int i = 0; i < this.Count; i++)
                {
                    double timeInSeconds = this.GetTimeInSeconds(i);
                    if (previousTime > timeInSeconds)
                    {
                        return false;
                    }
                    previousTime = timeInSeconds;
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Counts whole days from the first row's time, not the smallest time. Example: first row
        /// 3600 and row 93600 differ by 90000 seconds, which is day 1. TimeSpan.Days truncates
        /// toward zero, so times up to a day before the first row are also day 0.
        /// </summary>
        public virtual int GetDay(int rowIndex)
        {
            double maxTime;
            double minTime;
            this.GetMaxAndMinTimes(out maxTime, out minTime);
            double timeInSeconds = this.m_table.GetTimeInSeconds(rowIndex);
            TimeSpan span = TimeSpan.FromSeconds(timeInSeconds - minTime);
            return span.Days;
        }

        /// <summary>
        /// Returns -1 when no row falls on the day.
        /// </summary>
        public int GetFirstIndexOfDay(int dayIndex)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this.GetDay(i) == dayIndex)
                {
                    return i;
                }
            }
            return -1;
        }

        public double GetTimeInSeconds(int rowIndex)
        {
            return this.m_table.GetTimeInSeconds(rowIndex);
        }

        /// <summary>
        /// Without extended editing it returns every step inside 24 hours from startTime, so a step
        /// of 3600 gives 24 times. With extended editing it keeps only the times whose day, counted
        /// from the first row, equals the day of startTime plus one step. Example: first row 0,
        /// step 3600, startTime 82800 gives day 1, so 82800 is skipped and 86400 through 165600 are
        /// kept.
        /// </summary>
        protected virtual double[] GenerateDay(double startTime)
        {
            double timeInSeconds = this.GetTimeInSeconds(0);
            double timeStep = this.TimeStep;
            if (timeStep <= 0.0)
            {
                timeStep = SECONDS_PER_HOUR;
            }
            List<double> list = new List<double>();
            double dayEndTime = startTime + SECONDS_PER_DAY;
            if (this.m_typeObject.TypeOfEditing == tsEditingType.tsEditingExtended)
            {
                long startDay;
                double time = startTime;
                TimeSpan span = TimeSpan.FromSeconds((startTime - timeInSeconds) + timeStep);
                for (startDay = span.Days; time < dayEndTime; time += timeStep)
                {
                    TimeSpan span2 = TimeSpan.FromSeconds(time - timeInSeconds);
                    if (span2.Days == startDay)
                    {
                        list.Add(time);
                    }
                }
            }
            else
            {
                for (double time = startTime; time < dayEndTime; time += timeStep)
                {
                    list.Add(time);
                }
            }
            return list.ToArray();
        }

        public double GetDataValue(int rowIndex)
        {
            return this.m_table.GetData(rowIndex, 0);
        }

        /// <summary>
        /// Reads the last and first rows, so the result is the true range only for an ordered
        /// timeline. An empty table yields the MinValue and MaxValue sentinels.
        /// </summary>
        protected virtual void GetMaxAndMinTimes(out double maxTime, out double minTime)
        {
            if (this.Count > 0)
            {
                maxTime = this.GetTimeInSeconds(this.Count - 1);
                minTime = this.GetTimeInSeconds(0);
            }
            else
            {
                maxTime = double.MinValue;
                minTime = double.MaxValue;
            }
        }

        protected double GetMaxTime()
        {
            double maxTime;
            double minTime;
            this.GetMaxAndMinTimes(out maxTime, out minTime);
            return maxTime;
        }

        protected double GetTimeInSecodsFromString(string timeAsString)
        {
            return this.m_converter.GetTimeInSecodsFromString(timeAsString);
        }

        protected string GetTimeAsStringFromSeconds(double timeInSeconds)
        {
            return this.m_converter.GetTimeAsStringFromSeconds(timeInSeconds);
        }

        public IFOGSetOfTabData2D GetEmptySetOfTabData2D()
        {
            return new FOGSetOfTabData2D();
        }

        /// <summary>
        /// Does not set IsUpdated or recompute the duration.
        /// </summary>
        public bool SetDataValue(int rowIndex, double dataValue)
        {
            this.m_table.SetData(rowIndex, 0, dataValue);
            return true;
        }

        public bool LoadFrom(string nameFile)
        {
            return false;
        }

        public bool PasteTo(int from, string content)
        {
            return false;
        }

        public bool ReplaceTo(int from, string content)
        {
            return false;
        }

        public bool SaveTo(string nameFile)
        {
            return false;
        }

        /// <summary>
        /// Does not reorder rows, so a new time can break the ordering that GetMaxAndMinTimes and
        /// GetDay rely on.
        /// </summary>
        public bool SetTime(int rowIndex, double timeInSeconds)
        {
            this.m_table.SetTime(rowIndex, timeInSeconds);
            this.RecalculateDuration();
            return true;
        }

        public bool SetTimeAsString(int rowIndex, string timeAsString)
        {
            this.SetTime(rowIndex, this.GetTimeInSecodsFromString(timeAsString));
            this.RecalculateDuration();
            return true;
        }

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(this.m_id))
            {
                return this.m_id;
            }
            return "<no name>";
        }

        public int Count
        {
            get
            {
                return this.m_table.RowCount;
            }
        }

        public string Description
        {
            get
            {
                return this.m_description;
            }
            set
            {
                if (this.m_description != value)
                {
                    this.m_description = value;
                    this.m_isUpdated = true;
                }
            }
        }

        public virtual IFogTimeInfoConverter Converter
        {
            get
            {
                return this.m_converter;
            }
        }

        public virtual IFOGTable4TimeSeries Table
        {
            get
            {
                return this.m_table;
            }
            set
            {
                this.m_table = value;
                this.IsUpdated = true;
            }
        }

        public virtual IFOGSetOfTabData2D SetOfTabData2D
        {
            get
            {
                return this.GetEmptySetOfTabData2D();
            }
        }

        public IFOGLineSetting LineSetting { get; set; }

        public bool IsRowAdded { get; set; }

        /// <summary>
        /// The getter is true if either this object's flag or the table's flag is set. The setter
        /// changes only this object's flag, so assigning false does not clear a pending table
        /// change.
        /// </summary>
        public bool IsUpdated
        {
            get
            {
                return (this.m_isUpdated || this.m_table.IsUpdated);
            }
            set
            {
                this.m_isUpdated = value;
            }
        }

        /// <summary>
        /// Setting true clears IsRowAdded and both update flags. Setting false restores none of
        /// them.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return this.m_isRowDeleted;
            }
            set
            {
                this.m_isRowDeleted = value;
                if (this.m_isRowDeleted)
                {
                    this.IsRowAdded = false;
                    this.m_isUpdated = false;
                    this.m_table.IsUpdated = false;
                }
            }
        }

        public bool IsEmpty
        {
            get
            {
                return (this.m_table.RowCount <= 0);
            }
        }

        /// <summary>
        /// Negative values are clamped to 0. Changing the step does not recompute TimeDuration,
        /// even under extended editing.
        /// </summary>
        public double TimeStep
        {
            get
            {
                return this.m_timeStep;
            }
            set
            {
                if (value < 0.0)
                {
                    value = 0.0;
                }
                if (this.m_timeStep != value)
                {
                    this.m_timeStep = value;
                    this.IsUpdated = true;
                }
            }
        }

        /// <summary>
        /// The value holds only until the next row change recomputes it.
        /// </summary>
        public double TimeDuration
        {
            get
            {
                return this.m_timeDuration;
            }
            set
            {
                if (this.m_timeDuration != value)
                {
                    this.m_timeDuration = value;
                    this.IsUpdated = true;
                }
            }
        }

        public int OID { get; set; }

        public string ID
        {
            get
            {
                return this.m_id;
            }
            set
            {
                if (this.m_id != value)
                {
                    this.m_id = value;
                    this.m_isUpdated = true;
                }
            }
        }

        public string GUID
        {
            get
            {
                return this.m_guid;
            }
            set
            {
                if (this.m_guid != value)
                {
                    this.m_guid = value;
                    this.m_isUpdated = true;
                }
            }
        }

        /// <summary>
        /// The getter dereferences TypeObject without a null check, while the setter skips the
        /// change when it is null. After changing the ID, the setter recomputes the duration.
        /// </summary>
        public virtual short Type
        {
            get
            {
                return this.TypeObject.ID;
            }
            set
            {
                if ((this.m_typeObject != null) && (this.m_typeObject.ID != value))
                {
                    this.m_typeObject.ID = value;
                    this.m_isUpdated = true;
                    this.RecalculateDuration();
                }
            }
        }

        public IFOGSpecificObjectType TypeObject
        {
            get
            {
                return this.m_typeObject;
            }
        }
    }
}
