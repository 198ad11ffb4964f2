using System;

namespace CalveNia.HE7Flooding2D
{
    /// <summary>
    /// Progress of a started program, in percent.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(int id, int progress)
        {
            Id = id;
            Progress = progress;
        }

        public int Id { get; private set; }

        public int Progress { get; private set; }
    }
}
