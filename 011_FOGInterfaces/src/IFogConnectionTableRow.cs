namespace FOG.Interfaces
{
    /// <summary>
    /// One connection between a catchment (top) and a connection point (bottom).
    /// </summary>
    public interface IFogConnectionTableRow
    {
        bool Assigned { get; set; }

        /// <summary>
        /// Identifier of top connected object.
        /// </summary>
        string CatchmentID { get; set; }

        /// <summary>
        /// Changed is read-only; call SetChanged to mark the row as changed.
        /// </summary>
        bool Changed { get; }

        void SetChanged();

        /// <summary>
        /// Identifier of bottom connected object.
        /// </summary>
        string ConnectionPointID { get; set; }

        bool Created { get; set; }

        /// <summary>
        /// Locked rows are left alone by the break operations that only touch unlocked rows.
        /// </summary>
        bool Locked { get; set; }

        int OID { get; set; }
    }
}
