/*
 * Field definitions of an element plus the internal name of its id field.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IDatabaseStructureFieldSetDefinition
    {
        string IdFieldInternalName { get; }

        IEnumerable<IDatabaseStructureFieldDefinition> Fields { get; }
    }
}
