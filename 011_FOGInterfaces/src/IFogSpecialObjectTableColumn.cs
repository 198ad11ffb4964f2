/*
 * Describes one column of a special object table: name, caption, units, a read-only flag and the
 * value type, with TryParse turning cell text into a value of that column.
 */
using System;

namespace FOG.Interfaces
{
    public interface IFogSpecialObjectTableColumn
    {
        string Name { get; }
        string Caption { get; }
        string Units { get; }

        bool IsReadOnly { get; }

        Type ValueType { get; }

        bool TryParse(string cellValue, out object parsedValue);
    }
}
