/*
 * Abstract polygon geometry with spatial tests against other shapes, area, ring building and
 * traversal, clipping, intersection and simplification. Subclasses supply every member.
 */
namespace Thiessen.CoreGeometry {
    using System.Collections.Generic;
    using Thiessen.Core.Classic.Diagrams;

    public abstract class EnginePolygon : EngineGeometry, IEnginePolygon {
        /// <summary>
        /// Determines whether a polygon is intersecting another shape
        /// </summary>
        /// <param name="geometry">Maximum one-dimensional type</param>
        public abstract bool IsAnyhowIntersecting(IEngineGeometry geometry);

        public abstract bool Contains(IEngineGeometry geometry);

        public abstract bool IsStrongOverlapping(IEnginePolyline polyline);

        public abstract double Area { get; }

        public abstract void AddRing(IEngineRing ring);

        public abstract void AppendPolygon(IEnginePolygon otherPolygon);

        /// <summary>
        /// The three Intersect overloads differ in result type: a segment yields a polyline, while
        /// a polygon or an Extent yields a polygon.
        /// </summary>
        public abstract IEnginePolyline Intersect(IEngineSegment segment);

        public abstract IEnginePolygon Intersect(IEnginePolygon polygon);

        /// <summary>
        /// Unlike Intersect, ClipBy returns nothing, so its outcome can only show on this instance.
        /// </summary>
        public abstract void ClipBy(IEnginePolygon polygon);

        public abstract IEnumerable<IEngineRing> GetExteriorRings();

        public abstract IEnumerable<IEngineRing> GetInteriorRings(IEngineRing exteriorRing);

        public abstract IEnginePolygon Intersect(Extent envelope);

        public abstract void Simplify();

        public abstract bool IsClosed { get; }

        public abstract bool HasExteriorRings { get; }
    }
}
