/*
 * Abstract polyline geometry with length, segment enumeration, comparison, crossing and
 * closest-point queries, splitting, crossing tests and buffering into a polygon. The one concrete
 * member converts it to a simplified polyline.
 */
namespace Thiessen.CoreGeometry {
    using System.Collections.Generic;
    using Thiessen.Construction;
    using Thiessen.Construction.Components;

    public abstract class EnginePolyline : EngineGeometry, IEnginePolyline {
        public abstract double Length { get; }

        public abstract IEnumerable<IEngineSegment> ToSegments();

        public abstract bool IsEqualToPolyline(IEnginePolyline otherPolyline);

        public abstract IEnumerable<IEnginePoint> GetCrossingPoints(IEnginePolyline other);

        public abstract IEnginePoint GetClosestCurvePoint(IEnginePoint point, out double distance);

        public abstract IEnginePoint GetSelfDisposableClosestCurvePoint(IEnginePoint point, out double distance);

        public abstract IEnginePoint FromPoint { get; }

        public abstract IEnginePoint ToPoint { get; }

        public abstract void SplitAtPointIfRequired(IEnginePoint point, double tolerance);

        public abstract bool IsConsistingOfSingleSegment { get; }

        public abstract IEnginePolygon Buffer(double distance);

        public abstract bool IsCrossingPolyline(IEnginePolyline otherPolyline);

        /// <summary>
        /// Hands this instance to the shared SimplifiedPolylineConverter.Default, so the result
        /// depends on whichever converter that static holds at the time of the call.
        /// </summary>
        public SimplifiedPolyline ConvertToSimplifiedPolyline() {
            return SimplifiedPolylineConverter.Default.ConvertToSimplifiedPolyline(this);
        }
    }
}
