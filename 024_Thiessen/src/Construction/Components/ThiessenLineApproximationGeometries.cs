/*
 * Collects representation points for one parent line, per segment, keyed by the segment's local
 * id, and returns them either as stored or sorted along each segment. AddRepresentationPoint
 * creates a list the first time an id is seen and appends to it.
 * GetSegmentRepresentationsFromStartToEnd sorts each list in place, so the stored lists keep the
 * new order afterwards.
 */
using System;
using System.Collections.Generic;
using Thiessen.Core.Classic.Fortune;

namespace Thiessen.Construction.Components
{
    public class ThiessenLineApproximationGeometries
    {
        public ThiessenLineApproximationGeometries() { }

        public string ParentLineId
        {
            set;
            get;
        }

        public void AddRepresentationPoint(int segmentLocalId, FortuneVector representationPoint)
        {
            List<FortuneVector> resultPoints;
            if (!this.m_representationLineSegmentPoints.TryGetValue(segmentLocalId, out resultPoints))
            {
                resultPoints = new List<FortuneVector>();
                this.m_representationLineSegmentPoints.Add(segmentLocalId, resultPoints);
            }
            resultPoints.Add(representationPoint);
        }
        
        public IEnumerable<List<FortuneVector>> SegmentRepresentations
        {
            get
            {
                // Lists come out in the dictionary's enumeration order, not sorted by id.
                return this.m_representationLineSegmentPoints.Values;   
            }
        }

        public IEnumerable<List<FortuneVector>> GetSegmentRepresentationsFromStartToEnd()
        {
            foreach (List<FortuneVector> segmentPoints in this.SegmentRepresentations)
            {
                if (segmentPoints.Count > 1)
                {
                    // The direction comes from the list's current first and last points, taken
                    // before sorting.
                    PointStartEndSorter pointSorter = new PointStartEndSorter(segmentPoints[0], segmentPoints[segmentPoints.Count - 1]);
                    segmentPoints.Sort(pointSorter.Sort);
                }
                yield return segmentPoints;
            }
        }

        private readonly Dictionary<int, List<FortuneVector>> m_representationLineSegmentPoints = new Dictionary<int, List<FortuneVector>>();

        private class PointStartEndSorter
        {
            private readonly FortuneVector m_start;
            private readonly FortuneVector m_end;
            
            public PointStartEndSorter(FortuneVector start, FortuneVector end)
            {
                this.m_start = start;
                this.m_end = end;
            }
            public int Sort(FortuneVector v1, FortuneVector v2)
            {
                double t1;
                double t2;
                // Points are ordered by their parameter from start to end, measured on X unless
                // start and end share an X, in which case on Y. Example: with start (0,0) and end
                // (4,2), point (2,1) gets 0.5 and (1,3) gets 0.25, so (1,3) sorts first.
                if (this.m_end.X == this.m_start.X)
                {
                    t1 = (v1.Y - this.m_start.Y)/(this.m_end.Y - this.m_start.Y);
                    t2 = (v2.Y - this.m_start.Y) / (this.m_end.Y - this.m_start.Y);
                }
                else
                {
                    t1 = (v1.X - this.m_start.X) / (this.m_end.X - this.m_start.X);
                    t2 = (v2.X - this.m_start.X) / (this.m_end.X - this.m_start.X);
                }
                return t1.CompareTo(t2);
            }
        }
    }
}
