/*
 * Serves result values stored in advance for each feature id, each either constant over time or
 * given per time step. Each AddFeatureResults overload builds a fresh storage for the id,
 * replacing any earlier one, and then revalidates the layer. Draw reads the values through
 * TryGetCurrentValue at the layer's current time step. CalculateFrequencies counts every stored
 * value of every id.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;
using System.Runtime.InteropServices;

namespace FOG.Common
{
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Common.DynamicResultLayer")]
    [Guid("15960AC9-B06C-419a-B926-9FD1EF6FA8C7")]
    [ComVisible(true)]
    public class DynamicPresetDataResultLayer : BaseDynamicResultLayer, IPresetDataDynamicResultLayer
    {
        /// <summary>
        /// Maps a feature id, matched exactly as read from the id field, to its time-indexed
        /// values.
        /// </summary>
        private readonly IDictionary<string, DataStorageByTime> m_timeDataById = new Dictionary<string, DataStorageByTime>();


        public void AddFeatureResults(string id, IDictionary<long, object> valuesByTimeStep)
        {
            var dataStorage = DataStorageByTime.MakeVariableDataStorage();
            foreach (KeyValuePair<long, object> individualTimeData in valuesByTimeStep)
            {
                dataStorage[individualTimeData.Key] = individualTimeData.Value;
            }

            m_timeDataById[id] = dataStorage;

            this.ValidateLayer();
        }

        /// <summary>
        /// Integer time steps are widened to long keys, so step 3 given here is found when
        /// CurrentDataTimeStep is 3.
        /// </summary>
        public void AddFeatureResults(string id, IDictionary<int, string> valuesByTimeStep)
        {
            var dataStorage = DataStorageByTime.MakeVariableDataStorage();
            foreach (KeyValuePair<int, string> individualTimeData in valuesByTimeStep)
            {
                dataStorage[individualTimeData.Key] = individualTimeData.Value;
            }

            m_timeDataById[id] = dataStorage;

            this.ValidateLayer();
        }

        public void AddFeatureResults(string id, IDictionary<int, float> valuesByTimeStep)
        {
            var dataStorage = DataStorageByTime.MakeVariableDataStorage();
            foreach (KeyValuePair<int, float> individualTimeData in valuesByTimeStep)
            {
                dataStorage[individualTimeData.Key] = individualTimeData.Value;
            }

            m_timeDataById[id] = dataStorage;

            this.ValidateLayer();
        }

        public void AddFeatureResults(string id, IDictionary<long, float> valuesByTimeStep)
        {
            var dataStorage = DataStorageByTime.MakeVariableDataStorage();
            foreach (KeyValuePair<long, float> individualTimeData in valuesByTimeStep)
            {
                dataStorage[individualTimeData.Key] = individualTimeData.Value;
            }

            m_timeDataById[id] = dataStorage;

            this.ValidateLayer();
        }

        /// <summary>
        /// The constant overloads answer every time step with one value, so the feature looks the
        /// same at any moment.
        /// </summary>
        public void AddFeatureResults(string id, object valueForAllTimeSteps)
        {
            var dataStorage = DataStorageByTime.MakeConstantDataStorage();
            dataStorage.SetValue(valueForAllTimeSteps);

            m_timeDataById[id] = dataStorage;

            this.ValidateLayer();
        }

        public void AddFeatureResults(string id, float valueForAllTimeSteps)
        {
            var dataStorage = DataStorageByTime.MakeConstantDataStorage();
            dataStorage.SetValue(valueForAllTimeSteps);

            m_timeDataById[id] = dataStorage;

            this.ValidateLayer();
        }

        public void AddFeatureResults(string id, string valueForAllTimeSteps)
        {
            var dataStorage = DataStorageByTime.MakeConstantDataStorage();
            dataStorage.SetValue(valueForAllTimeSteps);

            m_timeDataById[id] = dataStorage;

            this.ValidateLayer();
        }

        protected override void ValidateLayer()
        {
            base.ValidateLayer();
            // At least one feature's results must have been added before Draw does anything.
            m_isLayerValid = m_isLayerValid && this.m_timeDataById.Count > 0;
        }

        /// <summary>
        /// A missing id or, for per-step data, a missing time step gives false and Draw skips the
        /// feature; after a hit, ValueConverter is applied to values of any type.
        /// </summary>
        protected override bool TryGetCurrentValue(string id, long currentTimeStep, out object value)
        {
            value = null;
            DataStorageByTime timeDependantValues;
            if (false == this.m_timeDataById.TryGetValue(id, out timeDependantValues))
            {
                return false;
            }

            if (false == timeDependantValues.TryGetValue(currentTimeStep, out value))
            {
                return false;
            }

            if (null != this.ValueConverter)
            {
                value = this.ValueConverter.ConvertValue(value);
            }
            return true;
        }

        public override void CalculateFrequencies(out double[] values, out long[] frequencies)
        {
            // Values are rounded to the histogram's default two decimals and made positive when
            // TreatResultsAsAbsolute is set. They are counted before ValueConverter is applied,
            // and a new histogram is built on every call.
            var hystogram = new DynamicResultHystogram { AsAbsolute = TreatResultsAsAbsolute };
            foreach (DataStorageByTime timeDept in m_timeDataById.Values)
            {
                timeDept.AddFriquenciesToHystogram(hystogram);
            }

            hystogram.GetHystogramValues(out values, out frequencies);
        }
    }
}
