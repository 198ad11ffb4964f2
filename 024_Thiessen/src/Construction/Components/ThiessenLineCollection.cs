/*
 * Holds the Thiessen segments for one boundary together with a distance tolerance, and derives
 * filtered subcollections and representing point sets from them. AddComplexRepresentationPoints
 * places evenly spaced points along each segment that is long enough. The two subcollection
 * methods feed segments through a segment adapter bound to a new collection, and that collection
 * then receives the adapter's segments through SetSegments. GetRepresentingGeometries groups
 * representing points by parent id into one multipoint per integer oid.
 * RepresentationDistanceComparer orders doubles but treats values closer than 1.9 tolerances as
 * equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Thiessen.Core.Classic.Fortune;
using Thiessen.CoreGeometry;
using Thiessen.Utilities;

namespace Thiessen.Construction.Components
{
    public class RepresentationDistanceComparer : IComparer<double>, System.Collections.IComparer
    {
        private readonly double m_tolerance;

        public RepresentationDistanceComparer( double tolerance )
        {
            m_tolerance = tolerance;
        }

        public int Compare( double x, double y )
        {
            double difference = Math.Abs( x - y );
            // With tolerance 1, 3.0 and 4.5 differ by 1.5 and compare equal, while 3.0 and 5.0
            // order normally; equality under this rule is not transitive, since 4.5 also equals
            // 6.0 but 3.0 is less than 6.0.
            bool effectivelyEqual = ( difference < 1.9 * m_tolerance );
            if( effectivelyEqual )
            {
                return 0;
            }
            else
            {
                return x.CompareTo( y );
            }
        }

        public int Compare(object x, object y)
        {
            // Any non-double argument, a boxed int included, makes the pair compare as equal.
            if (x is double && y is double)
            {
                return Compare((double) x, (double) y);
            }
            return 0;
        }
    }

    public class ThiessenLineCollection : IThiessenLineCollection, IThiessenLineCollectionEdit
    {
        IThiessenSegmentCollection m_thiessenSegments
            = new ThiessenSegmentCollection();

        
        public ThiessenLineCollection( double tolerance )
        {
            Tolerance = tolerance;
            // A new collection starts with an empty boundary until SetBoundary replaces it.
            Boundary = new ThiessenBoundary();
        }

        public double Tolerance
        {
            get;
            private set;
        }

        IThiessenBoundary Boundary
        {
            get; set;
        }

        public void SetBoundary( IThiessenBoundary boundary )
        {
            Boundary = boundary;
        }

        public double TotalLength
        {
            get
            {
                return m_thiessenSegments.TotalLength;
            }
        }

        void IThiessenLineCollectionEdit.SetSegments(
            IThiessenSegmentCollection segments )
        {
            m_thiessenSegments = segments;
        }

        /// <summary>
        /// Adds grid of points on bisecting lines between 
        /// segment From and To points 
        /// </summary>
        public void AddComplexRepresentationPoints()
        {
            if( m_thiessenSegments.SegmentsCount == 0 )
            {
                return;
            }

            // Under ten segments the work runs inline. At ten or more, each eligible segment gets
            // its own task and the call blocks until all tasks finish, so different segments
            // receive representation points concurrently.
            if( m_thiessenSegments.SegmentsCount < 10 )
            {
                for( int i = 0; i < m_thiessenSegments.SegmentsCount; i++ )
                {
                    IThiessenSegment segment = m_thiessenSegments[i];
                    if (IsSegmentTooSmall(segment))
                    {
                        continue;
                    }
                    AddComplexRepresentationPoints( m_thiessenSegments[i] );
                }
            }
            else
            {
                var tasks = new List<Task>();
                for( int i = 0; i < m_thiessenSegments.SegmentsCount; i++ )
                {
                    IThiessenSegment segment = m_thiessenSegments[i];
                    if (IsSegmentTooSmall(segment))
                    {
                        continue;
                    }

                    tasks.Add( Task.Factory.StartNew( ( state ) =>
                        {
                            AddComplexRepresentationPoints( (IThiessenSegment)state );
                        }
                        , segment ) );
                }
                Task.WaitAll( tasks.ToArray() );
            }
        }

        bool IsSegmentTooSmall(IThiessenSegment segment)
        {
            double doubleTolerance = 2 * Tolerance;
            double segmentLength = segment.GetLength();
            // Reduces to length <= Tolerance: with tolerance 0.5 a segment of length 0.5 is
            // skipped and one of length 0.6 is not.
            return 2*segmentLength <= doubleTolerance;
        }

        /// <summary>
        /// Walks inward from both ends in steps of Tolerance, adding a mirrored pair of points per
        /// step until the step passes the midpoint. With tolerance 1 and a segment of length 5,
        /// radius takes the values 1 and 2, giving points at distances 1 and 4, then 2 and 3.
        /// </summary>
        void AddComplexRepresentationPoints( IThiessenSegment thiessenSegment )
        {
            double doubleTolerance = 2 * Tolerance;

            double totalDistance = FortuneVector.Distance( thiessenSegment.From, thiessenSegment.To );

            double radius = doubleTolerance / 2;

            double init0X = thiessenSegment.From.X;
            double init1X = thiessenSegment.To.X;
            double init0Y = thiessenSegment.From.Y;
            double init1Y = thiessenSegment.To.Y;

            while(  radius <= totalDistance / 2  )
            {
                double distance0 = totalDistance - radius;

                double x0 = init0X + ( init1X - init0X ) * radius / totalDistance;
                double y0 = init0Y + ( init1Y - init0Y ) * radius / totalDistance;

                double x1 = init0X + ( init1X - init0X ) * distance0 / totalDistance;
                double y1 = init0Y + ( init1Y - init0Y ) * distance0 / totalDistance;

                thiessenSegment.AddRepresentationPointWithToleranceControl( x0, y0 );
                // When radius is exactly half the length the two points coincide, for example
                // length 4 with tolerance 1 gives 2 and 2, so only one point is added.
                if( ! ( x0 == x1 && y0 == y1 ) )
                {
                    thiessenSegment.AddRepresentationPointWithToleranceControl( x1, y1 );
                }

                radius += doubleTolerance / 2;
            }
        }

        public IEnumerable<IThiessenSegment> Segments
        {
            get 
            {
                return m_thiessenSegments;
            }
        }

        internal IList<IThiessenSegment> this[ string parentId ]
        {
            get
            {
                return m_thiessenSegments.GetSegmentsByParent( parentId );
            }
        }

        /// <summary>
        /// Keeps segments whose ParentID is in parentIds, or all segments when parentIds is null,
        /// then lets the strict adapter drop those that miss the boundary and hand the rest to the
        /// engine.
        /// </summary>
        public IThiessenLineCollection 
            MakeStrictlyFilteredSubcollection( HashSet<string> parentIds, IThiessenBoundary thiessenBoundary )
        {
            ThiessenLineCollection subcollection = CreateLineCollection();
            subcollection.SetBoundary( thiessenBoundary );

            var adapter = new StrictThiessenSegmentAdapter( Tolerance )
            {
              Boundary = thiessenBoundary,
              LineCollection = subcollection,
              Engine = CreateSegmentAdapterEngine()
            };

            foreach (IThiessenSegment thiessenSegment in m_thiessenSegments)
            {
                if (parentIds != null && ! parentIds.Contains(thiessenSegment.ParentID))
                    continue;
                    
                adapter.AddSegment(thiessenSegment);
            }
            adapter.FillCollection();
            return subcollection;
        }

        /// <summary>
        /// Every segment is offered to the adapter; those that miss the boundary are held back and
        /// may still join during FillCollection if they are close enough to it.
        /// </summary>
        public IThiessenLineCollection MakeSubcollectionByBoundary( IThiessenBoundary newBoundary )
        {
            ThiessenLineCollection subcollection = CreateLineCollection();
            subcollection.SetBoundary( newBoundary );

            var adapter = new PossiblyParticipatingThiessenSegmentAdapter( Tolerance )
            {
                Boundary = newBoundary,
                LineCollection = subcollection,
                Engine = CreateSegmentAdapterEngine()
            };

            foreach( IThiessenSegment thiessenSegment in m_thiessenSegments )
            {
                adapter.AddSegment( thiessenSegment );
            }
            adapter.FillCollection();
            return subcollection;
        }

        ThiessenLineCollection CreateLineCollection()
        {
            return new ThiessenLineCollection( Tolerance );
        }

        public IThiessenLineBindingCollection GetRepresentingGeometries()
        {
            var geometries = new Thiessen.Topology.ThiessenLineBindingCollection();

            foreach( string parentId in m_thiessenSegments.ParentIds )
            {
                // Parent ids are parsed as integers, so a non-numeric parent id throws
                // FormatException.
                int parentOid = int.Parse( parentId );
                var segmentsList = m_thiessenSegments.GetSegmentsByParent( parentId );

                if( segmentsList.Count > 0 )
                {

                    IEngineMultipoint multipoint =
                        EngineGeometryFactory.Default.CreateCompatibleMultipoint( segmentsList[ 0 ].Segment );

                    for( int i = 0; i < segmentsList.Count; i++ )
                    {
                        IThiessenSegment thiessenSegment = segmentsList[ i ];
                        // Each segment contributes its first representing point, and the last
                        // segment adds its last point too when it has several, so three segments
                        // give three or four points.
                        multipoint.AddPoint( thiessenSegment.QueryFirstRepresentingPoint() );
                    }

                    IThiessenSegment lastSegment = segmentsList[ segmentsList.Count - 1 ];
                    if( lastSegment.RepresentedBySeveralPoints )
                    {
                        multipoint.AddPoint( lastSegment.QueryLastRepresentingPoint() );
                    }

                    geometries.Add( new Thiessen.Topology.ThiessenLineBinding( parentOid ) { Shape = multipoint});
                }
            }
            return geometries;
        }

        /// <summary>
        /// Polygon overload: wraps the polygon as a boundary whose edges are all non-absolute, then
        /// delegates.
        /// </summary>
        public IThiessenLineCollection MakeSubcollectionByBoundary( IEnginePolygon newBoundary )
        {
            IThiessenBoundary thiessenBoundary = ThiessenBoundary.FromPolygon( newBoundary );
            return MakeSubcollectionByBoundary( thiessenBoundary );
        }

        public IThiessenLineCollection MakeStrictlyFilteredSubcollection( HashSet<string> parentIds, IEnginePolygon newBoundary )
        {
            IThiessenBoundary thiessenBoundary = ThiessenBoundary.FromPolygon( newBoundary );
            return MakeStrictlyFilteredSubcollection(parentIds, thiessenBoundary);
        }

        ThiessenSegmentAdapterEngine CreateSegmentAdapterEngine()
        {
            return new ThiessenSegmentAdapterEngine();
        }
    }
}
