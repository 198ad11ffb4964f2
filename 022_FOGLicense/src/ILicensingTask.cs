namespace FOG.License
{
    /// <summary>
    /// Represents a licensing task.
    /// </summary>
    public interface ILicensingTask
    {
        /// <summary>
        /// Validate the "arguments" of the task.
        /// Should throw exceptions on failed validation.
        /// </summary>
        void Validate();

        /// <summary>
        /// Performs the task.
        /// </summary>
        /// <returns>An ITaskResult specifying the result of task execution</returns>
        ITaskResult Perform();

        /// <summary>
        /// Determines if the task maintains dialog opened.
        /// </summary>
        bool KeepsDialogOpened
        {
            // Read-only, so each task decides for itself whether the dialog stays open after
            // Perform returns.
            get;
        }
    }
}
