using System;

namespace FOG.Interfaces
{
    /// <summary>
    /// Workflow of a session: the application-level triggers; disposing it disposes them.
    /// </summary>
    public interface IFogApplicationWorkflow : IDisposable
    {
        IFogApplicationTrigger[] Triggers { get; }
    }
}
