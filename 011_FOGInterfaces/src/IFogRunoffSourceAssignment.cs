namespace FOG.Interfaces
{
    /// <summary>
    /// One link between a runoff source (by element name and ID) and an inlet (connection point).
    /// </summary>
    public interface IFogRunoffSourceAssignment : ITracksStatus, IPocoParameterBuffer
    {
        string SourceId { get; set; }

        string SourceElementName { get; set; }

        string InletId { get; set; }

        bool IsAssigned { get; set; }

        bool IsLocked { get; set; }

        /// <summary>
        /// True when inlet ID, source element name and source ID are all given.
        /// </summary>
        bool IsValidAssignment { get; }
    }
}
