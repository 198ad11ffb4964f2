using System;

namespace FOG.Interfaces
{
    /// <summary>
    /// Interface for retrieving connection information
    /// </summary>
    public interface IFogConnectionRowDataset
    {
        /// <summary>
        /// Reads requested rows.
        /// </summary>
        /// <param name="query">WHERE clause to specify what connection rows to return. If not specified
        /// all connections will be returned.</param>
        /// <returns>Collection of fetched connection rows.</returns>
        IFogConnectionTableRowCollection GetConnectionTableRows(string query);

        /// <summary>
        /// Updates connection rows matching with the specified where clause.
        /// Source rows should not be null.
        /// </summary>
        /// <param name="rows">Connection rows collection to be set in database.</param>
        /// <param name="query">WHERE clause to specify what connection rows to update</param>
        void SetConnectionTableRows(IFogConnectionTableRowCollection rows, string query);

        /// <summary>
        /// Creates an empty collection of connections
        /// </summary>
        /// <returns></returns>
        IFogConnectionTableRowCollection CreateNewRowCollection();

        /// <summary>
        /// The edit-session members are marked obsolete.
        /// </summary>
        [Obsolete("USE DISTANCE MATRIX")]
        IFogConnectionRowEditingSession EditConnections(string query);

        [Obsolete("USE DISTANCE MATRIX")]
        IFogConnectionRowEditingSession EditAllConnections();

        [Obsolete("USE DISTANCE MATRIX")]
        IFogConnectionRowEditingSession CreateNewConnections();
    }
}
