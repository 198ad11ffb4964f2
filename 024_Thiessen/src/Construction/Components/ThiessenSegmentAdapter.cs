/*
 * Adapters filter and re-register Thiessen segments against a boundary, then hand the result to a
 * line collection. Callers set Boundary, LineCollection and Engine, feed segments through
 * AddSegment, and finally call FillCollection. FillCollection lets the subclass finish its
 * registry and pushes the registry's segments into LineCollection. Registering a segment records
 * its parent id, resets it to simple representing points and lets every distanced boundary edge
 * measure its distance to it. The strict adapter leaves splitting and registration to the engine.
 * The permissive adapter clones intersecting segments at once and defers the rest to a proximity
 * test.
 */
using System;
using System.Collections.Generic;
using Thiessen.Core.Classic.Fortune;
using Thiessen.CoreGeometry;
using System.Linq;
using Thiessen.Utilities;

namespace Thiessen.Construction.Components
{
    public abstract class ThiessenLineCollectionAdapter
    {
        protected readonly ThiessenSegmentRegistry
            m_segmentRegistry = new ThiessenSegmentRegistry();

        protected ThiessenLineCollectionAdapter(double tolerance)
        {
            Tolerance = tolerance;
        }

        public double Tolerance
        {
            get;
            private set;
        }

        public IThiessenLineCollection LineCollection
        {
            get; set;
        }

        protected  abstract IThiessenSegmentRegistry MakeSegments();

        public void FillCollection()
        {
            IThiessenSegmentRegistry segmentRegistry = MakeSegments();
            ((IThiessenLineCollectionEdit)LineCollection).SetSegments( segmentRegistry.ThiessenSegments );
        }

        public IThiessenBoundary Boundary
        {
            get; set;
        }
    }

    public abstract class ThiessenSegmentAdapter : ThiessenLineCollectionAdapter
    {
        ThiessenSegmentAdapterEngine m_engine;

        protected ThiessenSegmentAdapter( double tolerance )
            : base( tolerance )
        {
        }

        public ThiessenSegmentAdapterEngine Engine
        {
            get { return m_engine; }
            // Assigning an engine also sets that engine's Adapter to this instance; assigning null
            // leaves the previous engine's back-reference as it was.
            set
            {
                m_engine = value;
                if( m_engine != null )
                {
                    m_engine.Adapter = this;
                }
            }
        }

        public abstract bool AddSegment(IThiessenSegment newSegment);

        protected bool IntersectsBoundaryPolygon(IThiessenSegment newSegment)
        {
            // A boundary with no rings accepts every segment.
            if (Boundary.IsEmpty)
            {
                return true;
            }

            return Boundary.Any(
                ( IThiessenRing boundingPolygon ) => Intersects( boundingPolygon, newSegment ) );
        }

        bool Intersects(IThiessenRing boundingPolygon, IThiessenSegment newSegment)
        {
            return Engine.Intersects(boundingPolygon, newSegment);
        }

        protected void CloneAndRegisterSegment(IThiessenSegment newSegment)
        {
            IThiessenSegment clone = Engine.CloneSegment(newSegment);
            RegisterNewSegment(clone);
        }

        public void RegisterNewSegment( IThiessenSegment newSegment )
        {
            m_segmentRegistry.RegisterParentIdIfRequired( newSegment.ParentID );

            // The segment enters the registry only after every distanced edge on every ring has
            // computed its distance to it.
            newSegment.MakeSimpleRepresentingPoints();
            foreach( IThiessenRing ring in Boundary )
            {
                foreach(IThiessenPolygonEdge edge in ring.Lines)
                {
                    var distancedEdge = edge as DistancedPolygonEdge;
                    if( distancedEdge != null )
                    {
                        distancedEdge.CalculateDistances( newSegment );
                    }
                }
            }
            m_segmentRegistry.RegisterSegment( newSegment );
        }

        public int RegisteredSegmentsCount
        {
            get
            {
                return m_segmentRegistry.RegisteredSegmentsCount;
            }
        }
    }

