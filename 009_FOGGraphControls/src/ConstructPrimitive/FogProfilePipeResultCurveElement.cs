/*
 * Profile curve that stores results per pipe feature name; a value can be a string, a double or a
 * pair of doubles. Each AddResultValue overload builds a FOGPipeResultAddress from the name and
 * the matching content object, then hands both to the inherited AddBaseResultValue. Lookup by name
 * goes through the indexer to GetResultValue, which scans the inherited Items list.
 */
using FOG.Interfaces;


namespace FOG.GraphControls.ConstructPrimitive
{
    class FogProfilePipeResultCurveElement : FogProfileResultCurveElement, IFOGPipeCurveResultElement
    {
        public FogProfilePipeResultCurveElement(string name)
            : base(name)
        {
        }

        public FogProfilePipeResultCurveElement(string name, string caption)
            : base(name, caption)
        {
        }
        
        public FogProfilePipeResultCurveElement(string name, string caption, string unit)
            : base(name, caption, unit)
        {
        }

        public FogProfilePipeResultCurveElement(string name, string caption, string unit, int zOrder)
            : base(name, caption, unit, zOrder)
        {
        }



        /// <summary>
        /// Text result, stored as a FOGStringResultContent.
        /// </summary>
        public IFOGBaseResultValue AddResultValue(string featureName, string valueResult)
        {
            IFOGBaseResultAddress resultAddress = new FOGPipeResultAddress(featureName);
            IFOGBaseResultContent resultValue = new FOGStringResultContent(valueResult);
            return AddBaseResultValue(resultAddress, resultValue);
        }

        /// <summary>
        /// Single number, stored as a FOGDoubleResultContent.
        /// </summary>
        public IFOGBaseResultValue AddResultValue(string featureName, double valueResult)
        {
            IFOGBaseResultAddress resultAddress = new FOGPipeResultAddress(featureName);
            IFOGBaseResultContent resultValue = new FOGDoubleResultContent(valueResult);
            return AddBaseResultValue(resultAddress, resultValue);
        }

        /// <summary>
        /// Two-number result stored as FromValue and ToValue of a FOGDouble2ResultContent;
        /// arguments (1.2, 0.8) keep 1.2 as FromValue and 0.8 as ToValue.
        /// </summary>
        public IFOGBaseResultValue AddResultValue(string featureName, double value1Result, double value2Result)
        {
            IFOGBaseResultAddress resultAddress = new FOGPipeResultAddress(featureName);
            IFOGBaseResultContent resultValue = new FOGDouble2ResultContent(value1Result, value2Result);
            return AddBaseResultValue(resultAddress, resultValue);
        }

        public IFOGBaseResultValue this[string nameFeature]
        {
            get
            {
                return GetResultValue(nameFeature);
            }
        }

        /// <summary>
        /// Only addresses that are pipe addresses count, and multi-addresses qualify because their
        /// class derives from the pipe address. The first entry with an equal name is returned, and
        /// null means no match.
        /// </summary>
        public IFOGBaseResultValue GetResultValue(string nameFeature)
        {
            IFOGBaseResultValue result = null;
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i].Address is IFOGPipeResultAddress &&
                    ((IFOGPipeResultAddress)Items[i].Address).FeatureName == nameFeature)
                {
                    result = Items[i];
                    break;
                }
            }
            return result;
        }
    }
}
