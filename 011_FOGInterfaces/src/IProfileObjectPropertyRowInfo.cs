/*
 * Row info that names an element, its fields and a separator string for a profile table.
 */
using System;

namespace FOG.Interfaces
{
    public interface IProfileObjectPropertyRowInfo : IProfileTableRowInfo
    {
        String ElementName { get; }
        String[] FieldNames { get; }
        String Separator { get; }
    }
}
