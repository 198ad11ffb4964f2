/*
 * Declares a time-curve result element whose values are exposed as a list, by indexer and by
 * GetElement, plus Clear.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFOGTimeCurveResultElement
    {
        IList<IFOGBaseResultValue> Items { get; }

        IFOGBaseResultValue this[int index] { get; }

        IFOGBaseResultValue GetElement(int index);

        int Count { get; }

        bool Clear();
    }
}
