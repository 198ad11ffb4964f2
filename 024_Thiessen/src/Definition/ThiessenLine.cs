/*
 * Wraps a polyline with an owning ParentID and caches two shape flags, computed once in the
 * constructor: whether every segment is straight, and whether the line is one straight segment.
 * The other members hand geometry questions to the polyline: its extent, emptiness, equality,
 * splitting, conversion, and tests against the rings of a boundary.
 */
using System.Linq;
using Thiessen.Construction.Components;
using Thiessen.CoreGeometry;
using Thiessen.Utilities;

namespace Thiessen.Definition
{
    public class ThiessenLine : IThiessenLine, IThiessenExtentProvider
    {
        /// <summary>
        /// The flags are set only here, so assigning Polyline later or splitting it does not
        /// refresh them. IsSingleSegmentLine is true only when all segments are straight.
        /// </summary>
        private void InitializePolylineDependentParameters()
        {
            if(Polyline == null || IsEmpty)
                return ;

            ContainLinesOnly = ContainsStraightLinesOnly();
            IsSingleSegmentLine = ContainLinesOnly && ConsistsOfSingleSegment();
        }

        public ThiessenLine()
        {
        }

        public ThiessenLine(IEnginePolyline polyline, string parentID)
        {
            ParentID = parentID;
            Polyline = polyline;
            InitializePolylineDependentParameters();
        }

        #region IThiessenLine Members

        public string ParentID { get; set; }
        public IEnginePolyline Polyline { get; set; }
        public bool IsSingleSegmentLine { get; set; }
        public bool ContainLinesOnly { get; set; }

        #endregion

        #region IThiessenExtentProvider Members

        public Thiessen.Core.Classic.Diagrams.Extent ThiessenExtent
        {
            get { return Polyline.ShapeExtent; }
        }

        #endregion

        /// <summary>
        /// IsEmpty and ThiessenExtent read Polyline directly, so they require Polyline to be set,
        /// which the parameterless constructor does not do.
        /// </summary>
        public bool IsEmpty
        {
            get { return Polyline.IsEmpty; }
        }

        /// <summary>
        /// Recomputes the flags into a new LineProperties without touching the cached ones. An
        /// empty line keeps the defaults: straight-only true, single segment false.
        /// </summary>
        public ILineProperties AnalyzeSimpleProperties()
        {
            var properties = new LineProperties
            {
                ContainsLinesOnly = true,
                IsSingleLineSegment = false,
                IsWithinCalculationScope = true /*we assume that all lines are within extra buffered extent*/
            };

            if(IsEmpty)
                return properties;
            
            properties.ContainsLinesOnly = ContainsStraightLinesOnly();
            properties.IsSingleLineSegment = properties.ContainsLinesOnly
                                             && ConsistsOfSingleSegment();

            return properties;
        }

        /// <summary>
        /// An empty boundary counts as intersecting. Otherwise the line intersects when any segment
        /// intersects any ring.
        /// </summary>
        public bool IsIntersectingBoundary(IThiessenBoundary boundary)
        {
            if ((boundary.IsEmpty))
                return true;
            return boundary.Any(IsIntersectingBoundaryRing);
        }

        public SimplifiedPolyline ToSimplifiedPolyline()
        {
            return Polyline.ConvertToSimplifiedPolyline();
        }

        private bool ConsistsOfSingleSegment()
        {
            return Polyline.IsConsistingOfSingleSegment;
        }

        private bool ContainsStraightLinesOnly()
        {
            return Polyline.ToSegments().All(s => s.IsLineSegment);
        }

        private bool IsIntersectingBoundaryRing(IThiessenRing boundingPolygon)
        {
            // Only each segment's start and end coordinates are passed, so the ring test sees a
            // straight chord even for a curved segment.
            return Polyline.ToSegments().Any(segment => boundingPolygon.IntersectsLine(segment.FromPoint.X, segment.FromPoint.Y, segment.ToPoint.X, segment.ToPoint.Y));
        }

        public bool IsShapeEqualsTo(IThiessenLine otherLine)
        {
            var thatPolyline = otherLine.Polyline;
            return Polyline.IsEqualToPolyline(thatPolyline);
        }

        public void SplitAtPointIfRequired(IEnginePoint point, double tolerance)
        {
            Polyline.SplitAtPointIfRequired(point, tolerance);
        }
    }
}
