/*
 * Declares the geometry contracts the Thiessen engine works against. These are points,
 * multipoints, segments, paths, rings, polylines and polygons, which all share IEngineGeometry,
 * plus a factory that creates each kind. Coordinates stay paired with an IEngineSpatialReference,
 * which the CreatePoint overload, Project and the polygon factory take as an argument. Larger
 * shapes are built from smaller ones: segments go into paths, paths become ring edges through
 * AddEdge, and rings go into polygons through AddRing. Several members return a second result
 * through an out parameter, such as a distance alongside the closest point.
 */
namespace Thiessen.CoreGeometry
{
    using System.Collections.Generic;
    using Thiessen.Construction.Components;
    using Thiessen.Core.Classic.Diagrams;
    using Thiessen.Core.Classic.Fortune;

    /// <summary>
    /// Geometry as the engine sees it; the host supplies the implementations through
    /// <see cref="EngineGeometryFactory.Default"/>.
    /// </summary>
    public interface IEngineGeometry
    {
        Extent ShapeExtent { get; }

        bool IsEmpty { get; }

        IEngineGeometry CreateClone();

        /// <summary>
        /// Typed clone: T must itself be an engine geometry, so a polygon can be cloned straight
        /// back to IEnginePolygon without a cast.
        /// </summary>
        T CreateClone<T>() where T : IEngineGeometry;

        void Project(IEngineSpatialReference spatialReference);
    }

    /// <summary>
    /// Declares no members, so the engine can only pass a reference on to Project and the factory,
    /// never inspect it.
    /// </summary>
    public interface IEngineSpatialReference
    {
    }

    public interface IEnginePoint : IEngineGeometry
    {
        double X { get; }

        double Y { get; }
    }

    public interface IEngineMultipoint : IEngineGeometry
    {
        void AddPoint(IEnginePoint point);
    }

    public interface IEngineSegment : IEngineGeometry
    {
        double Length { get; }

        /// <summary>
        /// One overload takes the engine's FortuneVector, so a caller holding such a vector need
        /// not build an engine point to measure against the segment.
        /// </summary>
        double GetDistanceToPoint(FortuneVector point);

        double GetDistanceToPoint(IEnginePoint point);

        IEnginePoint FromPoint { get; set; }

        IEnginePoint ToPoint { get; set; }

        IEnginePoint CreateCompatiblePoint();

        IEnginePoint GetPointAtAbsoluteDistance(double distance);

        IEnginePoint GetPointAtRelativeDistance(double distance);

        bool IsLineSegment { get; }

        /// <summary>
        /// Both halves come back through out parameters, and the split distance is absolute, unlike
        /// the relative one GetPointAtRelativeDistance takes.
        /// </summary>
        void SplitAtAbsoluteDistance(double distance, out IEngineSegment fromSegment, out IEngineSegment toSegment);
    }

    public interface IEnginePath : IEngineGeometry
    {
        IEnginePoint FromPoint { get; }

        IEnginePoint ToPoint { get; }

        double Length { get; }

        void ReverseOrientation();

        void AddSegment(IEngineSegment segment);

        void InsertSegment(int beforeIndex, IEngineSegment segment);

        void AppendPathToBeginning(IEnginePath otherPath);

        void AppendPathToEnd(IEnginePath otherPath);

        int SegmentCount { get; }

        IEngineSegment GetSegment(int index);

        IEnumerable<IEnginePoint> ToPoints();

        void Generalize(double tolerance);

        /// <summary>
        /// newSegments is a params array, so a caller may pass any number of replacement segments,
        /// including none.
        /// </summary>
        void ReplaceSegments(int segmentIndex, int segmentsToRemoveCount, params IEngineSegment[] newSegments);
    }

    public interface IEngineRing : IEngineGeometry
    {
        IEnumerable<IEngineSegment> ToSegments();

        void ReplaceSegment(int segmentIndex, params IEngineSegment[] newSegments);

