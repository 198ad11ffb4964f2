/*
 * Holds one topology error: the rule it breaks, whether it is marked as an exception, its shape,
 * the object IDs involved grouped by feature class, and fixing suggestions keyed by correction
 * strategy. IDs enter through AddInvolvedOidsOfClass or AddInvolvedOidOfClass and go into a
 * private lookup. Each group in that lookup keeps its IDs in a hash set, so an ID repeated for the
 * same class is stored once. The lookup is handed out as a read-only ILookup. Suggestions are kept
 * one per strategy, and adding another for the same strategy replaces the earlier one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;

namespace FOG.Project.Topology {

    public class FogTopologyError : IFogTopologyError, IFogTopologyErrorDefinition {

        #region Private Fields

        /// <summary>
        /// One group per feature-class key, filled only through AddInvolvedOidsOfClass.
        /// </summary>
        private readonly TopologyFeatureClassOidLookup m_topologyClassOidLookup =
                new TopologyFeatureClassOidLookup();

        /// <summary>
        /// At most one suggestion per strategy, matched by the strategy's own equality and hash.
        /// </summary>
        private readonly Dictionary<IFogTopologyErrorCorrectionStrategy, IFogTopologyErrorFixingInfo>
                m_errorFixingSuggestionsByStrategy =
                        new Dictionary<IFogTopologyErrorCorrectionStrategy, IFogTopologyErrorFixingInfo>();

        #endregion

        #region Properties

        public IFogTopologyRule Rule { get; set; }

        public bool IsException { get; set; }

        public IGeometry Shape { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// All checks run before the lookup is touched. A class whose FeatureClass is null is
        /// refused with ArgumentException and nothing is recorded. IDs for a class already present
        /// are merged into its existing group.
        /// </summary>
        public void AddInvolvedOidsOfClass(IFogTopologyFeatureClass topologyFeatureClass, IEnumerable<int> oids) {
            if (topologyFeatureClass == null) {
                throw new ArgumentNullException("topologyFeatureClass");
            }
            if (oids == null) {
                throw new ArgumentNullException("oids");
            }
            if (topologyFeatureClass.FeatureClass == null) {
                throw new ArgumentException();
            }

            m_topologyClassOidLookup.AddIfNotPresent(topologyFeatureClass, oids);
        }

        /// <summary>
        /// Wraps the single ID in a one-element array and goes through the same checks.
        /// </summary>
        public void AddInvolvedOidOfClass(IFogTopologyFeatureClass topologyFeatureClass, int oid) {
            AddInvolvedOidsOfClass(topologyFeatureClass, new[] {oid});
        }

        /// <summary>
        /// Returns the live lookup, not a copy, so later additions show through to earlier readers.
        /// </summary>
        public ILookup<IFogTopologyFeatureClass, int> OidsGroupedByTopologyClass {
            get {
                return m_topologyClassOidLookup;
            }
        }

        /// <summary>
        /// Returns null both for a null strategy and for a strategy with no stored suggestion.
        /// </summary>
        public IFogTopologyErrorFixingInfo GetErrorFixingSuggestion(
            IFogTopologyErrorCorrectionStrategy strategy) {
            return this[strategy];
        }

        /// <summary>
        /// The key is the suggestion's own FixingStrategy. A null strategy reaches the setter,
        /// where the Dictionary indexer throws ArgumentNullException.
        /// </summary>
        public void AddErrorFixingSuggestion(IFogTopologyErrorFixingInfo errorFixingInfo) {
            this[errorFixingInfo.FixingStrategy] = errorFixingInfo;
        }

        /// <summary>
        /// The getter tolerates a null or unknown strategy; the setter overwrites any existing
        /// entry.
        /// </summary>
        private IFogTopologyErrorFixingInfo this[IFogTopologyErrorCorrectionStrategy strategy] {
            get {
                if (strategy == null) {
                    return null;
                }
                IFogTopologyErrorFixingInfo errorFixingInfo;
                m_errorFixingSuggestionsByStrategy.TryGetValue(strategy, out errorFixingInfo);
                return errorFixingInfo;
            }
            set {
                m_errorFixingSuggestionsByStrategy[strategy] = value;
            }
        }

        #endregion

        #region Nested type: TopologyFeatureClassOidGrouping

        /// <summary>
        /// Shows the class alias name and ID count in the debugger, with an empty name when the key
        /// or its feature class is null.
        /// </summary>
        [System.Diagnostics.DebuggerDisplay("{Key != null && Key.FeatureClass != null " +
                        "? Key.FeatureClass.AliasName : string.Empty,nq} Count = {Count,nq}")]
        private sealed class TopologyFeatureClassOidGrouping : ICollection<int>, IGrouping<
                                                                       IFogTopologyFeatureClass, int> {
            /// <summary>
            /// A hash set drops duplicate IDs, so Count is the number of distinct IDs and
            /// enumeration order is not guaranteed.
            /// </summary>
            private readonly HashSet<int> m_oids = new HashSet<int>();
            private readonly IFogTopologyFeatureClass m_topoFeatureClass;

            public TopologyFeatureClassOidGrouping(IFogTopologyFeatureClass topoFeatureClass,
                                                   IEnumerable<int> oids) {
                m_topoFeatureClass = topoFeatureClass;
                m_oids.UnionWith(oids);
            }

            public IFogTopologyFeatureClass Key {
                get {
                    return m_topoFeatureClass;
                }
            }

            #region IGrouping<IFogTopologyFeatureClass,int> Members

            public IEnumerator<int> GetEnumerator() {
                return m_oids.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
                return GetEnumerator();
            }

            #endregion

            #region Implementation of ICollection<int>

            /// <summary>
            /// Adding an ID already present has no effect.
            /// </summary>
            public void Add(int item) {
                m_oids.Add(item);
            }

            public void Clear() {
                m_oids.Clear();
            }

            public bool Contains(int item) {
                return m_oids.Contains(item);
            }

            public void CopyTo(int[] array, int arrayIndex) {
                m_oids.CopyTo(array, arrayIndex);
            }

            public int Count {
                get {
                    return m_oids.Count;
                }
            }

            /// <summary>
            /// The group itself stays writable even though callers see it through IGrouping.
            /// </summary>
            public bool IsReadOnly {
                get {
                    return false;
                }
            }

            public bool Remove(int item) {
                return m_oids.Remove(item);
            }

            #endregion
        }

        #endregion

        #region Nested type: TopologyFeatureClassOidLookup

        /// <summary>
        /// Keeps one group per feature class and adds ILookup reads over it.
        /// </summary>
        protected class TopologyFeatureClassOidLookup : ILookup<IFogTopologyFeatureClass, int> {
            private readonly Dictionary<IFogTopologyFeatureClass, TopologyFeatureClassOidGrouping> m_groups =
                    new Dictionary<IFogTopologyFeatureClass, TopologyFeatureClassOidGrouping>();

            #region Implementation of IEnumerable

            public IEnumerator<IGrouping<IFogTopologyFeatureClass, int>> GetEnumerator() {
                foreach (TopologyFeatureClassOidGrouping grouping in m_groups.Values) {
                    yield return grouping;
                }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
                return GetEnumerator();
            }

            #endregion

            #region Implementation of ILookup<IFogTopologyFeatureClass,int>

            /// <summary>
            /// Creates the group on first use of a key and otherwise adds the IDs one by one to the
            /// existing group. For example, adding {5, 7} and then {7, 9} for the same class leaves
            /// one group holding 5, 7 and 9.
            /// </summary>
            public void AddIfNotPresent(IFogTopologyFeatureClass key, IEnumerable<int> oids) {
                TopologyFeatureClassOidGrouping grouping;
                if (!m_groups.TryGetValue(key, out grouping)) {
                    grouping = new TopologyFeatureClassOidGrouping(key, oids);
                    m_groups.Add(key, grouping);
                } else {
                    foreach (int oid in oids) {
                        grouping.Add(oid);
                    }
                }
            }

            /// <summary>
            /// A null key is rejected here with an explicit ArgumentNullException.
            /// </summary>
            public bool Contains(IFogTopologyFeatureClass key) {
                if (key == null) {
                    throw new ArgumentNullException("key");
                }
                return m_groups.ContainsKey(key);
            }

            /// <summary>
            /// Counts feature classes, not IDs.
            /// </summary>
            public int Count {
                get {
                    return m_groups.Count;
                }
            }

            /// <summary>
            /// A class with no group yields an empty sequence instead of throwing, as ILookup
            /// callers expect.
            /// </summary>
            public IEnumerable<int> this[IFogTopologyFeatureClass key] {
                get {
                    TopologyFeatureClassOidGrouping grouping;
                    if (m_groups.TryGetValue(key, out grouping)) {
                        return grouping;
                    }
                    return Enumerable.Empty<int>();
                }
            }

            #endregion
        }

        #endregion
    }

}
