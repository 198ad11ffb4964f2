/*
 * Counts numbers into bins rounded to Precision decimal places and returns the bins as parallel
 * arrays of values and counts, sorted ascending. It also tracks the unrounded minimum and maximum,
 * so GetHystogramValues can add edge bins that cover them.
 */
using System;
using System.Collections.Generic;

namespace FOG.Common
{
    public class DynamicResultHystogram
    {
        private readonly SortedList<double, long> m_internalHystogram = new SortedList<double, long>();
        private double[] m_values;
        private long[] m_frequencies;

        private double m_maxValue = double.MinValue;
        private double m_minValue = double.MaxValue;

        public DynamicResultHystogram()
        {
            Precision = 2;
            AsAbsolute = false;
        }

        public int Precision { get; set; }

        public bool AsAbsolute { get; set; }

        /// <summary>
        /// With AsAbsolute the sign is dropped first. The minimum and maximum are tracked before
        /// rounding, and a negative Precision skips rounding. Math.Round rounds halves to even, so
        /// 0.125 becomes 0.12.
        /// </summary>
        public void AddValue(double currentValue)
        {
            currentValue = AsAbsolute ? Math.Abs(currentValue) : currentValue;
            if (currentValue > m_maxValue)
            {
                m_maxValue = currentValue;
            }

            if (currentValue < m_minValue)
            {
                m_minValue = currentValue;
            }

            if (Precision >= 0)
            {
                currentValue = Math.Round(currentValue, Precision);
            }

            AddValueToHystogramUnchanged(currentValue);
        }

        private void AddValueToHystogramUnchanged(double currentValue)
        {
            long frequency;
            if (!m_internalHystogram.TryGetValue(currentValue, out frequency))
            {
                frequency = 0;
            }
            m_internalHystogram[currentValue] = frequency + 1;
        }

        /// <summary>
        /// The arrays are built once and cached; values added afterwards are not reflected until
        /// Clear is called.
        /// </summary>
        public void GetHystogramValues(out double[] values, out long[] frequencies)
        {
            if (m_frequencies == null || m_values == null)
            {
                MakeSureMaxAndMinAreWithinHystogram();

                m_values = new double[m_internalHystogram.Count];
                m_internalHystogram.Keys.CopyTo(m_values, 0);

                m_frequencies = new long[m_internalHystogram.Count];
                m_internalHystogram.Values.CopyTo(m_frequencies, 0);
            }

            values = m_values;
            frequencies = m_frequencies;
        }

        /// <summary>
        /// When rounding moved the lowest bin above the true minimum, a bin one step below it is
        /// added with count 1, and likewise above the maximum. Example: Precision 2 and the single
        /// value 1.236 give bin 1.24, which lies above 1.236. A bin at about 1.23 is added, and the
        /// result is values [1.23, 1.24] with counts [1, 1].
        /// </summary>
        private void MakeSureMaxAndMinAreWithinHystogram()
        {
            var mainRoundedValues = m_internalHystogram.Keys; //each of these values are rounded, except min and max
            if (HystogramHasAnyValues(mainRoundedValues) && Precision >= 0)
            {
                double minimumDifference = Math.Pow(0.1, Precision);
                if (mainRoundedValues[0] > m_minValue)
                {
                    AddValueToHystogramUnchanged(Math.Round(m_minValue, Precision) - minimumDifference);
                }
                if (mainRoundedValues[mainRoundedValues.Count - 1] < m_maxValue)
                {
                    AddValueToHystogramUnchanged(Math.Round(m_maxValue, Precision) + minimumDifference);
                }
            }
        }

        /// <summary>
        /// False until AddValue has run at least once, since the bounds start at their opposite
        /// extremes.
        /// </summary>
        private bool HystogramHasAnyValues(IList<double> mainRoundedValues)
        {
            return m_maxValue != double.MinValue && m_maxValue != double.MaxValue && mainRoundedValues.Count > 0;
        }

        public void Clear()
        {
            m_internalHystogram.Clear();
            m_values = null;
            m_frequencies = null;
        }
    }
}
