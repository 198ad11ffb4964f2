/*
 * Declares the topology the engine builds from result polygons in order to tidy them. It has
 * vertices where edges meet, edges holding both a coordinate list and an engine path, rings made
 * of edges and vertices, and polygons grouping rings. A constructor turns a result collection into
 * ISimplePolygonTopologyContent, which keeps the registered edges and vertices in dictionaries.
 * Worker contracts then act on that shared content: handling fake vertices, damping edge
 * oscillation, merging side polygons and separating unresolved areas. Finally the content rebuilds
 * the updated polygons.
 */
using System.Collections.Generic;
using Thiessen.CoreGeometry;
using Thiessen.Topology.TopologyTools;
using Thiessen.Utilities;

namespace Thiessen.Topology
{
    /// <summary>
    /// Coordinate of an edge; compared with the topology precision.
    /// </summary>
    public interface ITopologyCoordinate
    {
        double X { get; }

        double Y { get; }

        bool EqualWithTopologyPrecision(ITopologyCoordinate coordinate);
    }

    /// <summary>
    /// Point where edges of the topology meet. A vertex with exactly two edges is quasy: it only
    /// continues one line and is no real node.
    /// </summary>
    public interface ISimpleTopologyVertex
    {
        double X { get; }

        double Y { get; }

        IEnginePoint Geometry { get; }

        UniqueValueList<ISimpleTopologyEdge> Edges { get; }

        bool IsQuasy { get; }
    }

    public interface ISimpleTopologyEdge
    {
        IList<ITopologyCoordinate> SegmentCoordinates { get; set; }

        int Left { get; set; }

        int Right { get; set; }

        ISimpleTopologyVertex FromVertex { get; set; }

        ISimpleTopologyVertex ToVertex { get; set; }

        bool IsRemoved { get; }

        ISimpleTopologyEdge Replacement { get; set; }

        IEnginePath Geometry { get; set; }

        /// <summary>
        /// The four joins cover both ends and both directions, appending or prepending the other
        /// edge's geometry as drawn or reversed, so edges can be chained whichever way they point.
        /// </summary>
        void AppendEdgeGeometry(ISimpleTopologyEdge otherEdge);

        void AppendRevertedEdgeGeometry(ISimpleTopologyEdge otherEdge);

        void InsertEdgeGeometryToBeginning(ISimpleTopologyEdge otherEdge);

        void InsertRevertedEdgeGeometryToBeginning(ISimpleTopologyEdge otherEdge);

        ISimpleTopologyEdge CloneAsReplacementEdge();

        void AddSegmentsToEdge(IList<IEngineSegment> additionalSegments, bool toBeginning);

        /// <summary>
        /// Derives SegmentCoordinates from Geometry; both have their own setters, so they can drift
        /// apart until this runs.
        /// </summary>
        void UpdateSegmentCoordinatesByGeometry();
    }

    public interface ISimpleTopologyRing : IThiessenExtentProvider
    {
        int ID { get; }

        UniqueValueList<ISimpleTopologyEdge> Edges { get; }

        UniqueValueList<ISimpleTopologyVertex> Vertices { get; }

        bool IsInternal { get; }

        int ExternalID { get; set; }

        bool IsAutonomousRing { get; }

        IEngineRing Geometry { get; set; }

        void AnalyseIfRingIsAutonomous();

        /// <summary>
        /// Vertex navigation works by index into Vertices, and this gives a starting index at a
        /// vertex that is not quasy.
        /// </summary>
        int GetFirstRealVertexIndex();

        bool IsNoIntermediateVertexBetween(int firstVertexIndex, int secondVertexIndex);

        int GetNextVertexIndex(int currentVertexIndex);

        void AddEdgeWithBindingToPolygon(ISimpleTopologyEdge edge);

        /// <summary>
        /// edgesRegistry has the same edge-to-edge dictionary shape as
        /// ISimplePolygonTopologyContent.TopologyEdges.
        /// </summary>
        ISimpleTopologyEdge MakeReplacementEdge(int fromIndex, int toIndex, IDictionary<ISimpleTopologyEdge, ISimpleTopologyEdge> edgesRegistry);

        bool HasCommonVertex(ISimpleTopologyRing ring);

        ISimpleTopologyVertex GetNextVertext(int currentVertexIndex);

        void SplitAtDistance(double distance, ISimpleTopologyVertex splitingVertex);

        void TrySplitWithVertext(ISimpleTopologyVertex vertex, double proximityPrecision);

        bool SegmentBelongsToTheSameEdge(int segmentIndex, int nextVertexIndex);

        ISimpleTopologyPolygon ToTopologyPolygon();

        void UpdateGeometry();
    }

    public interface ISimpleTopologyPolygon
    {
        int ID { get; }

        int ParentId { get; }

        TopologyPolygonType PolygonType { get; set; }

        IDictionary<int, int> ContainedRingIDs { get; }

        IDictionary<int, int> NeighborRingIDs { get; }

        IEnginePolygon Geometry { get; set; }

