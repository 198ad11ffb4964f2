/*
 * Holds a list of elements with lookups that find the element nearest to a point, used when new
 * input is attached to existing geometry. A point element closer than
 * MINIMAL_POINT_PROXIMITY_DISTANCE ends a search at once and counts as the same location.
 */
using System.Collections.Generic;
namespace Thiessen.Core.Linear.AddAlgorithm
{
    internal class ElementList : List<Element>
    {
        /// <summary>
        /// A point within this distance of the query point counts as coinciding and stops the
        /// nearest-element scans.
        /// </summary>
        public const double MINIMAL_POINT_PROXIMITY_DISTANCE = 0.00100000000000004;
        public ElementList()
            : base(50)
        {
        }
        public ElementList(int i)
            : base(i)
        {
        }

        /// <summary>
        /// Clears the element first so linked elements drop their reference to it, then removes it
        /// from the list.
        /// </summary>
        public void RemoveElement(Element celement)
        {
            celement.Clear();
            Remove(celement);
        }
        /// <summary>
        /// Scans in list order. The first element seeds the result, and a later element replaces it
        /// only when strictly closer, so ties keep the earlier one. A later point element under
        /// MINIMAL_POINT_PROXIMITY_DISTANCE is returned immediately, and an empty list gives null.
        /// </summary>
        public Element GetNearestElementToPoint(Point2D point2d)
        {
            if (Count == 0)
            {
                return null;
            }
            double prevDistance = 0;
            bool searching = true;
            Element ce = null;
            bool first = true;

            foreach (Element ce1 in this)
            {
                if (!searching)
                {
                    break;
                }
                if (first)
                {
                    ce = ce1;
                    if (ce1.IsPoint())
                    {
                        prevDistance = ThiessenUtils.Distance(point2d, ce1.Points[0]);
                    }
                    else
                    {
                        prevDistance = ThiessenUtils.Distance(point2d, ce1.Points[0], ce1.Points[1]);
                    }
                    first = false;
                }
                else
                {
                    double d1;
                    if (ce1.IsPoint())
                    {
                        d1 = ThiessenUtils.Distance(point2d, ce1.Points[0]);
                    }
                    else
                    {
                        d1 = ThiessenUtils.Distance(point2d, ce1.Points[0], ce1.Points[1]);
                    }
                    if (ce1.IsPoint() && d1 < MINIMAL_POINT_PROXIMITY_DISTANCE)
                    {
                        searching = false;
                        prevDistance = d1;
                        ce = ce1;
                    }
                    else
                    {
                        if (d1 < prevDistance)
                        {
                            if (ce1.IsPoint())
                            {
                                ce = ce1;
                                prevDistance = d1;
                            }
                            else
                            {
                                ce = ce1;
                                prevDistance = d1;
                            }
                        }
                    }
                }
            }
            return ce;
        }
        /// <summary>
        /// Finds the nearest element but prefers point elements once one lies under
        /// chooseClosestPointThreshold; after that, segments are no longer considered. Example with
        /// threshold 1: a point at 0.5 is taken and a later segment at 0.2 is skipped. With
        /// threshold -1 no point qualifies, so the segment at 0.2 wins. Null entries are skipped,
        /// and a point under MINIMAL_POINT_PROXIMITY_DISTANCE ends the scan.
        /// </summary>
        public Element NextElement(Point2D point2d, double chooseClosestPointThreshold)
        {
            if (Count == 0)
            {
                return null;
            }
            Element closestElement = null;
            bool selectedPoint = false;
            double distance = double.MaxValue;
            foreach (Element ce in this)
            {
                if (ce == null)
                {
                    continue;
                }
                if (ce.IsPoint())
                {
                    double temp = ThiessenUtils.Distance(point2d, ce.Points[0]);
                    if (temp < MINIMAL_POINT_PROXIMITY_DISTANCE)
                    {
                        closestElement = ce;
                        break;
                    }
                    if (temp < distance)
                    {
                        distance = temp;
                        closestElement = ce;
                        if (temp < chooseClosestPointThreshold)
                        {
                            selectedPoint = true;
                        }
                    }
                    else if (temp < chooseClosestPointThreshold && !selectedPoint)
                    {
                        closestElement = ce;
                        distance = temp;
                        selectedPoint = true;
                    }
                }
                else if (!selectedPoint)
                {
                    double distanceToSite = ThiessenUtils.Distance(point2d, ce.Points[0], ce.Points[1]);
                    if (distanceToSite < distance)
                    {
                        distance = distanceToSite;
                        closestElement = ce;
                    }
                }
            }
            return closestElement;
        }

        /// <summary>
        /// True when some segment element passes within ThiessenUtils.Epsilon of both points; point
        /// elements are ignored.
        /// </summary>
        private bool HasElementCoveringBoth(Point2D point1, Point2D point2)
        {
            foreach (Element ce in this)
            {
                if (ce.IsPoint())
                {
                    continue;
                }
                if (ThiessenUtils.Distance(point2, ce.Points[0], ce.Points[1]) <= ThiessenUtils.Epsilon && ThiessenUtils.Distance(point1, ce.Points[0], ce.Points[1]) <= ThiessenUtils.Epsilon)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the first point of each element is tested.
        /// </summary>
        public bool HasElementCoveringBoth(Element celement, Element celement1)
        {
            return HasElementCoveringBoth(celement.Points[0], celement1.Points[0]);
        }
    }
}
