/*
 * Flags for which rows a row depends on; Self and PreceedingRows combine to 3.
 */
using System;

namespace FOG.Interfaces
{
    [Flags]
    public enum RowDependencyScope : short
    {
        None = 0,
        Self = 1,
        PreceedingRows = 2
    }
}
