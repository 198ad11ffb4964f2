/*
 * Builds a frequency table of numeric values rounded to a set number of decimals. AddValue tracks
 * the raw minimum and maximum, rounds the value, and counts it under its rounded key in a sorted
 * list. GetHystogramValues then adds padding bins where rounding pulled the extremes inward, and
 * copies keys and counts into arrays in ascending key order. Clear empties the table and the
 * cached arrays.
 */
namespace FOG.Project.Customization {
    using System;
    using System.Collections.Generic;

    public class DynamicResultHystogram {
        #region Fields
        /// <summary>
        /// These arrays are cached by the first GetHystogramValues call and returned as they are
        /// until Clear resets them, so values added in between do not appear in them.
        /// </summary>
        private double[] m_values;
        private long[] m_frequencies;
        private readonly SortedList<double, long> m_internalHystogram = new SortedList<double, long>();

        /// <summary>
        /// The two fields start at opposite extremes so the first added value becomes both the
        /// maximum and the minimum.
        /// </summary>
        private double m_maxValue = double.MinValue;
        private double m_minValue = double.MaxValue;
        #endregion

        #region Constructors
        public DynamicResultHystogram() {
            this.Precision = 2;
            this.AsAbsolute = false;
        }
        #endregion

        #region Properties
        public int Precision { get; set; }

        public bool AsAbsolute { get; set; }
        #endregion

        #region Public methods
        public void AddValue(double currentValue) {
            // With AsAbsolute, -3.5 is counted as 3.5 and is also tracked as 3.5 for the extremes.
            currentValue = this.AsAbsolute ? Math.Abs(currentValue) : currentValue;
            if (currentValue > this.m_maxValue) {
                this.m_maxValue = currentValue;
            }
            if (currentValue < this.m_minValue) {
                this.m_minValue = currentValue;
            }
            // A negative Precision skips rounding, since Math.Round rejects negative digit counts,
            // so every distinct value gets its own bin and no padding is added later.
            if (this.Precision >= 0) {
                currentValue = Math.Round(currentValue, this.Precision);
            }
            this.AddValueToHystogramUnchanged(currentValue);
        }

        private void AddValueToHystogramUnchanged(double currentValue) {
            long currentFrequency;
            if (!this.m_internalHystogram.TryGetValue(currentValue, out currentFrequency)) {
                currentFrequency = 0;
            }
            this.m_internalHystogram[currentValue] = currentFrequency + 1;
        }

        public void GetHystogramValues(out double[] values, out long[] frequencies) {
            if (this.m_frequencies == null || this.m_values == null) {
                MakeSureMaxAndMinAreWithinHystogram();

                m_values = new double[m_internalHystogram.Count];
                m_internalHystogram.Keys.CopyTo(m_values, 0);
                m_frequencies = new long[m_internalHystogram.Count];
                m_internalHystogram.Values.CopyTo(m_frequencies, 0);
            }
            values = this.m_values;
            frequencies = this.m_frequencies;
        }

        private void MakeSureMaxAndMinAreWithinHystogram() {
            var mainRoundedValues = this.m_internalHystogram.Keys;
            if (HystogramHasAnyValues(mainRoundedValues) && this.Precision >= 0) {
                var lowestNonZeroValue = Math.Pow(0.1, this.Precision);
                // Example with Precision 2: adding 1.236 gives key 1.24, which is above the raw
                // minimum 1.236. A bin at 1.24 - 0.01 = 1.23 with count 1 is therefore added so
                // the range reaches the minimum. The maximum side works the same way upward.
                if (mainRoundedValues[0] > this.m_minValue) {
                    AddValueToHystogramUnchanged(Math.Round(this.m_minValue, this.Precision) - lowestNonZeroValue);
                }
                if (mainRoundedValues[mainRoundedValues.Count - 1] < this.m_maxValue) {
                    AddValueToHystogramUnchanged(Math.Round(this.m_maxValue, this.Precision) + lowestNonZeroValue);
                }
            }
        }

        /// <summary>
        /// True once at least one value has changed the maximum and the table holds keys.
        /// </summary>
        private bool HystogramHasAnyValues(IList<double> mainRoundedValues) {
            return this.m_maxValue != double.MinValue && this.m_maxValue != double.MaxValue && mainRoundedValues.Count > 0;
        }

        public void Clear() {
            this.m_internalHystogram.Clear();
            this.m_values = null;
            this.m_frequencies = null;
        }
        #endregion
    }
}
