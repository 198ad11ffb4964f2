/*
 * Serves result values for the current moment only, keyed by feature id, ignoring the time step,
 * from one of three dictionaries supplied from outside. The base layer's Draw calls
 * TryGetCurrentValue for each feature. The histogram either comes preset through
 * SetCommonHystogram or is counted from the numeric values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using FOG.Interfaces;

namespace FOG.Common
{
    [Guid("15B2572A-292C-447d-A8E5-821EEB60E0EA")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Common.DynamicLiveLinkResultLayer")]
    [ComVisible(true)]
    public class DynamicLiveLinkResultLayer : BaseDynamicResultLayer, ILiveLinkDynamicResultLayer
    {
        #region Поля

        private double[] m_hystogramValues;
        private long[] m_hystogramFrequencies;
        private IDictionary<string, object> m_timeStepValues;
        private IDictionary<string, string> m_timeStepStringValues;
        private IDictionary<string, float> m_timeStepNumericValues;

        #endregion

        public IDictionary<string, object> TimeStepValues
        {
            get
            {
                return m_timeStepValues;
            }
            set
            {
                m_timeStepValues = value;
                ValidateLayer();
            }
        }
        public IDictionary<string, string> TimeStepStringValues
        {
            get
            {
                return m_timeStepStringValues;
            }
            set
            {
                m_timeStepStringValues = value;
                ValidateLayer();
            }
        }
        public IDictionary<string, float> TimeStepNumericValues
        {
            get
            {
                return m_timeStepNumericValues;
            }
            set
            {
                m_timeStepNumericValues = value;
                ValidateLayer();
            }
        }

        /// <summary>
        /// Non-null frequencies make CalculateFrequencies return these arrays unchanged instead of
        /// counting.
        /// </summary>
        public void SetCommonHystogram(double[] values, long[] frequencies)
        {
            m_hystogramValues = values;
            m_hystogramFrequencies = frequencies;
        }

        protected override void ValidateLayer()
        {
            base.ValidateLayer();
            // Any one of the three dictionaries suffices, on top of the base checks.
            m_isLayerValid = m_isLayerValid && (this.TimeStepStringValues != null || this.TimeStepNumericValues != null || this.TimeStepValues != null);
        }

        /// <summary>
        /// Only the first non-null dictionary is searched, in the order numeric, string, object. If
        /// the numeric dictionary is set but lacks the id, the others are not tried and the lookup
        /// fails. ValueConverter is applied to numeric values only.
        /// </summary>
        protected override bool TryGetCurrentValue(string id, long currentTimeStep, out object value)
        {
            if (this.TimeStepNumericValues != null)
            {
                float numValue;
                if (this.TimeStepNumericValues.TryGetValue(id, out numValue))
                {
                    if (this.ValueConverter == null)
                    {
                        value = numValue;
                    }
                    else
                    {
                        value = this.ValueConverter.ConvertValue(numValue);
                    }

                    return true;
                }
            }
            else if (this.TimeStepStringValues != null)
            {
                string strValue;
                if (this.TimeStepStringValues.TryGetValue(id, out strValue))
                {
                    value = strValue;
                    return true;
                }
            }
            else if (this.TimeStepValues != null)
            {
                if (this.TimeStepValues.TryGetValue(id, out value))
                {
                    return true;
                }
            }

            value = null;
            return false;
        }

        public override void CalculateFrequencies(out double[] values, out long[] frequencies)
        {
            // Only numeric results can form a histogram; without them the call throws.
            if (this.TimeStepNumericValues == null)
            {
                throw new NotImplementedException();
            }

            if (m_hystogramFrequencies != null)
            {
                values = m_hystogramValues;
                frequencies = m_hystogramFrequencies;
                return;
            }

            // Exact values are counted without rounding and sorted ascending. Example: a=2, b=-2,
            // c=2 gives values [-2, 2] with frequencies [1, 2], or [2] with [3] when
            // TreatResultsAsAbsolute is set.
            var hystogram = new SortedDictionary<double, long>();
            foreach (KeyValuePair<string, float> value in this.TimeStepNumericValues)
            {
                double doubleValue = Convert.ToDouble(value.Value);
                doubleValue = this.TreatResultsAsAbsolute ? Math.Abs(doubleValue) : doubleValue;

                long frequency;
                if (false == hystogram.TryGetValue(doubleValue, out frequency))
                {
                    frequency = 0;
                }

                hystogram[doubleValue] = frequency + 1;
            }

            values = new double[hystogram.Count];
            hystogram.Keys.CopyTo(values, 0);

            frequencies = new long[hystogram.Count];
            hystogram.Values.CopyTo(frequencies, 0);
        }
    }
}
