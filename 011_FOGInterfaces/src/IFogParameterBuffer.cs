/*
 * A row provider that raises a plain EventHandler on change. That signature carries no property
 * name.
 */
using System;

namespace FOG.Interfaces
{
    public interface IFogParameterBuffer:IFogRowProvider
    {
        event EventHandler PropertyChanged;
    }
}
