namespace FOG.Interfaces
{
    /// <summary>
    /// Gives the IDs of the parts an area is split into, derived from the original ID.
    /// </summary>
    public interface IFogSplitNamingStrategy
    {
        /// <summary>
        /// Reads the IDs already used in the element, so generated IDs stay unique.
        /// </summary>
        void InitializeWithExistingIds(IFogElement element);

        void ResetGenerator(string originalId);

        string GetIdForSplittingResult();

        /// <summary>
        /// As GetIdForSplittingResult, and records the ID as used.
        /// </summary>
        string GetAndRegisterNewIdForSplittingResult();
    }
}
