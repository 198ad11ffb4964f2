/*
 * Holds one feature's result values over time and feeds them into a DynamicResultHystogram. The
 * values are either a single value valid at every time step or a table of values per time step.
 */
using System;
using System.Collections.Generic;

namespace FOG.Common
{
    internal abstract class DataStorageByTime
    {
        public abstract bool TryGetValue(long timeMoment, out object value);
        public abstract void AddFriquenciesToHystogram(DynamicResultHystogram hystogram);

        public static MultiValueDataStorage MakeVariableDataStorage()
        {
            return new MultiValueDataStorage();
        }

        public static ConstantDataStorage MakeConstantDataStorage()
        {
            return new ConstantDataStorage();
        }
    }

    internal class ConstantDataStorage : DataStorageByTime
    {
        private object m_value;

        public void SetValue(object value)
        {
            m_value = value;
        }

        /// <summary>
        /// Every time step succeeds with the same value, which is null if SetValue was never
        /// called.
        /// </summary>
        public override bool TryGetValue(long timeMoment, out object value)
        {
            value = m_value;
            return true;
        }

        public override void AddFriquenciesToHystogram(DynamicResultHystogram hystogram)
        {
            double numValue = Convert.ToDouble(m_value);
            hystogram.AddValue(numValue);
        }
    }

    internal class MultiValueDataStorage : DataStorageByTime
    {
        private Dictionary<long, object> m_values;

        #region Constructors

        public MultiValueDataStorage()
        {
            m_values = new Dictionary<long, object>();
        }

        #endregion Constructors

        #region Indexers

        /// <summary>
        /// The getter throws for a time step that was never stored; the setter overwrites an
        /// existing one.
        /// </summary>
        public object this[long index]
        {
            get
            {
                return m_values[index];
            }
            set
            {
                m_values[index] = value;
            }
        }

        public override bool TryGetValue(long timeMoment, out object value)
        {
            return m_values.TryGetValue(timeMoment, out value);
        }

        /// <summary>
        /// Adds one count per stored time step, so a value repeated over ten steps weighs ten.
        /// </summary>
        public override void AddFriquenciesToHystogram(DynamicResultHystogram hystogram)
        {
            foreach (KeyValuePair<long, object> keyValue in m_values)
            {
                double numValue = Convert.ToDouble(keyValue.Value);
                hystogram.AddValue(numValue);
            }
        }
        #endregion Indexers
    }
}
