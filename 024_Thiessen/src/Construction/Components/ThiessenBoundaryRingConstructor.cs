/*
 * Converts an engine ring into a Thiessen ring made of distanced edges, one per ring segment. The
 * three ring constructors differ only in how each edge's IsAbsoluteBoundary flag is chosen. One
 * sets it always true, one always false, and one sets it when the segment's midpoint is not
 * contained in AbsoluteBoundaryPolygon. CreateDistancedEdge divides each edge's length into
 * POINTS_PER_SEGMENT steps and has the edge prepare its distances before returning it.
 */
using Thiessen.Core.Classic.Fortune;
using Thiessen.CoreGeometry;

namespace Thiessen.Construction.Components
{
    public abstract class ThiessenBoundaryRingConstructor
    {
        protected const double POINTS_PER_SEGMENT = 20.0;

        public abstract IThiessenRing ConstructBoundaryRing( IEngineRing ring );

        protected IThiessenPolygonEdge CreateDistancedEdge( double x1, double y1, double x2, double y2, bool isAbsolute )
        {
            var start = new FortuneVector( x1, y1 );
            var end = new FortuneVector( x2, y2 );
            // The step is the edge length over 20, so a 100-unit edge gets a step of 5 and a
            // zero-length segment gets a step of 0.
            double distanceStep = FortuneComputation.Dist( start, end ) / POINTS_PER_SEGMENT;
            var edge =
                new DistancedPolygonEdge
                    {
                        Start = start,
                        End = end,
                        DistanceStep = distanceStep,
                        IsAbsoluteBoundary = isAbsolute
                    };

            // Distances are prepared only after Start, End and DistanceStep have all been
            // assigned.
            edge.PrepareDistances();

            return edge;
        }
    }

    class AbsoluteThiessenBoundaryRingConstructor : ThiessenBoundaryRingConstructor
    {
        public override IThiessenRing ConstructBoundaryRing( IEngineRing ring )
        {
            var thiessenRing = new ThiessenRing();
            foreach( IEngineSegment segment in ring.ToSegments() )
            {
                IEnginePoint start = segment.FromPoint;
                IEnginePoint end = segment.ToPoint;

                thiessenRing.AddEdge( CreateDistancedEdge( start.X, start.Y, end.X, end.Y, true ) );
            }
            return thiessenRing;
        }
    }

    class SimpleThiessenBoundaryRingConstructor : ThiessenBoundaryRingConstructor
    {
        public override IThiessenRing ConstructBoundaryRing( IEngineRing ring )
        {
            var thiessenRing = new ThiessenRing();
            foreach( IEngineSegment segment in ring.ToSegments() )
            {
                IEnginePoint start = segment.FromPoint;
                IEnginePoint end = segment.ToPoint;

                thiessenRing.AddEdge( CreateDistancedEdge( start.X, start.Y, end.X, end.Y, false ) );
            }
            return thiessenRing;
        }
    }

    class ThiessenBoundaryRingConstructorWithAbsoluteEdges : ThiessenBoundaryRingConstructor
    {
        public IEnginePolygon AbsoluteBoundaryPolygon
        { get; set; }

        public override IThiessenRing ConstructBoundaryRing( IEngineRing ring )
        {
            // The polygon is a settable property handed in by the boundary constructor, so its
            // presence is checked on every ring conversion.
            if( AbsoluteBoundaryPolygon == null )
            {
                throw new System.InvalidOperationException( "Can't build subboundary if AbsoluteBoundaryPolygon is not specified" );
            }

            var thiessenRing = new ThiessenRing();
            foreach( IEngineSegment segment in ring.ToSegments() )
            {
                IEnginePoint start = segment.FromPoint;
                IEnginePoint end = segment.ToPoint;
                IEnginePoint middlePoint = segment.GetPointAtRelativeDistance(0.5);

                // Only the midpoint is tested: a segment whose middle lies outside the absolute
                // polygon counts as absolute even if both ends are inside it.
                bool isAbsoluteEdge = ! AbsoluteBoundaryPolygon.Contains( middlePoint );


                thiessenRing.AddEdge( CreateDistancedEdge( start.X, start.Y, end.X, end.Y, isAbsoluteEdge ) );
            }
            return thiessenRing;
        }
    }
}