        /// <summary>
        /// The distance is the return value, and the position along the ring comes back separately
        /// through the out parameter.
        /// </summary>
        double GetDistanceFromPoint(IEnginePoint point, out double distanceAlongRing);

        int SegmentCount { get; }

        IEngineSegment GetSegment(int index);

        IEngineRing CloneEmpty();

        void ReverseOrientation();

        bool IsExterior { get; }

        /// <summary>
        /// Ring edges arrive as whole paths, the same type a topology edge keeps as its Geometry.
        /// </summary>
        void AddEdge(IEnginePath path);

        IEnumerable<IEnginePoint> ToPoints();
    }

    public interface IEnginePolyline : IEngineGeometry
    {
        double Length { get; }

        IEnumerable<IEngineSegment> ToSegments();

        bool IsEqualToPolyline(IEnginePolyline otherPolyline);

        IEnumerable<IEnginePoint> GetCrossingPoints(IEnginePolyline other);

        IEnginePoint GetClosestCurvePoint(IEnginePoint point, out double distance);

        IEnginePoint GetSelfDisposableClosestCurvePoint(IEnginePoint point, out double distance);

        IEnginePoint FromPoint { get; }

        IEnginePoint ToPoint { get; }

        void SplitAtPointIfRequired(IEnginePoint point, double tolerance);

        bool IsConsistingOfSingleSegment { get; }

        IEnginePolygon Buffer(double distance);

        bool IsCrossingPolyline(IEnginePolyline otherPolyline);

        SimplifiedPolyline ConvertToSimplifiedPolyline();
    }

    public interface IEnginePolygon : IEngineGeometry
    {
        bool IsAnyhowIntersecting(IEngineGeometry geometry);

        bool Contains(IEngineGeometry geometry);

        bool IsStrongOverlapping(IEnginePolyline polyline);

        double Area { get; }

        void AddRing(IEngineRing ring);

        void AppendPolygon(IEnginePolygon otherPolygon);

        /// <summary>
        /// Intersect is overloaded by argument: a segment gives a polyline, while a polygon or an
        /// Extent gives a polygon.
        /// </summary>
        IEnginePolyline Intersect(IEngineSegment segment);

        IEnginePolygon Intersect(IEnginePolygon polygon);

        void ClipBy(IEnginePolygon polygon);

        IEnumerable<IEngineRing> GetExteriorRings();

        IEnumerable<IEngineRing> GetInteriorRings(IEngineRing exteriorRing);

        IEnginePolygon Intersect(Extent envelope);

        void Simplify();

        bool IsClosed { get; }

        bool HasExteriorRings { get; }
    }

    public interface IEngineGeometryFactory
    {
        IEngineSpatialReference CreateSpatialReference();

        IEnginePoint CreatePoint();

        IEnginePoint CreatePoint(double x, double y, IEngineSpatialReference spatialReference);

        IEngineMultipoint CreateMultipoint();

        IEngineMultipoint CreateCompatibleMultipoint(IEngineGeometry originalShape);

        IEnginePolyline CreatePolyline();

        IEngineSegment CreateSegment();

        IEngineSegment CreateLineSegment(IEnginePoint start, IEnginePoint end);

        IEnginePath CreatePath();

        IEnginePath CreateCompatiblePath(IEngineGeometry originalShape);

        IEngineRing CreateRing();

        IEnginePolygon CreatePolygon(IEnumerable<IEnginePoint> points);

        /// <summary>
        /// Unlike the overload that takes IEnginePoint values, this one takes the spatial reference
        /// as a separate argument.
        /// </summary>
        IEnginePolygon CreatePolygon(IEnumerable<CoordinateSystemIgnorantEnginePoint> points, IEngineSpatialReference spatialReference);

        IEnginePolygon CreatePolygon();

        /// <summary>
        /// Lets a distance given in meters be applied in the units of a particular geometry,
        /// whatever its coordinate system.
        /// </summary>
        double ConvertFromMetersToGeometryUnits(double distanceInMeters, IEngineGeometry geometry);
    }
}
