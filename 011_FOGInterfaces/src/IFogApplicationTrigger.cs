using System;

namespace FOG.Interfaces
{
    /// <summary>
    /// An application-level trigger a project type adds for the time of a session.
    /// </summary>
    public interface IFogApplicationTrigger : IDisposable
    {
    }
}
