/*
 * Enumerable set of topology errors with single and bulk add, remove and clear, and a HasErrors
 * flag.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFogTopologyErrors : IEnumerable<IFogTopologyError>
    {
        void Add(IFogTopologyError topologyError);
        void Add(IEnumerable<IFogTopologyError> topologyErrors);
        void Remove(IFogTopologyError topologyError);
        void Clear();
        bool HasErrors { get; }
    }
}
