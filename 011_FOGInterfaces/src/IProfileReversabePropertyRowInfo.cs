/*
 * Reports whether a property row can be reversed.
 */
using System;

namespace FOG.Interfaces
{
    public interface IProfileReversabePropertyRowInfo
    {
        Boolean IsReversible { get; }
    }
}
