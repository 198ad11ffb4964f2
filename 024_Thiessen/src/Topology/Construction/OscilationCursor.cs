using Thiessen.Core.Classic.Fortune;
using Thiessen.CoreGeometry;
using Thiessen.Utilities;

namespace Thiessen.Topology.Construction
{
    /// <summary>
    /// Process geometries with extremelly sharp curves (segments and angles)
    /// </summary>
    public class OscilationCursor : IOscilationCursor
    {

        /// <summary>
        /// A run needs at least 3 segments, because only a run with linear segments on both sides
        /// can be judged.
        /// </summary>
        private const int MIN_OSCILATION_SEGMENT_COUNT = 3;//must be at least 3, because only sourounded with two linear regions, such rule can be assessed

        #region Properties
        public ISimpleTopologyEdge Edge { get; set; }
        public double GeneralizationTolerance { get; set; }
        public double OscilationTolerance { get; set; }

        private IEngineSegment CurrentSegment
        {
            get { return Edge.Geometry.GetSegment(m_position); }
        }
        #endregion
        #region Public methods

        public void EliminateOscilation()
        {
            PrepareEdgeShape();
            Reset();
            while (MoveNext())
            {
                bool canCurrentSegmentBaseInOscilationSegment = CanCurrentSegmentBeOscilationSegment();
                if (IsOscilationStartUndefined())
                {
                    if (canCurrentSegmentBaseInOscilationSegment)
                        m_oscillationStart = m_position;
                    continue;//skip to the segment which is the start of curve, oscilated or not
                }
                bool isEnoughForOscilation = IsEnoughForOscilationAnalysis(m_oscillationStart, m_position);
                // A line segment that keeps the run oscillating, or a run still too short to
                // judge, extends the candidate run.
                if (canCurrentSegmentBaseInOscilationSegment
                    && (!isEnoughForOscilation
                    || IsOscilation(m_oscillationStart, m_position)))
                    continue; // skip to the next segment to be evaluated in the same manner
                /// the end of oscilation is reached or preceding region is just not oscilation at all
                if (!IsEnoughForOscilationAnalysis(m_oscillationStart, m_position - 1) ||
                    !IsOscilation(m_oscillationStart, m_position - 1))
                {
                    MoveOscilationStartByOne();//otherwise, remove checking portion of segments from the beggining
                    continue;
                }
                ReplaceOscilationWithoutCurrent();
                ResetOscilationStart();
                ///and begin new loop of analysing
            }
            /// if the oscilation is left to the end, replace it anyway but remind
            /// that some segment may belong to next oscilation negleting it will be lost eventually
            if (!IsOscilationStartUndefined() && IsOscilationLeftUntilEnd())
                ReplaceOscilationWithoutCurrent();

        }


        #endregion
        #region Implementation
        private int m_position = -1;
        private int m_oscillationStart = -1;

        private void Reset()
        {
            m_position = -1;
            m_oscillationStart = -1;
        }


        private bool MoveNext()
        {
            if (Edge == null)
                return false;
            m_position++;
            // Segment count is one less than the coordinate count, so the position stops at Count
            // - 2.
            return m_position < Edge.SegmentCoordinates.Count - 1;
        }

        private bool IsEnoughForOscilationAnalysis(int startPosition, int endPosition)
        {
            int segmentCount = endPosition - startPosition + 1;
            return segmentCount >= MIN_OSCILATION_SEGMENT_COUNT;
        }

        private bool IsNotRealOscilation(int endPosition)
        {
            return IsOscilationStartUndefined() || !IsEnoughForOscilationAnalysis(m_oscillationStart, endPosition);
        }

        private bool IsOscilationLeftUntilEnd()
        {
            return IsOscilation(m_oscillationStart, Edge.SegmentCoordinates.Count - 2);
        }

        private void MoveOscilationStartByOne()
        {
            m_oscillationStart++;
            /// now the position must be set at least close to the new search segment start 
            /// - since it is shifted to the start and analysed only for the next step
            /// the nearest enough step was when the position was at the third above the oscilation start
            /// - since previous step triggered step back - that may need to analyse if it is really
            /// oscilation
            m_position = m_oscillationStart + MIN_OSCILATION_SEGMENT_COUNT - 2;//2 is for analysis heve the access to points of adjacent segments
        }

        private void ResetOscilationStart()
        {
            m_oscillationStart = -1;
        }

        private bool IsOscilationStartUndefined()
        {
            return m_oscillationStart < 0;
        }

