/*
 * An enumerable collection of visualizable special objects that can add, clear and count items but
 * has no call to remove a single one.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFogVisualizableSpecialObjectCollection : IEnumerable<IFogVisualizableSpecialObject>
    {
        void Add(IFogVisualizableSpecialObject visualizableObject);
        void Clear();
        int Count { get; }
    }
}
