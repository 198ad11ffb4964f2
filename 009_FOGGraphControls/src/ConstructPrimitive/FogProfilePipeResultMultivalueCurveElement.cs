/*
 * Profile curve that keeps several results per pipe, each placed at a distance along that pipe.
 * Every AddResultValue overload records the distance in m_distances under the feature name, then
 * adds a FOGPipeResultMultiAddress with the matching content through the inherited
 * AddBaseResultValue, so the distance lists and Items grow together. The string indexer walks the
 * recorded distances in insertion order and fetches each result with GetResultValue. Clear has to
 * empty both stores, so the override empties the distance lists and then calls the base.
 */
using System.Collections.Generic;
using FOG.Interfaces;


namespace FOG.GraphControls.ConstructPrimitive
{
    /// <summary>
    /// Внутричасовые значения по линии
    /// </summary>
    class FogProfilePipeResultMultivalueCurveElement : FogProfileResultCurveElement, IFOGPipeMultivalueCurveResultElement
    {
        #region Ctor

        public FogProfilePipeResultMultivalueCurveElement(string name)
            : base(name)
        {
        }

        public FogProfilePipeResultMultivalueCurveElement(string name, string caption)
            : base(name, caption)
        {
        }

        public FogProfilePipeResultMultivalueCurveElement(string name, string caption, string unit)
            : base(name, caption, unit)
        {
        }

        public FogProfilePipeResultMultivalueCurveElement(string name, string caption, string unit, int zOrder)
            : base(name, caption, unit, zOrder)
        {
        }

        #endregion Ctor

        #region Private Members

        /// <summary>
        /// Per-feature list of distances in the order they were added. Duplicates are kept, so
        /// recording 5.0 twice for one pipe gives two entries. It mirrors the addresses stored in
        /// Items and is emptied together with them in Clear.
        /// </summary>
        IDictionary<string, IList<double>> m_distances = new Dictionary<string, IList<double>>();

        #endregion Private Members

        #region IMultivalueCurveResultElement Members

        /// <summary>
        /// Получить результаты по каждой трубе со стороны каждого колодца
        /// Содержит пару &lt;distance, результат&gt; в порядке добавления дистанций
        /// </summary>
        /// <param name="featureName">Имя объекта, например "сеть.кол13-кол14"</param>
        /// <returns></returns>
        public IList<KeyValuePair<double, IFOGBaseResultValue>> this[string featureName]
        {
            get
            {
                IList<KeyValuePair<double, IFOGBaseResultValue>> result = new List<KeyValuePair<double, IFOGBaseResultValue>>();
                // An unknown name gets an empty list, so the indexer returns an empty list, never
                // null.
                var distances = GetDistances(featureName);
                foreach (double d in distances)
                {
                    double distance = d;
                    // A distance recorded twice finds the same result both times, because
                    // GetResultValue stops at the first match.
                    var resultValue = GetResultValue(featureName, distance);
                    result.Add(new KeyValuePair<double, IFOGBaseResultValue>(distance, resultValue));
                }
                return result;
            }
        }

        /// <summary>
        /// Получить результат для пары объект (труба) и дистанция
        /// </summary>
        /// <param name="featureName"></param>
        /// <param name="distance"></param>
        /// <returns></returns>
        public IFOGBaseResultValue GetResultValue(string featureName, double distance)
        {
            IFOGBaseResultValue result = null;
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i].Address is IFOGPipeResultMultiAddress)
                {
                    IFOGPipeResultMultiAddress address = (IFOGPipeResultMultiAddress)Items[i].Address;
                    // Distances are compared with exact double equality, so a lookup works when
                    // the caller passes the same double that was added; 0.1 + 0.2 does not find a
                    // value recorded at 0.3.
                    if (address.FeatureName == featureName && address.CoordinateAlongPipe == distance)
                    {
                        result = Items[i];
                        break;
                    }
                }
            }
            return result;
        }

        public int GetCountForFeature(string featureName)
        {
            // Counts the recorded distances, duplicates included, and returns 0 for an unknown
            // name.
            return m_distances.ContainsKey(featureName) ? m_distances[featureName].Count : 0;
        }

        public IList<double> GetDistances(string featureName)
        {
            // For a known name this returns the stored list itself, so a caller's changes to it
            // alter what the indexer and GetCountForFeature see. An unknown name gets a fresh
            // empty list that is not stored.
            return m_distances.ContainsKey(featureName) ? m_distances[featureName] : new List<double>();
        }

        #endregion

        #region IPipeCurveResultElement Members

        public IFOGBaseResultValue AddResultValue(string featureName, string valueResult, double distance)
        {
            IFOGBaseResultAddress resultAddress = new FOGPipeResultMultiAddress(featureName, distance);
            IFOGBaseResultContent resultValue = new FOGStringResultContent(valueResult);
            // The distance is recorded before the item is added; the indexer needs both the
            // distance and the item to return the value.
            RecordDistance(featureName, distance);
            return AddBaseResultValue(resultAddress, resultValue);
        }

        public IFOGBaseResultValue AddResultValue(string featureName, double valueResult, double distance)
        {
            IFOGBaseResultAddress resultAddress = new FOGPipeResultMultiAddress(featureName, distance);
            IFOGBaseResultContent resultValue = new FOGDoubleResultContent(valueResult);
            RecordDistance(featureName, distance);
            return AddBaseResultValue(resultAddress, resultValue);
        }

        /// <summary>
        /// Empties the distance lists first, then lets the base clear the rest and returns the
        /// base's result.
        /// </summary>
        public override bool Clear()
        {
            m_distances.Clear();
            return base.Clear();
        }

        #endregion

        #region IPipeFillingCurveResultElement Members

        public bool FillPipe
        {
            get;
            set;
        }

        #endregion

        #region Private

        /// <summary>
        /// Creates the list the first time a feature is seen, then appends; there is no
        /// de-duplication or sorting.
        /// </summary>
        void RecordDistance(string featureName, double distance)
        {
            if (!m_distances.ContainsKey(featureName))
            {
                m_distances.Add(featureName, new List<double>());
            }
            m_distances[featureName].Add(distance);
        }

        #endregion
    }
}