        /// <summary>
        /// Every inner segment must cross the chord, and the crossings must move steadily along it
        /// from start toward end. No step may exceed OscilationTolerance or reach 4 times the
        /// larger offset of that segment's ends from the chord.
        /// </summary>
        private bool IsOscilation(int startIndex, int endIndex)
        {
            if (startIndex == endIndex)
                return false;
            if (startIndex > endIndex)
                return false;
            ITopologyCoordinate s = Edge.SegmentCoordinates[startIndex];
            ITopologyCoordinate f = Edge.SegmentCoordinates[endIndex + 1];
            var connectingLine = new GeometryLine(s.X, s.Y, f.X, f.Y);

            /// it seems ok not to check for comparability, since the parts are connected continuously
            /// the reference line is virtual and we want to evaluate the behavior comparing to this virtual base line
            /// using the connected curve. Since the segment connections of the ference and candidate may differ, 
            /// we can not just compare corresponding points. Distances to the virtual line can be compared.

            double refLength = FortuneComputation.Dist(s.X, s.Y, connectingLine.StartX, connectingLine.StartY);
            for (int i = startIndex + 1; i < endIndex; i++)
            {
                ITopologyCoordinate c = Edge.SegmentCoordinates[i];
                ITopologyCoordinate n = Edge.SegmentCoordinates[i + 1];
                if (!connectingLine.SeparatesTwoPoints(c.X, c.Y, n.X, n.Y))
                    return false;
                var nextSegmentLine = new GeometryLine(c.X, c.Y, n.X, n.Y);
                double intersectionX, intersectionY;
                connectingLine.GetIntersection(nextSegmentLine, out intersectionX, out intersectionY);
                // A MaxValue coordinate marks segments parallel to the chord, which count as no
                // oscillation.
                if (intersectionX == double.MaxValue || intersectionY == double.MaxValue)
                    return false;
                double currentTolerance = System.Math.Max(connectingLine.GetDistanceFromPoint(c.X, c.Y),
                    connectingLine.GetDistanceFromPoint(n.X, n.Y));
                double dist = FortuneComputation.Dist(intersectionX, intersectionY, connectingLine.StartX, connectingLine.StartY);
                if (dist - refLength > OscilationTolerance || dist < refLength)
                    return false;
                if (dist - refLength >= 4 * currentTolerance) return false;
                refLength = dist;
            }
            // The final endpoint f must also advance within the same two limits.
            double dist1 = FortuneComputation.Dist(f.X, f.Y, connectingLine.StartX, connectingLine.StartY);
            ITopologyCoordinate fc = Edge.SegmentCoordinates[endIndex];
            ITopologyCoordinate fn = Edge.SegmentCoordinates[endIndex + 1];
            double currentTolerance1 = System.Math.Max(connectingLine.GetDistanceFromPoint(fc.X, fc.Y),
                connectingLine.GetDistanceFromPoint(fn.X, fn.Y));

            if (dist1 - refLength > OscilationTolerance || dist1 < refLength)
                return false;
            if (dist1 - refLength >= 4 * currentTolerance1) return false;
            return true;
        }

        private void RemoveIntermediatePoints(int startIndex, int count)
        {
            for (int i = 0; i < count; i++)
                Edge.SegmentCoordinates.RemoveAt(startIndex);
        }

        private bool CanCurrentSegmentBeOscilationSegment()
        {
            return CurrentSegment.IsLineSegment;
        }

        private void PrepareEdgeShape()
        {
            var edgeGeometry = Edge.Geometry;
            // Geometry is generalized first, and the coordinate list is rebuilt from it so the two
            // stay in step.
            if (GeneralizationTolerance > 0)
                edgeGeometry.Generalize(GeneralizationTolerance);
            Edge.UpdateSegmentCoordinatesByGeometry();
        }

        private void ReplaceOscilationWithoutCurrent()
        {
            int endOscilation = m_position - 1;
            if (IsNotRealOscilation(endOscilation))
                return;

            var edgeGeometry = Edge.Geometry;
            IEngineSegment replaceSegment = EngineGeometryFactory.Default.CreateLineSegment(
                edgeGeometry.GetSegment(m_oscillationStart).FromPoint,
                edgeGeometry.GetSegment(endOscilation).ToPoint);
            int replaceCount = endOscilation - m_oscillationStart + 1;
            edgeGeometry.ReplaceSegments(m_oscillationStart, replaceCount, new[] { replaceSegment });
            // The first and last coordinates of the run stay, since the replacement segment joins
            // them. Only the inner coordinates are removed.
            RemoveIntermediatePoints(m_oscillationStart + 1, replaceCount - 1);
            // Scanning resumes at the new segment so it can start the next run.
            m_position = m_oscillationStart;
            // Segments and coordinates must stay in step, with coordinates equal to segments + 1.
            if (edgeGeometry.SegmentCount != Edge.SegmentCoordinates.Count - 1)
                throw new System.Exception("Edge integrity is violated");
        }

        #endregion
    }
}