    public class PossiblyParticipatingThiessenSegmentAdapter : ThiessenSegmentAdapter
    {
        readonly IList<IThiessenSegment>
           m_externalSegments = new List<IThiessenSegment>();

        public PossiblyParticipatingThiessenSegmentAdapter( double tolerance )
            : base( tolerance )
        {
        }

        public override bool AddSegment(IThiessenSegment newSegment)
        {
            return AddSegment(newSegment, false);
        }

        private bool AddSegment(IThiessenSegment newSegment, bool internalCall)
        {
            if (newSegment == null)
            {
                return false;
            }

            // Segments re-added from MakeSegments skip the intersection test, so they are cloned
            // and registered directly instead of being deferred again.
            bool intersects = internalCall || IntersectsBoundaryPolygon(newSegment);
            if (!intersects)
            {
                m_externalSegments.Add(newSegment);
            }
            else
            {
                CloneAndRegisterSegment(newSegment);
            }
            return true;
        }

        protected override IThiessenSegmentRegistry MakeSegments()
        {
            // Deferred segments are tested only after every intersecting segment has passed
            // through RegisterNewSegment; each accepted one is registered at once, so it also
            // updates the edges before the next deferred segment is tested.
            foreach (IThiessenSegment externalSegment in m_externalSegments)
            {
                bool isWideEnoughLine = IsLineCloseEnoughToBoundaryForParticipation(externalSegment);
                if (isWideEnoughLine)
                {
                    AddSegment(externalSegment, true);
                }
            }
            // Clearing the list means a second FillCollection does not retest the same deferred
            // segments.
            m_externalSegments.Clear();
            
            return m_segmentRegistry;
        }

        bool IsLineCloseEnoughToBoundaryForParticipation(IThiessenSegment externalSegment)
        {
            foreach(IThiessenRing ring in Boundary)
            {
                FortuneVector boundaryCentroid = ring.Centroid;

                double centroidToSegmentDistance = externalSegment.GetDistanceToPoint(boundaryCentroid);
                double height = ring.Height;
                double width = ring.Width;

                // For a 6 by 8 ring the half diagonal is 5; a centroid 12 away from the segment
                // gives a minimum possible distance of 7, and one 3 away gives 0.
                double halfDiagonalLength = Math.Sqrt( width*width + height * height ) / 2;
                double minPossibleDistance = Math.Max(0, centroidToSegmentDistance - halfDiagonalLength);
                foreach (IThiessenPolygonEdge thiessenPolygonEdge in ring.Lines)
                {
                    var distancedPolygonEdge = thiessenPolygonEdge as DistancedPolygonEdge;

                    // The segment joins as soon as any distanced edge of any ring is reachable at
                    // that minimum distance and reports the segment as closer; because of
                    // short-circuiting, IsCloserThanPrevious is called only for reachable edges.
                    var shouldTestSegmentIntersectionWithTheEdge =
                        distancedPolygonEdge != null 
                        && !distancedPolygonEdge.NoChanceReachingEdge(minPossibleDistance) 
                        && distancedPolygonEdge.IsCloserThanPrevious(externalSegment);
                    if (shouldTestSegmentIntersectionWithTheEdge)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    public class StrictThiessenSegmentAdapter : ThiessenSegmentAdapter
    {
        public StrictThiessenSegmentAdapter( double tolerance )
            : base( tolerance )
        {
        }

        public override bool AddSegment( IThiessenSegment newSegment )
        {
            if (newSegment == null)
            {
                return false;
            }
            // Non-intersecting segments are dropped with false, and for the rest the engine's
            // split result becomes the return value.
            if( ! IntersectsBoundaryPolygon( newSegment ) )
            {
                return false;
            }
            return Engine.SplitByBoundaryAndRegister(newSegment);
        }

        protected override IThiessenSegmentRegistry MakeSegments()
        {
            // Nothing is deferred in strict mode, so the registry is returned as it stands after
            // the AddSegment calls.
            return m_segmentRegistry;
        }
    }
}
