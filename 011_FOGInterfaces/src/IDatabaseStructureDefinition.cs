/*
 * Top of a three-level structure: elements, their field sets, then fields.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IDatabaseStructureDefinition
    {
        IEnumerable<IDatabaseStructureElementDefinition> Elements { get; }
    }
}
