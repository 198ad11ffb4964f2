using System;

namespace FOG.Interfaces
{
    /// <summary>
    /// The session of a logged on user; disposing it disposes its workflow.
    /// </summary>
    public interface IFogApplicationSession : IDisposable
    {
        IFogExtension Extension { get; }

        IFogApplicationWorkflow ApplicationWorkflow { get; }
    }
}
