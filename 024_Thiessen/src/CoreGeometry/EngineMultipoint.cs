/*
 * Abstract multipoint geometry; subclasses decide how AddPoint stores a point.
 */
namespace Thiessen.CoreGeometry {
    public abstract class EngineMultipoint : EngineGeometry, IEngineMultipoint {
        public abstract void AddPoint(IEnginePoint point);
    }
}
