namespace FOG.Interfaces
{
    /// <summary>
    /// Determines the Subtype used for filtering 
    /// </summary>
    public interface IFogSubtypeDatasetFilter : IFogDatasetFilter
    {
        /// <summary>
        /// Only rows whose SubtypeFieldName holds this value pass.
        /// </summary>
        object SubtypeValue { get; set; }
        string SubtypeFieldName { get; set; }
    }
}
