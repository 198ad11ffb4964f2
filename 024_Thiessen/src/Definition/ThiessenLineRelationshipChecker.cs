/*
 * Classifies how a new polyline relates to an existing one by setting Overlap and Cross on a
 * LineRelationship. When both lines are straight-only, segment pairs are compared with
 * tolerance-based distance rules. Otherwise a buffer of the new line is used for overlap and
 * crossing tests. Tolerance is 0 until set, and at 0 no distance counts as within tolerance.
 */
using System;
using System.Linq;
using Thiessen.CoreGeometry;
using Thiessen.Utilities;

namespace Thiessen.Definition
{
    public class ThiessenLineRelationshipChecker : IThiessenLineRelationshipChecker
    {
        /// <summary>
        /// These are created lazily and reused by every segment check, so one checker instance
        /// shares them across calls.
        /// </summary>
        private GeometryLine m_existingLine;
        private GeometryLine m_newLine;

        #region IThiessenLineRelationshipChecker Members

        public double Tolerance { get; set; }

        public ILineRelationship GetPolylineRelationship(IThiessenLine newThiessenLine, IThiessenLine existingThiessenLine, ILineProperties lineProperties)
        {
            var existingPolyline = existingThiessenLine.Polyline;
            var newPolyline = newThiessenLine.Polyline;

            var relationship = new LineRelationship();
            var lineSegmentsOnly = lineProperties.ContainsLinesOnly;
            // Straight-only status comes from lineProperties for the new line and from the cached
            // flag for the existing one. Every segment pair writes into the same relationship, and
            // flags are only ever set to true, so one overlapping or crossing pair is enough.
            if(lineSegmentsOnly && existingThiessenLine.ContainLinesOnly)
            {
                var isNewLineSegment = lineProperties.IsSingleLineSegment;
                if(existingThiessenLine.IsSingleSegmentLine && isNewLineSegment)
                    CheckLineSegmentRelationship(newPolyline.ToSegments().First(), existingPolyline.ToSegments().First(), relationship);
                else
                {
                    foreach(var line1 in newPolyline.ToSegments() )
                        foreach(var line2 in existingPolyline.ToSegments())
                            CheckLineSegmentRelationship(line1, line2, relationship);
                }

                return relationship;
            }
            return GetComplexPolylineRelationship(newPolyline, existingPolyline);
        }

        private ILineRelationship GetComplexPolylineRelationship(IEnginePolyline newPolyline, IEnginePolyline existingPolyline)
        {
            var relationship = new LineRelationship();
            // Buffering by a quarter of Tolerance lets near-touching lines count as intersecting.
            // A strong overlap returns Overlap alone, without testing for a cross.
            var newPolygon = newPolyline.Buffer(Tolerance/4);
            if(!newPolygon.IsAnyhowIntersecting(existingPolyline))
                return relationship; /*no intersection at all*/
            
            if(newPolygon.IsStrongOverlapping(existingPolyline))
            {
                relationship.Overlap = true;
                return relationship;
            }

            relationship.Cross = newPolyline.IsCrossingPolyline(existingPolyline);
            return relationship;
        }

        private void CheckLineSegmentRelationship(IEngineSegment line1, IEngineSegment line2, ILineRelationship lineRelationship)
        {
            var line1Length = ThiessenConstructionUtilties.Distance(line1.FromPoint, line1.ToPoint);
            var line2Length = ThiessenConstructionUtilties.Distance(line2.FromPoint, line2.ToPoint);
            var d1 = ThiessenConstructionUtilties.Distance(line1.FromPoint, line2.ToPoint);
            var d4 = ThiessenConstructionUtilties.Distance(line1.ToPoint, line2.FromPoint);
            // d1 and d4 compare the ends in head-to-tail order. When exactly one pair meets, the
            // segments overlap if the far ends are |len1 − len2| apart. Example: (0,0)-(4,0) and
            // (2,0)-(0,0) give d1 = 0, d4 = 2 and a length difference of 2, so they overlap. With
            // (-2,0)-(0,0), d4 = 6, so neither flag is set.
            if((d1 < Tolerance && d4 >= Tolerance) || (d1 >= Tolerance && d4 < Tolerance))
            {
                if(Math.Abs(Math.Abs(line1Length - line2Length) - (Math.Max(d4, d1))) < Tolerance)
                    lineRelationship.Overlap = true;
                return;
            }

            var d2 = ThiessenConstructionUtilties.Distance(line1.FromPoint, line2.FromPoint);
            var d3 = ThiessenConstructionUtilties.Distance(line1.ToPoint, line2.ToPoint);
            // The same rule for ends meeting in the same order, with line1.From near line2.From or
            // line1.To near line2.To.
            if((d2 < Tolerance && d3 >= Tolerance) || (d2 >= Tolerance && d3 < Tolerance))
            {
                if(Math.Abs(Math.Abs(line1Length - line2Length) - (Math.Max(d3, d2))) < Tolerance)
                    lineRelationship.Overlap = true;
                return;
            }

            // Both ends match, forwards or reversed, so the segments coincide.
            if((d2 < Tolerance && d3 < Tolerance) || (d1 < Tolerance && d4 < Tolerance))
            {
                lineRelationship.Overlap = true;
                return;
            }

            var d5 = line2.GetDistanceToPoint(line1.FromPoint);
            var d6 = line2.GetDistanceToPoint(line1.ToPoint);
            var d7 = line1.GetDistanceToPoint(line2.FromPoint);
            var d8 = line1.GetDistanceToPoint(line2.ToPoint);

            // Overlap means both ends of one segment lie within Tolerance of the other, or one end
            // of each lies on the other at two separate points.
            if(
                (d5 < Tolerance && d6 < Tolerance) ||
                (d7 < Tolerance && d8 < Tolerance) ||
                (d5 < Tolerance && d7 < Tolerance && ThiessenConstructionUtilties.Distance(line1.FromPoint, line2.FromPoint) > Tolerance) ||
                (d6 < Tolerance && d7 < Tolerance && ThiessenConstructionUtilties.Distance(line1.ToPoint, line2.FromPoint) > Tolerance) ||
                (d5 < Tolerance && d8 < Tolerance && ThiessenConstructionUtilties.Distance(line1.FromPoint, line2.ToPoint) > Tolerance) ||
                (d6 < Tolerance && d8 < Tolerance && ThiessenConstructionUtilties.Distance(line1.ToPoint, line2.ToPoint) > Tolerance)
                )
            {
                lineRelationship.Overlap = true;
                return;
            }

            // A single endpoint touching the other segment, as in a T-junction, is reported as a
            // cross.
            if(d5 < Tolerance || d6 < Tolerance || d7 < Tolerance || d8 < Tolerance)
            {
                lineRelationship.Cross = true;
                return;
            }

            if(m_existingLine == null)
                m_existingLine = new GeometryLine();
            
            if(m_newLine == null)
                m_newLine = new GeometryLine();

            m_existingLine.Initialize(line2.FromPoint, line2.ToPoint);
            m_newLine.Initialize(line1.FromPoint, line1.ToPoint);
            // Each segment's line must separate the other's endpoints. |= keeps a cross already
            // found for an earlier pair.
            lineRelationship.Cross |= m_existingLine.SeparatesTwoPoints(line1.FromPoint, line1.ToPoint) &&
                                      m_newLine.SeparatesTwoPoints(line2.FromPoint, line2.ToPoint);
        }

        #endregion
    }
}
