/*
 * Exposes result values as a sorted dictionary from integer keys to doubles, so enumeration runs
 * in ascending key order.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFOGTimeSetResultContent
    {
        SortedDictionary<int, double> Items { get; }
    }
}
