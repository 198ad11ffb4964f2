using Thiessen.Definition;
using System.Collections.Generic;
using Thiessen.Construction.Components;
using Thiessen.Core.Classic.Diagrams;
using Thiessen.Core.Classic.Fortune;
using Thiessen.CoreGeometry;
using Thiessen.Definition;

namespace Thiessen
{
    /// <summary>
    /// Anything with an extent that a grid index can hold.
    /// </summary>
    public interface IThiessenExtentProvider
    {
        Extent ThiessenExtent { get; }
    }

    /// <summary>
    /// Straight edge of a ring; equal edges have the same ends in either direction.
    /// </summary>
    public interface IThiessenPolygonEdge
    {
        FortuneVector Start { get; set; }

        FortuneVector End { get; set; }

        bool IsCoOriented(IThiessenPolygonEdge edge);

        void Reverse();

        double Length { get; }
    }

    /// <summary>
    /// Edge two rings share, with its index in each of them.
    /// </summary>
    public interface IIntersectionPolygonEdge : IThiessenPolygonEdge
    {
        int FirstPolygonIndex { get; set; }

        int SecondPolygonIndex { get; set; }
    }

    /// <summary>
    /// Closed chain of edges, each starting where the one before ends.
    /// </summary>
    public interface IThiessenRing
    {
        IList<IThiessenPolygonEdge> Lines { get; }

        void AddEdge(IThiessenPolygonEdge edge);

        FortuneVector Centroid { get; }

        double Width { get; }

        double Height { get; }

        bool IntersectsLine(double x1, double y1, double x2, double y2);

        IList<IList<IIntersectionPolygonEdge>> Intersection(IThiessenRing otherRing);

        void UnionByIntersection(IThiessenRing otherRing, IList<IIntersectionPolygonEdge> intersection);
    }

    public interface IThiessenPolygon : IEnumerable<IThiessenRing>
    {
        void AddRing(IThiessenRing ring);

        int RingCount { get; }

        IThiessenRing LastRing { get; }

        IThiessenRing this[int index] { get; }
    }

    /// <summary>
    /// Area the polygons are built in, as rings of edges and as an engine polygon.
    /// </summary>
    public interface IThiessenBoundary : IEnumerable<IThiessenRing>
    {
        bool IsEmpty { get; }

        IEnginePolygon BoundaryAsPolygon { get; set; }

        Extent CalculateExtent();

        IEnginePolyline Intersect(IThiessenSegment newSegment);

        IThiessenResultPolygonRawData ToRawData();
    }

    public interface IThiessenBoundaryImpl
    {
        int RingCount { get; }

        IThiessenRing this[int i] { get; }
    }

    /// <summary>
    /// Straight piece of an input line with the points that stand for it in the diagram.
    /// </summary>
    public interface IThiessenSegment
    {
        string ParentID { get; }

        int LocalID { get; }

        FortuneVector From { get; }

        FortuneVector To { get; }

        Extent GetExtent();

        void AddRepresentationPointWithToleranceControl(double x, double y);

        int RepresentationPointsCount { get; }

        bool RepresentedBySeveralPoints { get; }

        IEnumerable<FortuneVector> RepresentingPointsAsVectors { get; }

        IEngineSegment Segment { get; set; }

        double GetLength();

        void MakeSimpleRepresentingPoints();

        IEnginePoint GetStartPointWithOffset();

        IEnginePoint GetEndPointWithOffset();

        IEnginePoint QueryFirstRepresentingPoint();

        IEnginePoint QueryLastRepresentingPoint();

        double GetDistanceToPoint(FortuneVector point);
    }

    public interface IThiessenSegmentEdit
    {
        void SetLocalId(int newLocalId);
    }

    /// <summary>
    /// Segments in order of registration, grouped by their parent line.
    /// </summary>
    public interface IThiessenSegmentCollection : IEnumerable<IThiessenSegment>
    {
        double TotalLength { get; }

        int SegmentsCount { get; }

        IThiessenSegment this[int index] { get; }

        IEnumerable<string> ParentIds { get; }

        IList<IThiessenSegment> GetSegmentsByParent(string parentId);
    }

    public interface IThiessenSegmentRegistry
    {
        void RegisterParentIdIfRequired(string parentId);

        void RegisterSegment(IThiessenSegment segment);

        int RegisteredSegmentsCount { get; }

        IThiessenSegmentCollection ThiessenSegments { get; }
    }

    /// <summary>
    /// Input line: a polyline and the id of the feature it came from.
    /// </summary>
    public interface IThiessenLine : IThiessenExtentProvider
    {
        string ParentID { get; set; }

        IEnginePolyline Polyline { get; set; }

        bool IsSingleSegmentLine { get; set; }

        bool ContainLinesOnly { get; set; }

        bool IsEmpty { get; }

        ILineProperties AnalyzeSimpleProperties();

        bool IsIntersectingBoundary(IThiessenBoundary boundary);

        SimplifiedPolyline ToSimplifiedPolyline();

        bool IsShapeEqualsTo(IThiessenLine otherLine);

        void SplitAtPointIfRequired(IEnginePoint point, double tolerance);
    }

    public interface IThiessenLineRelationshipChecker
    {
        double Tolerance { get; set; }

        ILineRelationship GetPolylineRelationship(IThiessenLine newThiessenLine, IThiessenLine existingThiessenLine, ILineProperties lineProperties);
    }

    /// <summary>
    /// The segments of all input lines of a task.
    /// </summary>
    public interface IThiessenLineCollection
    {
        double Tolerance { get; }

        void SetBoundary(IThiessenBoundary boundary);

        double TotalLength { get; }

        void AddComplexRepresentationPoints();

        IEnumerable<IThiessenSegment> Segments { get; }

        IThiessenLineCollection MakeStrictlyFilteredSubcollection(HashSet<string> parentIds, IThiessenBoundary thiessenBoundary);

        IThiessenLineCollection MakeStrictlyFilteredSubcollection(HashSet<string> parentIds, IEnginePolygon newBoundary);

        IThiessenLineCollection MakeSubcollectionByBoundary(IThiessenBoundary newBoundary);

        IThiessenLineCollection MakeSubcollectionByBoundary(IEnginePolygon newBoundary);

        IThiessenLineBindingCollection GetRepresentingGeometries();
    }

    public interface IThiessenLineCollectionEdit
    {
        void SetSegments(IThiessenSegmentCollection segments);
    }

    /// <summary>
    /// Geometry that stands for an input line when polygons are told apart, keyed by its oid.
    /// </summary>
    public interface IThiessenLineBinding
    {
        int Oid { get; }

        IEngineGeometry Shape { get; set; }
    }

    public interface IThiessenLineBindingCollection : IEnumerable<IThiessenLineBinding>
    {
        IThiessenLineBinding this[int oid] { get; }

        void Add(IThiessenLineBinding binding);
    }

    /// <summary>
    /// Cuts a boundary into tiles that are built one after another.
    /// </summary>
    public interface IThiessenSubBoundaryConstructor
    {
        IThiessenLineCollection ThiessenLines { get; set; }

        double Tolerance { get; set; }

        IList<IThiessenBoundary> SplitToSubBoundaries(IThiessenBoundary boundary);
    }
}
