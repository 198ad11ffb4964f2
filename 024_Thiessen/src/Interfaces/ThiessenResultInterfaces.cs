using System.Collections.Generic;
using Thiessen.CoreGeometry;
using Thiessen.Topology;

namespace Thiessen
{
    /// <summary>
    /// Result polygon of one input element (point index or line oid).
    /// </summary>
    public interface IThiessenResultantPolygon
    {
        int Oid { get; }

        IEnginePolygon Shape { get; set; }

        bool IsEmpty { get; }

        void Union(ISimpleTopologyPolygon polygon);
    }

    /// <summary>
    /// Result polygons keyed by oid, plus polygons that belong to no input element.
    /// </summary>
    public interface IThiessenResultPolygonsCollection
    {
        IThiessenResultantPolygon this[int oid] { get; set; }

        void Add(IThiessenResultantPolygon polygon);

        int PolygonCount { get; }

        bool ContainsPolygonOid(int oid);

        IEnumerable<IThiessenResultantPolygon> Polygons { get; }

        IEnumerable<int> Oids { get; }

        SortedList<int, IThiessenResultantPolygon> ToSorted();

        int UnassignedPolygonCount { get; }

        IEnumerable<IThiessenResultantPolygon> UnassignedPolygons { get; }

        void AddUnassignedPolygon(IThiessenResultantPolygon polygon);
    }

    /// <summary>
    /// Polygon data of one tile before it becomes an engine polygon.
    /// </summary>
    public interface IThiessenResultPolygonRawData
    {
        int PolygonId { get; set; }
    }

    /// <summary>
    /// Raw data that already is a polygon, such as the whole boundary.
    /// </summary>
    public interface IThiessenResultPredefinedPolygonRawData : IThiessenResultPolygonRawData
    {
        IEnginePolygon Polygon { get; set; }
    }

    public interface IThiessenResultPolygonRawDataCollection : IEnumerable<IThiessenResultPolygonRawData>
    {
        void Add(IThiessenResultPolygonRawData rawData);
    }

    /// <summary>
    /// Turns the raw data of the tiles into result polygons and joins them.
    /// </summary>
    public interface IRawThiessenDataAggregator
    {
        void SetTolerance(double tolerance);

        void ResetAggregation();

        void AppendRawData(IEnumerable<IThiessenResultPolygonRawData> rawData, IThiessenBoundary boundary);
    }

    public interface IThiessenPolygonCollectionAggregator
    {
        double Tolerance { get; set; }

        IThiessenResultPolygonsCollection PolygonCollection { get; }

        void Reset();

        void AppendCollection(IThiessenResultPolygonsCollection collection);
    }
}
