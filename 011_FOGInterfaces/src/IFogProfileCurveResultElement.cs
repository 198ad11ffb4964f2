/*
 * Result values are reachable through Items, the indexer or GetElement, and Clear returns a bool.
 * GetMinAndMax returns a KeyValuePair of doubles. Values are added from an address and a content.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFogProfileCurveResultElement : IFOGBaseResultElement
    {
        IList<IFOGBaseResultValue> Items { get;}
        IFOGBaseResultValue this[int index] { get; }

        IFOGBaseResultValue GetElement(int index);
        int Count { get; }

        bool Clear();
        KeyValuePair<double, double> GetMinAndMax();

        //in case when there are predefined results universal for all profile
        void SetPredefinedMinAndMax(double min, double max);
        IFOGBaseResultValue AddBaseResultValue(IFOGBaseResultAddress address, IFOGBaseResultContent content);
    }
}
