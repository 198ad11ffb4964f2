/*
 * Holds connection-table rows in memory, tracks their edit state through each row's Assigned,
 * Created and Changed flags, and answers filtered lookups by catchment or by connection point.
 * Each Find method copies the matching rows into a new collection through the overridable
 * CreateInstance, so results keep the concrete collection type. The Break methods clear Assigned
 * on matching rows, which moves them into the set that FindDeletedItems returns. The nested index
 * classes either bucket assigned rows once by key, or, when few requests are expected, fall back
 * to the collection's own linear filters on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Connection
{
    using System.Diagnostics;
    using System.Collections;
    using ESRI.ArcGIS.Geoprocessor;

    /// <summary>
    /// Provides a lightweight implementation of IFogConnectionTableRowCollection
    /// </summary>
    [DebuggerDisplay("Count = {Count}")]
    public class FogConnectionTableRowCollection : IFogConnectionTableRowCollection, IEnumerable<IFogConnectionTableRow>
    {
        public FogConnectionTableRowCollection()
        {
            m_connectionTableRows = new List<IFogConnectionTableRow>();
        }

        /// <summary>
        /// Builds a lookup keyed by ConnectionPointID. The request count only decides whether
        /// buckets are built up front; see PrepareIndexedAccess.
        /// </summary>
        public IConnectionTableIndexForConnectionPoint ConstructIndexForConnectionPoint(int approximateRequestCount)
        {
            var index = new ConnectionPointIndex(this);
            index.PrepareIndexedAccess(approximateRequestCount);
            return index;
        }

        /// <summary>
        /// Works like the connection point index, but is keyed by the row's CatchmentID, the same
        /// field that FindItemsByRunoffAreaID matches.
        /// </summary>
        public IConnectionTableIndexForRunoffSource ConstructIndexForRunoffSource(int approximateRequestCount)
        {
            var index = new RunoffSourcePointIndex(this);
            index.PrepareIndexedAccess(approximateRequestCount);
            return index;
        }

        /// <summary>
        /// A derived collection can override this so that filtered results and index buckets are
        /// created as its own type.
        /// </summary>
        protected virtual IFogConnectionTableRowCollection CreateInstance(IEnumerable<IFogConnectionTableRow> rows)
        {
            var rowCollection = new FogConnectionTableRowCollection();
            rowCollection.m_connectionTableRows.AddRange(rows);
            return rowCollection;
        }

        /// <summary>
        /// Skips null entries, then keeps assigned rows whose CatchmentID equals the given ID by
        /// ordinal string equality. Broken, unassigned rows never match.
        /// </summary>
        public IFogConnectionTableRowCollection FindItemsByRunoffAreaID(string runoffAreaId)
        {
            var filteredCollection = from row in m_connectionTableRows
                                     where row != null && row.Assigned && row.CatchmentID == runoffAreaId
                                     select row;
            return CreateInstance(filteredCollection);
        }

        public IFogConnectionTableRowCollection FindItemsByConnectionPointID(string connectionPointID)
        {
            var filteredCollection = from row in m_connectionTableRows
                                     where row.Assigned && row.ConnectionPointID == connectionPointID
                                     select row;
            return CreateInstance(filteredCollection);
        }

        /// <summary>
        /// Only assigned rows count. A row that is created and then broken appears in
        /// FindDeletedItems instead, so the writer never inserts it.
        /// </summary>
        public IFogConnectionTableRowCollection FindCreatedItems()
        {
            var filteredCollection = from row in m_connectionTableRows
                                     where row.Assigned && row.Created
                                     select row;
            return CreateInstance(filteredCollection);
        }

        /// <summary>
        /// Takes every row with Assigned false, whether it was loaded from the table or created in
        /// memory.
        /// </summary>
        public IFogConnectionTableRowCollection FindDeletedItems()
        {
            var filteredCollection = from row in m_connectionTableRows
                                     where !row.Assigned
                                     select row;
            return CreateInstance(filteredCollection);
        }

        /// <summary>
        /// Excludes created rows, so a new row that is edited afterwards is written once as an
        /// insert and not also as an update.
        /// </summary>
        public IFogConnectionTableRowCollection FindChangedItems()
        {
            var filteredCollection = from row in m_connectionTableRows
                                     where row.Assigned && row.Changed && !row.Created
                                     select row;
            return CreateInstance(filteredCollection);
        }

        public void Add(IFogConnectionTableRow item)
        {
            m_connectionTableRows.Add(item);
        }

        public void AddRange(IEnumerable<IFogConnectionTableRow> rowCollection)
        {
            m_connectionTableRows.AddRange(rowCollection);
        }

        public int Count
        {
            get { return m_connectionTableRows.Count; }
        }

        /// <summary>
        /// Delegates to the list, so an index outside 0 to Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public IFogConnectionTableRow this[int index]
        {
            get { return m_connectionTableRows[index]; }
        }

        public IEnumerator<IFogConnectionTableRow> GetEnumerator()
        {
            return m_connectionTableRows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_connectionTableRows.GetEnumerator();
        }

        public IEnumerable<IFogConnectionTableRow> BreakUnlockedConnections()
        {
            return BreakUnlockedConnectionsWhere(r => true);
        }

        public IEnumerable<IFogConnectionTableRow> BreakAllConnections()
        {
            return BreakAllConnectionsWhere(r => true);
        }

        /// <summary>
        /// Clears Assigned on each unlocked row that the condition accepts, and returns those rows.
        /// Locked rows are never passed to the condition. A row that is already unassigned is
        /// returned again if it matches.
        /// </summary>
        public IEnumerable<IFogConnectionTableRow> BreakUnlockedConnectionsWhere(Predicate<IFogConnectionTableRow> condition)
        {
            if (condition == null) { throw new ArgumentNullException("condition"); }

            List<IFogConnectionTableRow> brokenConnections = new List<IFogConnectionTableRow>();

            for (int rowIndex = 0; rowIndex < Count; rowIndex++)
            {
                var row = this[rowIndex];
                if (!row.Locked && condition(row))
                {
                    row.Assigned = false;
                    brokenConnections.Add(row);
                }
            }

            return brokenConnections;
        }

        /// <summary>
        /// Same as the unlocked variant, but Locked is ignored, so locked rows can be broken too.
        /// </summary>
        public IEnumerable<IFogConnectionTableRow> BreakAllConnectionsWhere(Predicate<IFogConnectionTableRow> condition)
        {
            if (condition == null) { throw new ArgumentNullException("condition"); }

            List<IFogConnectionTableRow> brokenConnections = new List<IFogConnectionTableRow>();

            for (int rowIndex = 0; rowIndex < Count; rowIndex++)
            {
                var row = this[rowIndex];
                if (condition(row))
                {
                    row.Assigned = false;
                    brokenConnections.Add(row);
                }
            }

            return brokenConnections;
        }

        /// <summary>
        /// Holds the logic shared by both lookup indexes. The key selector picks the field to
        /// bucket by, and the derived class supplies the unindexed fallback.
        /// </summary>
        protected abstract class Index
        {
            /// <summary>
            /// Example: 25 expected requests use the fallback; 26 build the buckets.
            /// </summary>
            private const int MIN_REQUESTS_COUNT_FOR_REAL_INDEX_BUILDING = 25;

            protected readonly FogConnectionTableRowCollection m_parent;
            private readonly Func<IFogConnectionTableRow, string> m_keySelector;
            private bool m_fakeIndexMode;

            protected Index(FogConnectionTableRowCollection parent, Func<IFogConnectionTableRow, string> keySelector)
            {
                m_parent = parent;
                m_keySelector = keySelector;
            }

            /// <summary>
            /// Above the threshold, a single pass groups the assigned rows into per-key
            /// collections. Otherwise it only switches on fallback mode, so each later lookup
            /// becomes a full scan of the parent.
            /// </summary>
            public void PrepareIndexedAccess(int approximateRequestCount)
            {
                if (approximateRequestCount > MIN_REQUESTS_COUNT_FOR_REAL_INDEX_BUILDING)
                {
                    var rows = m_parent.m_connectionTableRows;
                    // Buckets take every assigned row as it stands now. Rows added to the parent
                    // later do not appear.
                    for (int rowIndex = 0; rowIndex < rows.Count; rowIndex++)
                    {
                        var row = rows[rowIndex];
                        // Unassigned rows are left out, matching the Assigned filter used by the
                        // parent's Find methods.
                        if (!row.Assigned) { continue; }
                        IFogConnectionTableRowCollection connectionRowsWhereConnectionPoint;
                        var key = m_keySelector(row);
                        if (!m_collectionsByConnectionPointId.TryGetValue(key, out connectionRowsWhereConnectionPoint))
                        {
                            // The bucket is made through CreateInstance, so it has the parent's
                            // concrete collection type.
                            m_collectionsByConnectionPointId[key] = connectionRowsWhereConnectionPoint = m_parent.CreateInstance(Enumerable.Empty<IFogConnectionTableRow>());
                        }
                        connectionRowsWhereConnectionPoint.Add(row);
                    }
                }
                else
                {
                    m_fakeIndexMode = true;
                }
            }

            protected abstract IFogConnectionTableRowCollection GetValueFromParent(string key);

            private Dictionary<string, IFogConnectionTableRowCollection> m_collectionsByConnectionPointId = new Dictionary<string, IFogConnectionTableRowCollection>();
            /// <summary>
            /// In bucket mode the same collection instance comes back for a key on every call. A
            /// row stays in its bucket even if it is broken after preparation. A key with no bucket
            /// gets a new empty collection each time.
            /// </summary>
            protected IFogConnectionTableRowCollection FindItemsByKey(string key)
            {
                if (m_fakeIndexMode) { return GetValueFromParent(key); }
                else
                {
                    IFogConnectionTableRowCollection perConnectionPointCollection;
                    if (m_collectionsByConnectionPointId.TryGetValue(key, out perConnectionPointCollection)) { return perConnectionPointCollection; }
                    else
                    {
                        return m_parent.CreateInstance(Enumerable.Empty<IFogConnectionTableRow>());
                    }
                }
            }

            public void Dispose()
            {
                m_collectionsByConnectionPointId.Clear();
                m_collectionsByConnectionPointId = null;
            }
        }

        /// <summary>
        /// Buckets rows by ConnectionPointID. In fallback mode it defers to the parent's
        /// FindItemsByConnectionPointID.
        /// </summary>
        protected class ConnectionPointIndex : Index, IConnectionTableIndexForConnectionPoint
        {
            public ConnectionPointIndex(FogConnectionTableRowCollection parent)
                : base(parent, row => row.ConnectionPointID)
            {
            }

            protected override IFogConnectionTableRowCollection GetValueFromParent(string key)
            {
                return m_parent.FindItemsByConnectionPointID(key);
            }

            public IFogConnectionTableRowCollection FindItemsByConnectionPointID(string connectionPointID)
            {
                return FindItemsByKey(connectionPointID);
            }
        }

        /// <summary>
        /// Buckets rows by CatchmentID. In fallback mode it defers to the parent's
        /// FindItemsByRunoffAreaID.
        /// </summary>
        protected class RunoffSourcePointIndex : Index, IConnectionTableIndexForRunoffSource
        {
            public RunoffSourcePointIndex(FogConnectionTableRowCollection parent)
                : base(parent, row => row.CatchmentID)
            {
            }

            protected override IFogConnectionTableRowCollection GetValueFromParent(string key)
            {
                return m_parent.FindItemsByRunoffAreaID(key);
            }

            public IFogConnectionTableRowCollection FindItemsByRunoffSourceID(string runoffSourceId)
            {
                return FindItemsByKey(runoffSourceId);
            }
        }

        /// <summary>
        /// Backing list kept in insertion order. The nested indexes read it directly.
        /// </summary>
        protected List<IFogConnectionTableRow> m_connectionTableRows;
    }
}
