/*
 * Pairs a row provider with the exception raised while loading it; both parts are settable.
 */
using System;

namespace FOG.Interfaces
{
    public interface IFogRowProviderLoadingExceptionBinding
    {
        IFogRowProvider Provider { get; set; }
        Exception LoadingException { get; set; }
    }
}
