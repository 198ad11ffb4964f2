/*
 * Abstract factory for engine geometry objects, covering spatial references, points, multipoints,
 * segments, paths, rings, polylines and polygons. It also converts meter distances into a given
 * geometry's units. Every member except Default is left to a subclass.
 */
namespace Thiessen.CoreGeometry {
    using System.Collections.Generic;

    public abstract class EngineGeometryFactory : IEngineGeometryFactory {
        /// <summary>
        /// A static settable slot shared by the whole process. It stays null until some code
        /// assigns a factory, so any read before that gets null.
        /// </summary>
        public static IEngineGeometryFactory Default { get; set; }

        public abstract IEngineSpatialReference CreateSpatialReference();

        public abstract IEnginePoint CreatePoint();

        public abstract IEnginePoint CreatePoint(double x, double y, IEngineSpatialReference spatialReference);

        public abstract IEngineMultipoint CreateMultipoint();

        public abstract IEngineMultipoint CreateCompatibleMultipoint(IEngineGeometry originalShape);

        public abstract IEnginePolyline CreatePolyline();

        public abstract IEngineSegment CreateSegment();

        public abstract IEngineSegment CreateLineSegment(IEnginePoint start, IEnginePoint end);

        public abstract IEnginePath CreatePath();

        public abstract IEnginePath CreateCompatiblePath(IEngineGeometry originalShape);

        public abstract IEngineRing CreateRing();

        public abstract IEnginePolygon CreatePolygon(IEnumerable<IEnginePoint> points);

        public abstract IEnginePolygon CreatePolygon(IEnumerable<CoordinateSystemIgnorantEnginePoint> points, IEngineSpatialReference spatialReference);

        public abstract IEnginePolygon CreatePolygon();

        public abstract double ConvertFromMetersToGeometryUnits(double distanceInMeters, IEngineGeometry geometry);
    }
}
