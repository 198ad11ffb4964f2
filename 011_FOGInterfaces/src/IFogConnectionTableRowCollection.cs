using System;
using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// Connection rows with filter helpers; each Find method returns a new collection.
    /// </summary>
    public interface IFogConnectionTableRowCollection : IEnumerable<IFogConnectionTableRow>
    {
        void Add(IFogConnectionTableRow item);
        void AddRange(IEnumerable<IFogConnectionTableRow> rowCollection);
        int Count { get; }

        IFogConnectionTableRowCollection FindChangedItems();

        IFogConnectionTableRowCollection FindCreatedItems();

        IFogConnectionTableRowCollection FindDeletedItems();

        /// <summary>
        /// Finds ALL rows with specified runoff area ID.
        /// If search is expected to be frequent - generate index for that.
        /// </summary>
        /// <param name="runoffAreaId"></param>
        /// <returns></returns>
        IFogConnectionTableRowCollection FindItemsByRunoffAreaID(string runoffAreaId);

        /// <summary>
        /// Finds ALL rows with specified connection point ID.
        /// If search is expected to be frequent - generate index for that.
        /// </summary>
        /// <param name="connectionPointID"></param>
        /// <returns></returns>
        IFogConnectionTableRowCollection FindItemsByConnectionPointID(string connectionPointID);

        /// <summary>
        /// Reads a row by position.
        /// </summary>
        IFogConnectionTableRow this[int index] { get; }

        /// <summary>
        /// Constructs index that will accelerate the following operations:
        ///   a) Adding rows
        ///   b) Deleting rows
        ///   c) Finding row by property (with HasConnectionPoint
        ///                                    and RemoveConnectionsByConnectionPoint)
        /// </summary>
        /// <param name="approximateRequestCount"></param>
        /// <returns></returns>
        IConnectionTableIndexForConnectionPoint ConstructIndexForConnectionPoint(int approximateRequestCount);

        /// <summary>
        /// Constructs index that will accelerate the following operations:
        ///   a) Adding rows
        ///   b) Deleting rows
        ///   c) Finding row by property
        /// </summary>
        /// <param name="approximateRequestCount"></param>
        /// <returns></returns>
        IConnectionTableIndexForRunoffSource ConstructIndexForRunoffSource(int approximateRequestCount);

        /// <summary>
        /// Unassigns and marks all connections unlocked.
        /// </summary>
        /// <returns></returns>
        [Obsolete("USE DISTANCE MATRIX")]
        IEnumerable<IFogConnectionTableRow> BreakUnlockedConnections();

        /// <summary>
        /// Unassigns and unlocks all connections.
        /// </summary>
        /// <returns></returns>
        [Obsolete("USE DISTANCE MATRIX")]
        IEnumerable<IFogConnectionTableRow> BreakAllConnections();

        /// <summary>
        /// Unassigns and marks all connections unlocked, that are matched to input condition.
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        [Obsolete("USE DISTANCE MATRIX")]
        IEnumerable<IFogConnectionTableRow> BreakUnlockedConnectionsWhere(Predicate<IFogConnectionTableRow> condition);

        /// <summary>
        /// Unassigns and unmarks all connections, that are matched to input condition.
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        [Obsolete("USE DISTANCE MATRIX")]
        IEnumerable<IFogConnectionTableRow> BreakAllConnectionsWhere(Predicate<IFogConnectionTableRow> condition);
    }
}
