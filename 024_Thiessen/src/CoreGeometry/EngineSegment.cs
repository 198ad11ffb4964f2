/*
 * Abstract segment geometry whose subclasses supply length, settable end points, points at an
 * absolute or relative distance, splitting and distance to a point.
 */
namespace Thiessen.CoreGeometry {
    using Thiessen.Core.Classic.Fortune;

    public abstract class EngineSegment : EngineGeometry, IEngineSegment {
        public abstract double Length { get; }

        /// <summary>
        /// Distance is offered both for a raw FortuneVector from the diagram code and for an engine
        /// point.
        /// </summary>
        public abstract double GetDistanceToPoint(FortuneVector point);

        public abstract double GetDistanceToPoint(IEnginePoint point);

        public abstract IEnginePoint FromPoint { get; set; }

        public abstract IEnginePoint ToPoint { get; set; }

        public abstract IEnginePoint CreateCompatiblePoint();

        public abstract IEnginePoint GetPointAtAbsoluteDistance(double distance);

        public abstract IEnginePoint GetPointAtRelativeDistance(double distance);

        public abstract bool IsLineSegment { get; }

        public abstract void SplitAtAbsoluteDistance(double distance, out IEngineSegment fromSegment, out IEngineSegment toSegment);
    }
}
