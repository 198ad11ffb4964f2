/*
 * Abstract base with no members; it only ties subclasses to IEngineSpatialReference.
 */
namespace Thiessen.CoreGeometry {
    public abstract class EngineSpatialReference : IEngineSpatialReference {
    }
}
