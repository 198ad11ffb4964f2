namespace FOG.License
{
    /// <summary>
    /// Task execution result interface.
    /// </summary>
    public interface ITaskResult
    {
        /// <summary>
        /// IsSuccessful gives the outcome; Message holds the text to show the user for it.
        /// </summary>
        bool IsSuccessful { get; }
        string Message { get; }
    }
}
