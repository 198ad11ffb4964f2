/*
 * Profile curve holding one numeric value per manhole feature name. AddResultValue wraps the name
 * in a FOGManholeResultAddress and the number in a FOGDoubleResultContent, then passes both to the
 * inherited AddBaseResultValue. The string indexer and GetResultValue search the inherited Items
 * list for an entry whose manhole address carries that name.
 */
using FOG.Interfaces;


namespace FOG.GraphControls.ConstructPrimitive
{
    class FogProfileManholeResultCurveElement : FogProfileResultCurveElement, IFOGManholeCurveResultElement
    {
        public FogProfileManholeResultCurveElement(string name, string caption, string unit)
            : base(name, caption, unit)
        {
        }

        public FogProfileManholeResultCurveElement(string name, string caption, string unit, int zOrder)
            : base(name, caption, unit, zOrder)
        {
        }

        #region IManholeCurveResultElement Members

        public IFOGBaseResultValue AddResultValue(string featureName, double valueResult)
        {
            IFOGBaseResultAddress resultAddress = new FOGManholeResultAddress(featureName);
            IFOGBaseResultContent resultValue = new FOGDoubleResultContent(valueResult);
            return AddBaseResultValue(resultAddress, resultValue);
        }

        #endregion

        public IFOGBaseResultValue this[string featureName]
        {
            get 
            {
                return GetResultValue(featureName);
            }

        }

        /// <summary>
        /// Linear scan. Entries with other address types are skipped, a repeated name yields the
        /// first matching entry in Items, and an unknown name gives null.
        /// </summary>
        public IFOGBaseResultValue GetResultValue(string nameFeature)
        {
            IFOGBaseResultValue result = null;
            for (int i = 0;i <Items.Count;i++)
            {
                if (Items[i].Address is IFOGManholeResultAddress && ((IFOGManholeResultAddress)Items[i].Address).FeatureName == nameFeature)
                {
                    result = Items[i];
                    break;
                }
            }
            return result;
        }
    }
}
