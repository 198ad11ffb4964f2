using System;

namespace FOG.Interfaces
{
    /// <summary>
    /// A drawing state change that lasts until the token is disposed.
    /// </summary>
    public interface IOperationToken : IDisposable
    {
    }
}
