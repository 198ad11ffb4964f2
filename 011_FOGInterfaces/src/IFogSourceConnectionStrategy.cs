namespace FOG.Interfaces
{
    /// <summary>
    /// How a source areas engine keeps the connections between its areas and the connection points.
    /// </summary>
    public interface IFogSourceConnectionStrategy
    {
        IFogConnectionRowDataset ConnectionRowDataset { get; }

        /// <summary>
        /// Removes the connections of the deleted sources.
        /// </summary>
        void OnSourcesDeleted(IFOGGroupObjectNamesList deletedNames);

        void DeleteConnectionPointConnectionsIfAny(IFOGGroupObjectNamesList names);
    }
}
