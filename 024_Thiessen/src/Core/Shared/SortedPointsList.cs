/*
 * Extends List<T> with AddSorted, which skips a point equal to the last one added.
 */
using System.Collections.Generic;
using Thiessen.CommonCore;

namespace Thiessen.Core.Shared
{
    internal class SortedPointsList<T> : List<T> where T : Vector
    {
        public T AddSorted(T newPoint)
        {
            // Washing non-unique points
            if (Count != 0)
            {

                // Only the last element is compared, so duplicates are caught only when points
                // arrive already ordered; the comparison uses exact equality with no tolerance.
                T checkVector = this[Count - 1];
                if (checkVector.X == newPoint.X && checkVector.Y == newPoint.Y)
                {
                    // default(T) tells the caller the point was dropped as a duplicate.
                    return default(T);
                }
            }

            Add(newPoint);

            return newPoint;
        }
    }
}
