using System;

namespace CalveNia.HE7Flooding2D
{
    /// <summary>
    /// An outside program started by the plug-in, as the process window sees it. The events are
    /// raised on a worker thread.
    /// </summary>
    public interface IProcessStarter
    {
        /// <summary>Identifies the run while the process window shows it (the process id).</summary>
        int Id { get; }

        /// <summary>Name shown to the user.</summary>
        string Name { get; }

        /// <summary>Ends the program at once.</summary>
        void Kill();

        event Action<ProgressEventArgs> ProgressChanged;

        /// <summary>Raised last, once the program has ended.</summary>
        event Action<MessageEventArgs> Exited;

        event Action<MessageEventArgs> ErrorOccured;

        /// <summary>Raised once per run, with Type SUCCESS when the program reported success.</summary>
        event Action<MessageEventArgs> Finished;

        /// <summary>Points and lines the program reports.</summary>
        event Action<GisEventArgs> GisData;
    }
}
