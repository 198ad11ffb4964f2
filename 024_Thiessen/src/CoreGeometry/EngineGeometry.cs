/*
 * Abstract base for engine geometries; subclasses supply extent, emptiness, cloning and
 * projection. The generic CreateClone casts the untyped clone and throws InvalidCastException when
 * it is not a T.
 */
namespace Thiessen.CoreGeometry {
    using Thiessen.Core.Classic.Diagrams;

    public abstract class EngineGeometry : IEngineGeometry {
        public abstract Extent ShapeExtent { get; }

        public abstract bool IsEmpty { get; }

        public abstract IEngineGeometry CreateClone();

        public abstract void Project(IEngineSpatialReference spatialReference);

        public T CreateClone<T>() where T : IEngineGeometry {
            return (T)CreateClone();
        }
    }
}
