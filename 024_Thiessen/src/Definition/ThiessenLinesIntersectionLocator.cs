/*
 * Finds where a new polyline meets an existing one: first the proper crossing points, and when
 * there are none, a single endpoint that lies within Tolerance of the other line.
 */
using System.Collections.Generic;
using System.Linq;
using Thiessen.CoreGeometry;

namespace Thiessen.Definition
{
    public class ThiessenLinesIntersectionLocator
    {
        public double Tolerance { get; set; }

        public IEnumerable<IEnginePoint> FindCrossingPoint(IThiessenLine newThiessenLine, IThiessenLine existingThiessenLine)
        {
            var existingPolyline = existingThiessenLine.Polyline;
            var newPolyline = newThiessenLine.Polyline;

            var intersectionPoints = newPolyline.GetCrossingPoints(existingPolyline);
            // Only when no crossing exists does it fall back to endpoint touches, which are then
            // reported as crossings.
            if(!intersectionPoints.Any()) /*if lines intersect in their end - split points treated like cross*/
                intersectionPoints = FindEndPointCrossingWithinToleranceIfAny(newThiessenLine.Polyline, existingThiessenLine.Polyline);
                    
            return intersectionPoints;
        }

        /// <summary>
        /// This is an iterator, so the distance queries run, and Tolerance is read, only when the
        /// result is enumerated. It tries four probes in order: the new line's From and To against
        /// the existing line, then the existing line's To and From against the new line. The first
        /// probe within Tolerance yields a clone of the closest point, so at most one point is
        /// returned.
        /// </summary>
        private IEnumerable<IEnginePoint> FindEndPointCrossingWithinToleranceIfAny(IEnginePolyline newPolyline, IEnginePolyline existingPolyline)
        {
            double distanceToLine;
            var intersectionPoint = existingPolyline.GetSelfDisposableClosestCurvePoint(newPolyline.FromPoint, out distanceToLine);
            if (distanceToLine < Tolerance)
            {
                yield return intersectionPoint.CreateClone<IEnginePoint>();
            }
            else    
            {
                intersectionPoint = existingPolyline.GetSelfDisposableClosestCurvePoint(newPolyline.ToPoint, out distanceToLine);
                if(distanceToLine < Tolerance) 
                 yield return intersectionPoint.CreateClone<IEnginePoint>();
                else
                {
                    intersectionPoint = newPolyline.GetSelfDisposableClosestCurvePoint(existingPolyline.ToPoint, out distanceToLine);
                    if (distanceToLine < Tolerance)
                        yield return intersectionPoint.CreateClone<IEnginePoint>();
                    else
                    {
                        intersectionPoint = newPolyline.GetSelfDisposableClosestCurvePoint(existingPolyline.FromPoint, out distanceToLine);
                        if (distanceToLine < Tolerance)
                            yield return intersectionPoint.CreateClone<IEnginePoint>();
                    }
                }
            }
        }
    }
}
