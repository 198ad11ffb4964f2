namespace FOG.Interfaces
{
    /// <summary>
    /// Interface for setting initial object values
    /// after creating but before showing for editing
    /// </summary>
    public interface IFogObjectInitialize
    {
        /// <summary>
        /// Updates external data that belongs to something other than the parent object.
        /// </summary>
        void UpdateExternalDataOwnedByNotParent();
    }
}
