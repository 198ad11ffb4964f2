namespace Thiessen.CoreGeometry {
    using System.Collections.Generic;
    using Thiessen.Core.Classic.Diagrams;

    /// <summary>
    /// Closed ring of segments; the orientation tells exterior rings from holes.
    /// </summary>
    public abstract class EngineRing : EngineGeometry, IEngineRing {
        public abstract IEnumerable<IEngineSegment> ToSegments();

        public abstract void ReplaceSegment(int segmentIndex, params IEngineSegment[] newSegments);

        /// <summary>
        /// Returns the distance to the point and sets, through the out parameter, how far along the
        /// ring the closest position lies.
        /// </summary>
        public abstract double GetDistanceFromPoint(IEnginePoint point, out double distanceAlongRing);

        /// <summary>
        /// Count the number of segments in the ring.
        /// </summary>
        public abstract int SegmentCount { get; }

        /// <summary>
        /// Allows access to a Segment object given its index, which ranges from 0 to Count - 1.
        /// </summary>
        public abstract IEngineSegment GetSegment(int index);

        /// <summary>
        /// Creates a ring of the same kind and settings that holds no segments.
        /// </summary>
        public abstract IEngineRing CloneEmpty();

        public abstract void ReverseOrientation();

        public abstract bool IsExterior { get; }

        public abstract void AddEdge(IEnginePath path);

        public abstract IEnumerable<IEnginePoint> ToPoints();
    }
}
