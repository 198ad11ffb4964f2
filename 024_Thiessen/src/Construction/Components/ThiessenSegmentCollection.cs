/*
 * Stores Thiessen segments twice: once in a flat list and once per parent id, with the parents
 * kept in the order they were first registered. ThiessenSegmentRegistry is a thin front that
 * forwards registrations to one collection and exposes it. Add registers the parent by itself, so
 * RegisterParentId is only needed for parents that may end up with no segments.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Thiessen.Construction.Components
{
    /// <summary>
    /// Segments in order of registration, with the segments of each parent line in that order.
    /// A parent may be registered before it has segments.
    /// </summary>
    public class ThiessenSegmentCollection : IThiessenSegmentCollection
    {
        private readonly List<IThiessenSegment> m_segments = new List<IThiessenSegment>();
        /// <summary>
        /// Parent ids in first-registration order, kept alongside the dictionary because a
        /// Dictionary does not guarantee its enumeration order.
        /// </summary>
        private readonly List<string> m_parentIds = new List<string>();
        private readonly Dictionary<string, List<IThiessenSegment>> m_segmentsByParent = new Dictionary<string, List<IThiessenSegment>>();

        public double TotalLength
        {
            // The sum is computed over all segments on every read, so each call costs one full
            // pass.
            get { return m_segments.Sum(s => s.GetLength()); }
        }

        public int SegmentsCount
        {
            get { return m_segments.Count; }
        }

        public IThiessenSegment this[int index]
        {
            get { return m_segments[index]; }
        }

        public IEnumerable<string> ParentIds
        {
            // Hands out the internal list itself, not a copy.
            get { return m_parentIds; }
        }

        /// <summary>
        /// An unknown parent gives an empty list.
        /// </summary>
        public IList<IThiessenSegment> GetSegmentsByParent(string parentId)
        {
            List<IThiessenSegment> segments;
            // An unknown id gets a fresh list that is never stored, so adding to it registers
            // nothing. A known id gets the stored list itself. A null id throws, as Dictionary
            // does.
            return m_segmentsByParent.TryGetValue(parentId, out segments) ? segments : new List<IThiessenSegment>();
        }

        public void RegisterParentId(string parentId)
        {
            // A repeated id is ignored, so the parent keeps its first position.
            if (!m_segmentsByParent.ContainsKey(parentId))
            {
                m_parentIds.Add(parentId);
                m_segmentsByParent.Add(parentId, new List<IThiessenSegment>());
            }
        }

        public void Add(IThiessenSegment segment)
        {
            // Registering first guarantees that the dictionary entry used below exists.
            RegisterParentId(segment.ParentID);
            m_segments.Add(segment);
            m_segmentsByParent[segment.ParentID].Add(segment);
        }

        public IEnumerator<IThiessenSegment> GetEnumerator()
        {
            return m_segments.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Collects the segments an adapter accepts.
    /// </summary>
    public class ThiessenSegmentRegistry : IThiessenSegmentRegistry
    {
        /// <summary>
        /// Each registry owns exactly one collection.
        /// </summary>
        private readonly ThiessenSegmentCollection m_segments = new ThiessenSegmentCollection();

        public void RegisterParentIdIfRequired(string parentId)
        {
            m_segments.RegisterParentId(parentId);
        }

        public void RegisterSegment(IThiessenSegment segment)
        {
            m_segments.Add(segment);
        }

        public int RegisteredSegmentsCount
        {
            get { return m_segments.SegmentsCount; }
        }

        public IThiessenSegmentCollection ThiessenSegments
        {
            // Always the same collection instance, so segments registered after this call still
            // show up in it.
            get { return m_segments; }
        }
    }
}
