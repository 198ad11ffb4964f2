namespace FOG.Interfaces
{
    /// <summary>
    /// Keeps the sample projects of a project type.
    /// </summary>
    public interface IExampleDataManager
    {
        /// <summary>
        /// Puts the sample projects back to their installed state.
        /// </summary>
        void ResetExampleData();
    }
}
