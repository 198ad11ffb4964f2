/*
 * Wraps one straight engine segment together with its parent id, local id, FortuneVector
 * endpoints, and a set of representing points kept sorted by distance from the first one.
 * MakeSimpleRepresentingPoints seeds that set: a midpoint for short segments, or two points set in
 * by the tolerance from each end for longer ones. AddRepresentationPointWithToleranceControl only
 * adds points after this seeding. The extent is read from the segment once and cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thiessen.Core.Classic.Diagrams;
using Thiessen.Core.Classic.Fortune;
using Thiessen.CoreGeometry;
using Thiessen.Utilities;

namespace Thiessen.Construction.Components
{
    public class ThiessenSegment : IThiessenSegment, IThiessenSegmentEdit
    {
        /// <summary>
        /// Orders and matches the distance keys of RepresentingVectors, including the TryGetValue
        /// lookup when a point is added.
        /// </summary>
        private readonly RepresentationDistanceComparer m_distanceComparer;
        protected readonly double m_tolerance;
        protected readonly double m_startOffset;

        public ThiessenSegment(IEngineSegment segment, string parentID, int localID, double tolerance)
        {
            ParentID = parentID;
            LocalID = localID;
            Segment = segment;
            From = new FortuneVector(segment.FromPoint.X, segment.FromPoint.Y);
            To = new FortuneVector(segment.ToPoint.X, segment.ToPoint.Y);
            m_tolerance = tolerance;
            m_startOffset = tolerance; //need to have greater distance from start than it is in db.
            m_distanceComparer = new RepresentationDistanceComparer(tolerance);
            RepresentingVectors = new SortedList<double, FortuneVector>(m_distanceComparer);
        }

        public string ParentID { get; private set; }
        public int LocalID { get; private set; }
        
        protected SortedList<double, FortuneVector> RepresentingVectors { get; set; }
        public FortuneVector From { get; protected set; }
        public FortuneVector To { get; protected set; }
        private Extent m_extent;

        public Extent GetExtent()
        {
            // Cached on the first call; replacing Segment later does not refresh it.
            if (m_extent == null)
            {
                m_extent = CreateExtent();
            }
            return m_extent;
        }

        public void SetLocalId(int newLocalId)
        {
            LocalID = newLocalId;
        }

        public void AddRepresentationPointWithToleranceControl(double x, double y)
        {
            // Nothing is added before seeding.
            if (RepresentationPointsCount == 0)
            {
                return;
            }
            var newPoint = new FortuneVector(x, y);
            // SortedList's indexer takes a key, so this reads the point stored under key 0, the
            // first seeded point. Example: seeded at (0,0), a new point (3,4) is stored under key
            // 5 unless the comparer finds that key already present.
            var distance = DistanceBetweenTwoVectors(RepresentingVectors[0], newPoint);
            FortuneVector fortuneVector;
            if (!RepresentingVectors.TryGetValue(distance, out fortuneVector))
            {
                RepresentingVectors.Add(distance, newPoint);
            }
        }

        public int RepresentationPointsCount
        {
            get { return RepresentingVectors.Count; }
        }

        public bool RepresentedBySeveralPoints
        {
            get { return RepresentationPointsCount > 1; }
        }

        public IEnumerable<FortuneVector> RepresentingPointsAsVectors
        {
            get { return RepresentingVectors.Values; }
        }

        public IEngineSegment Segment { get; set; }

        private double DistanceBetweenTwoVectors(FortuneVector vector1, FortuneVector vector2)
        {
            if (vector1 != null && vector2 != null)
            {
                return Math.Sqrt(Math.Pow(vector1.X - vector2.X, 2) + Math.Pow(vector1.Y - vector2.Y, 2));
            }
            // Returns NaN when either vector is null.
            return Double.NaN;
        }

        private Extent CreateExtent()
        {
            return Segment.ShapeExtent;
        }

        public double GetLength()
        {
            if (Segment == null)
            {
                return 0;
            }
            return Segment.Length;
        }

        private IEnginePoint m_startRepresentationPoint;
        private IEnginePoint m_endRepresentationPoint;


        public void MakeSimpleRepresentingPoints()
        {
            if (!Segment.IsEmpty && m_tolerance >= 0)
            {
                // Example with tolerance 1: a segment 3 long gets one midpoint at key 0, while a
                // segment 10 long gets points at 1 and 9, keyed 0 and 8. SortedList.Add throws on
                // a duplicate key, so a second call fails once key 0 is stored.
                if (Segment.Length < 4 * m_tolerance)
                {
                    var middlePoint = Segment.GetPointAtRelativeDistance(.5d);
                    if (!middlePoint.IsEmpty)
                    {
                        m_startRepresentationPoint = middlePoint;
                        RepresentingVectors.Add(0d, new FortuneVector(middlePoint.X, middlePoint.Y));
                    }
                }
                else
                {
                    var singleStart = Segment.GetPointAtAbsoluteDistance(m_startOffset);
                    if (!singleStart.IsEmpty)
                    {
                        m_startRepresentationPoint = singleStart;
                        RepresentingVectors.Add(0, new FortuneVector(singleStart.X, singleStart.Y));
                    }


                    var singleEnd = Segment.GetPointAtAbsoluteDistance(Segment.Length - m_startOffset);
                    if (!singleEnd.IsEmpty)
                    {
                        m_endRepresentationPoint = singleEnd;
                        RepresentingVectors.Add(Thiessen.Utilities.ThiessenConstructionUtilties.Distance(singleStart,singleEnd), new FortuneVector(singleEnd.X, singleEnd.Y));
                    }
                }
            }

        }

        public IEnginePoint GetStartPointWithOffset()
        {
            // Uses the same length rule as MakeSimpleRepresentingPoints, computed afresh without
            // touching the stored points.
            if (Segment.Length < 4 * m_tolerance)
            {
                return Segment.GetPointAtRelativeDistance(.5d);
            }
            return Segment.GetPointAtAbsoluteDistance(m_startOffset);
        }

        public IEnginePoint GetEndPointWithOffset()
        {
            if (Segment.Length < 4*m_tolerance)
            {
                return Segment.GetPointAtRelativeDistance(.5d);
            }
            return Segment.GetPointAtAbsoluteDistance(Segment.Length - m_startOffset);
        }

        public IEnginePoint QueryFirstRepresentingPoint()
        {
            // Clones the point stored by MakeSimpleRepresentingPoints, so that method must run
            // first. For short segments the first point is the midpoint.
            return m_startRepresentationPoint.CreateClone<IEnginePoint>();
        }

        public IEnginePoint QueryLastRepresentingPoint()
        {
            return m_endRepresentationPoint.CreateClone<IEnginePoint>();
        }

        public double GetDistanceToPoint(FortuneVector point)
        {
            return Segment.GetDistanceToPoint(point);
        }
    }
}
