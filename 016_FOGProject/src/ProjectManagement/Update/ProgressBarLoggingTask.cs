using FOG.Interfaces;

namespace FOG.Project.ProjectManagement.Update
{
    /// <summary>
    /// Evaluate a set of tasks with a progress bar
    /// </summary>
    public abstract class ProgressBarLoggingTask
    {
        public IFogProgressBar ProgressBar { get; set; }
        public IEventLog Log { get; set; }

        /// <summary>
        /// Falls back to a SimpleEventLog so subclasses can log without a null check.
        /// </summary>
        protected void InitializeLogByDefaultIfNull()
        {
            if (Log == null) Log = new SimpleEventLog();
        }
    }
}
