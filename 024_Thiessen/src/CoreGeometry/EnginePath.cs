/*
 * Abstract path geometry: an ordered run of segments with end points and a length. Subclasses let
 * callers grow it, reverse it, splice it with other paths, generalize it and enumerate it as
 * points.
 */
namespace Thiessen.CoreGeometry {
    using System.Collections.Generic;

    public abstract class EnginePath : EngineGeometry, IEnginePath {
        public abstract IEnginePoint FromPoint { get; }

        public abstract IEnginePoint ToPoint { get; }

        public abstract double Length { get; }

        public abstract void ReverseOrientation();

        public abstract void AddSegment(IEngineSegment segment);

        public abstract void InsertSegment(int beforeIndex, IEngineSegment segment);

        public abstract void AppendPathToBeginning(IEnginePath otherPath);

        public abstract void AppendPathToEnd(IEnginePath otherPath);

        public abstract int SegmentCount { get; }

        public abstract IEngineSegment GetSegment(int index);

        public abstract IEnumerable<IEnginePoint> ToPoints();

        public abstract void Generalize(double tolerance);

        /// <summary>
        /// The params array lets a call pass any number of replacement segments, including none.
        /// </summary>
        public abstract void ReplaceSegments(int segmentIndex, int segmentsToRemoveCount, params IEngineSegment[] newSegments);
    }
}
