/*
 * Gathers input polylines, resolves how they relate to each other, and turns them into registered
 * segments for the Thiessen computation. Lines touching the Boundary are compared, through a
 * cell-based spatial index, against lines already accepted. Equal or overlapping lines are
 * rejected, crossing lines are split at the crossing points, and accepted lines tighten the bounds
 * of DistancedPolygonEdge boundary edges. Lines outside the boundary are parked in
 * m_externalPolylines. MakeSegments then admits each parked line that some boundary edge finds
 * closer than its current bound, and finally converts every accepted line into segments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thiessen.CoreGeometry;
using Thiessen.Definition;
using Thiessen.Utilities;

namespace Thiessen.Construction.Components
{
    public class ThiessenPolylineAdapter : ThiessenLineCollectionAdapter
    {
        /// <summary>
        /// Holds lines that did not touch the Boundary, keyed by parent id. Dictionary.Add throws
        /// if a second one arrives with the same id.
        /// </summary>
        private readonly IDictionary<string, IThiessenLine> m_externalPolylines = new Dictionary<string, IThiessenLine>();
        private readonly SimpleThiessenLineSpatialIndex m_lineSpatialIndex = new SimpleThiessenLineSpatialIndex();
        protected readonly IList<IThiessenLine> m_lines = new List<IThiessenLine>();

        protected IThiessenLineRelationshipChecker m_lineRelationshipChecker;
        protected ThiessenLinesIntersectionLocator m_intersectionLocator;

        public ThiessenPolylineAdapter(double tolerance) : base(tolerance)
        {
            m_lineRelationshipChecker = new ThiessenLineRelationshipChecker {Tolerance = tolerance};
            m_intersectionLocator = new ThiessenLinesIntersectionLocator {Tolerance = tolerance};
        }

        public bool AddPolyline(IEnginePolyline newPolyline, string parentID)
        {
            // Example: with tolerance 0.5, any polyline 1 long or shorter is rejected.
            if (newPolyline == null || newPolyline.Length <= 2*Tolerance)
            {
                return false;
            }
            IThiessenLine newThiessenLine = new ThiessenLine(newPolyline, parentID);
            return AddPolyline(newThiessenLine, parentID, false);
        }

        protected bool AddPolyline(IThiessenLine newThiessenLine, string parentID, bool internalCall)
        {
            ILineProperties lineProperties = AnalyzeLine(newThiessenLine, internalCall);
            // Out-of-scope lines are only parked here and reported as accepted; MakeSegments
            // reconsiders them later.
            if (!lineProperties.IsWithinCalculationScope)
            {
                m_externalPolylines.Add(parentID, newThiessenLine);
                return true;
            }

            ThiessenSpatialIndexExtent indexExtent = m_lineSpatialIndex.GetIndexCoverage(newThiessenLine.ThiessenExtent);
            // Keyed by parent id, so an existing line found in several cells is compared once.
            // Lines sharing a parent id are compared only for the first one met.
            var usedLinesRegistry = new Dictionary<string, string>();
            foreach (var currentIndexPair in indexExtent.AllIndexCells())
            {
                // A false from any cell aborts the add: the line is neither registered nor used
                // for boundary distances, but splits made in earlier cells remain.
                if (!ProcessNextSpatialIndexCell(newThiessenLine, lineProperties, currentIndexPair, usedLinesRegistry))
                {
                    return false;
                }
            }
            usedLinesRegistry.Clear();
            CalculateBoundaryDistances(newThiessenLine);
            RegisterNewThiessenLine(parentID, newThiessenLine);
            return true;
        }

        private bool ProcessNextSpatialIndexCell(IThiessenLine newThiessenLine, ILineProperties lineProperties,
                                                 ThiessenIndexPair currentIndexPair,
                                                 IDictionary<string, string> usedLinesRegistry)
        {
            var existingLinesInCurrentCell = m_lineSpatialIndex.GetCellIntersectingGeometries(currentIndexPair);
            if (existingLinesInCurrentCell.Count == 0)
            {
                return true;
            }

            foreach (IThiessenLine existingThiessenLine in existingLinesInCurrentCell)
            {
                if (usedLinesRegistry.ContainsKey(existingThiessenLine.ParentID))
                {
                    continue;
                }
                usedLinesRegistry.Add(existingThiessenLine.ParentID, existingThiessenLine.ParentID);

                // test extent
                var rextent = existingThiessenLine.ThiessenExtent;
                var sextent = newThiessenLine.ThiessenExtent;

                // A cheap extent overlap test, first in X and then in Y, runs before the costlier
                // relationship checks.
                var xmin = Math.Max(rextent.XMin, sextent.XMin);
                var xmax = Math.Min(rextent.XMax, sextent.XMax);

                if (xmin > xmax)
                {
                    continue;
                }

                var ymin = Math.Max(rextent.YMin, sextent.YMin);
                var ymax = Math.Min(rextent.YMax, sextent.YMax);

                if (ymin > ymax)
                {
                    continue;
                }


                // Any exception from these checks is swallowed, and the pair is then treated as
                // unrelated.
                try
                {
                    // Identical shapes and overlaps reject the new line; only a crossing leads to
                    // a split.
                    if (existingThiessenLine.IsShapeEqualsTo(newThiessenLine))
                    {
                        return false;
                    }

                    var lineRelationship = m_lineRelationshipChecker.GetPolylineRelationship(newThiessenLine, existingThiessenLine,
                                                                                  lineProperties);
                    if (lineRelationship.Overlap)
                    {
                        return false;
                    }

                    if (lineRelationship.Cross)
                    {
                        SplitLinesAtIntersectionPointIfRequired(newThiessenLine, existingThiessenLine);
                    }
                }
                catch (Exception)
                {
                    //there is an issue with intersection of lines, skiiping the two lines. 
                }
            }
            return true;
        }

        private ILineProperties AnalyzeLine(IThiessenLine newThiessenLine, bool internalCall)
        {
            ILineProperties lineProperties = newThiessenLine.AnalyzeSimpleProperties();
            // internalCall forces the line into scope, which lets parked external lines in without
            // intersecting the Boundary.
            lineProperties.IsWithinCalculationScope = internalCall || newThiessenLine.IsIntersectingBoundary(Boundary);
            return lineProperties;
        }

        private void CalculateBoundaryDistances(IThiessenLine newThiessenLine)
        {
            var simplifiedPolyline = newThiessenLine.ToSimplifiedPolyline();

            foreach (var boundaryThiessenRing in Boundary)
            {
                foreach (var edge in boundaryThiessenRing.Lines)
                {
                    // Only DistancedPolygonEdge boundary edges keep bounds; other edge types are
                    // skipped.
                    if (edge is DistancedPolygonEdge)
                    {
                        ((DistancedPolygonEdge)edge).CalculateDistances(simplifiedPolyline);
                    }
                }
            }
        }

        private void RegisterNewThiessenLine(string parentID, IThiessenLine newThiessenLine)
        {
            m_lines.Add(newThiessenLine);
            m_lineSpatialIndex.AddGeometry(newThiessenLine);
            m_segmentRegistry.RegisterParentIdIfRequired(parentID);
        }

        private void AddExternalSegmentsInfluencingCalculation()
        {
            foreach (KeyValuePair<string, IThiessenLine> keyValuePair in m_externalPolylines)
            {
                var polyline = keyValuePair.Value;
                var shouldAdd = ShouldAddLine(polyline);
                if (shouldAdd)
                {
                    // internalCall=true keeps the line in scope, so this never writes back into
                    // the dictionary being enumerated. Lines admitted earlier tighten the bounds,
                    // which makes later lines less likely to pass.
                    AddPolyline(polyline, keyValuePair.Key, true);
                }
            }
            m_externalPolylines.Clear();
        }

        private bool ShouldAddLine(IThiessenLine externalThiessenLine)
        {
            var simplifiedPolyline = externalThiessenLine.ToSimplifiedPolyline();

            foreach (var boundaryThiessenRing in Boundary)
            {
                foreach (var edge in boundaryThiessenRing.Lines)
                {
                    // Stops at the first edge the line can improve. That edge is updated here, and
                    // every edge is updated again in CalculateBoundaryDistances when the line is
                    // added.
                    if (edge is DistancedPolygonEdge && ((DistancedPolygonEdge)edge).IsCloserThanPrevious(simplifiedPolyline))
                    {
                        ((DistancedPolygonEdge) edge).CalculateDistances(simplifiedPolyline);
                        return true;
                    }
                }
            }
            return false;
        }

        protected override IThiessenSegmentRegistry MakeSegments()
        {
            // External lines must be admitted before segments are built, because
            // ProcessCollectedSegmentsForCalculation only reads m_lines.
            AddExternalSegmentsInfluencingCalculation();
            ProcessCollectedSegmentsForCalculation();
            return m_segmentRegistry;
        }

        private void ProcessCollectedSegmentsForCalculation()
        {
            foreach (IThiessenLine line in m_lines)
            {
                foreach (IThiessenSegment segment in ConvertToSegments(line))
                {
                    RegisterSegment(segment);
                }
            }
        }
       
        private void RegisterSegment(IThiessenSegment thiessenSegment)
        {
            ((IThiessenSegmentEdit)thiessenSegment).SetLocalId(m_segmentRegistry.RegisteredSegmentsCount);
            thiessenSegment.MakeSimpleRepresentingPoints(); //this is needed for comutation of quality of approximation
            m_segmentRegistry.RegisterSegment(thiessenSegment);
        }

        private void SplitLinesAtIntersectionPointIfRequired(IThiessenLine newThiessenLine, IThiessenLine existingThiessenLine)
        {
            IEnumerable<IEnginePoint> crossingPoints = m_intersectionLocator.FindCrossingPoint(newThiessenLine,existingThiessenLine);
            foreach (IEnginePoint crossingPoint in crossingPoints)
            {
                // Both lines are split at each crossing point, subject to Tolerance.
                existingThiessenLine.SplitAtPointIfRequired(crossingPoint, Tolerance);
                newThiessenLine.SplitAtPointIfRequired(crossingPoint, Tolerance);
            }
        }

        private IEnumerable<IThiessenSegment> ConvertToSegments(IThiessenLine existingThiessenLine)
        {
            const int freeSegmentID = -1;

            var segments = new List<IThiessenSegment>();
            IEnginePolyline polyline = existingThiessenLine.Polyline;
            IEngineSegment[] engineSegments = polyline.ToSegments().ToArray();
            foreach (IEngineSegment segment in engineSegments)
            {
                // Empty and non-straight segments are dropped.
                if (!segment.IsEmpty && segment.IsLineSegment)
                {
                    segments.Add(new ThiessenSegment(segment.CreateClone<IEngineSegment>(), existingThiessenLine.ParentID, freeSegmentID, Tolerance));
                }
            }
            return segments;
        }
    }
}
