/*
 * Abstract point geometry whose subclasses supply read-only X and Y.
 */
namespace Thiessen.CoreGeometry {
    public abstract class EnginePoint : EngineGeometry, IEnginePoint {
        public abstract double X { get; }

        public abstract double Y { get; }
    }
}
