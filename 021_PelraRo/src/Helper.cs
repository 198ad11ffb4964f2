using System;

namespace PelraRo
{
    /// <summary>
    /// Checks shared by the rainfall series editor and the design-storm wizard.
    /// </summary>
    public static class Helper
    {
        /// <summary>Line break used in composed messages.</summary>
        public static readonly string ENDL = Environment.NewLine;

        /// <summary>
        /// True when the time lies on the grid of the interval width: whole minutes, and the minutes
        /// since midnight are a whole multiple of the width (e.g. 10:15 fits 5 and 15, not 10).
        /// A width of zero or less never fits.
        /// </summary>
        public static bool CheckRegenbegin(DateTime begin, int intervall)
        {
            if (intervall <= 0)
            {
                return false;
            }
            if (begin.Second != 0 || begin.Millisecond != 0)
            {
                return false;
            }
            int minutes = begin.Hour * 60 + begin.Minute;
            return minutes % intervall == 0;
        }

        /// <summary>
        /// True when the period from begin to end is a whole number of intervals.
        /// </summary>
        public static bool CheckRegendauer(DateTime begin, DateTime end, int intervall)
        {
            if (intervall <= 0)
            {
                return false;
            }
            double minutes = (end - begin).TotalMinutes;
            return minutes > 0 && Math.Abs(minutes - Math.Round(minutes)) < 1e-9 && ((long)Math.Round(minutes)) % intervall == 0;
        }
    }
}