        bool IsEmpty { get; }

        ISimpleTopologyPolygon Clone();

        void AddRing(ISimpleTopologyRing ring);

        void AddRings(ISimpleTopologyPolygon polygon);

        bool HasCommonVertex(ISimpleTopologyPolygon polygon);

        int GetFirstRingId();

        bool IsIntersectingBinding(IThiessenLineBinding binding);

        double GetArea();

        IThiessenBoundary ToThiessenBoundary();

        IThiessenResultantPolygon ToResultantPolygon();
    }

    /// <summary>
    /// Kept apart from ISimpleTopologyPolygon, whose ParentId has no setter, so only code holding
    /// this interface can change the parent.
    /// </summary>
    public interface ISimpleTopologyPolygonEdit
    {
        void SetParentId(int parentId);
    }

    /// <summary>
    /// Rings, edges and vertices of a topology built from result polygons.
    /// </summary>
    public interface ISimplePolygonTopologyContent
    {
        IList<ISimpleTopologyRing> TopologyRings { get; }

        /// <summary>
        /// Edges are kept as a dictionary from edge to edge, and GetEtalonEdgeEqualToCurrent hands
        /// back the stored instance matching a given one; vertices are paired the same way below.
        /// </summary>
        IDictionary<ISimpleTopologyEdge, ISimpleTopologyEdge> TopologyEdges { get; }

        IDictionary<ISimpleTopologyVertex, ISimpleTopologyVertex> TopologyVertices { get; }

        bool ContainsEdge(ISimpleTopologyEdge edge);

        void AddEdge(ISimpleTopologyEdge edge);

        ISimpleTopologyEdge GetEtalonEdgeEqualToCurrent(ISimpleTopologyEdge edge);

        IEnumerable<ISimpleTopologyEdge> Edges { get; }

        bool ContainsVertex(ISimpleTopologyVertex vertex);

        void AddVertex(ISimpleTopologyVertex vertex);

        ISimpleTopologyVertex GetEtalonVertexEqualToCurrent(ISimpleTopologyVertex vertex);

        IEnumerable<ISimpleTopologyVertex> Vertices { get; }

        /// <summary>
        /// Used as a pair: the first call records which input element an internal ring came from,
        /// and the second reads that id back.
        /// </summary>
        void AssociateInternalRingIdWithInputElementId(int internalRingId, int inputId);

        int GetInputElementIdByInternalRingId(int internalRingId);

        IThiessenResultPolygonsCollection ConstructUpdatedPolygons();

        /// <summary>
        /// Returns polygons keyed by int; IModifiedPolygonsCollectorAfterMerge takes a dictionary
        /// of the same type, keyed by parent id.
        /// </summary>
        Dictionary<int, ISimpleTopologyPolygon> JoinEachSingleExternalRingWithContainedInternalRings();

        void RefreshPolygonRings();
    }

    public interface ISimplePolygonTopologyConstructor
    {
        ISimplePolygonTopologyContent BuildTopology(IThiessenResultPolygonsCollection members);
    }

    /// <summary>
    /// RemoveFakeVertices takes no arguments and works on the content assigned to TopologyContent,
    /// so that property must be set first.
    /// </summary>
    public interface IFakeVerticesHandler
    {
        ISimplePolygonTopologyContent TopologyContent { get; set; }

        void RemoveFakeVertices();
    }

    /// <summary>
    /// Set Edge and both tolerances before calling EliminateOscilation, which takes no arguments.
    /// </summary>
    public interface IOscilationCursor
    {
        ISimpleTopologyEdge Edge { get; set; }

        double GeneralizationTolerance { get; set; }

        double OscilationTolerance { get; set; }

        void EliminateOscilation();
    }

    public interface ISidePolygonMerger
    {
        ISimplePolygonTopologyContent TopologyContent { get; set; }

        /// <summary>
        /// Works on TopologyContent, which must be set first; the binding collection is the only
        /// argument.
        /// </summary>
        IThiessenResultPolygonsCollection RemoveOutsideGeometries(IThiessenLineBindingCollection binding);
    }

    /// <summary>
    /// Its Options are the simplified kind, so this worker gets a tolerance and a message template
    /// but no progress bar or cancel validator.
    /// </summary>
    public interface IUnresolvedAreaSeparator : ISidePolygonMerger
    {
        IThiessenLineCollection MainLineCollection { get; set; }

        ISimplifiedThiessenForLineConstructionOptions Options { get; set; }

        bool ForceSimplifiedGeneralization { get; set; }
    }

    public interface IPartiallyResolvedMerge
    {
        IThiessenResultPolygonsCollection ResolvedPolygons { get; }

        ThiessenUnresolvedAreas UnresolvedAreas { get; }
    }

    public interface IModifiedPolygonsCollectorAfterMerge
    {
        IThiessenResultPolygonsCollection CollectModifiedPolygons(Dictionary<int, ISimpleTopologyPolygon> mainPolygonsByParentId);
    }
}
