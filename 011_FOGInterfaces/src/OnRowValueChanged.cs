/*
 * Handler signature that passes the row, the value index and the previous value.
 */
using System;

namespace FOG.Interfaces
{
    public delegate void OnRowValueChanged(IFogRow sender, Int32 valueIndex, Object previousValue);
}
