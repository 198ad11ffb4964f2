/*
 * Finds the first manhole whose FixUpX lies strictly inside a domain's X range, and applies change
 * tracking across the manholes: it reports whether any has a pending edit, lists their IDs, and
 * commits or discards the pending edit of each changed one.
 */
namespace FOG.GraphControls.ConstructPrimitive
{
    #region Using Directives
    using System.Collections.Generic;

    using FOG.Interfaces;
    #endregion Using Directives

    /// <summary>
    /// Implementation of an array of ManholeObject
    /// </summary>
    internal sealed class ManholeArray : ConstructPrimitiveArray<IManholeObject>, IManholeArray
    {
        #region Implementation of IChangableArray

        /// <summary>
        /// 
        /// </summary>
        public bool ContainsChangedElements
        {
            get
            {
                // Stops at the first changed manhole; an empty array reports false.
                for (int i = 0; i < m_objects.Count; i++)
                {
                    if (m_objects[i].IsChanged)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool AcceptChanges()
        {
            bool allAccepted = true;
            for (int i = 0; i < m_objects.Count; i++)
            {
                // Only changed manholes are visited because ManholeObject.AcceptChanges returns
                // false when nothing is pending, which would otherwise count as a failure. The &=
                // does not short-circuit, so every changed manhole is still committed after one
                // fails; an array with none changed returns true.
                if (m_objects[i].IsChanged)
                    allAccepted &= m_objects[i].AcceptChanges();
            }
            return allAccepted;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool DeclineChanges()
        {
            bool allDeclined = true;
            for (int i = 0; i < m_objects.Count; i++)
            {
                // Same pattern as AcceptChanges: each changed manhole is reset, and the result is
                // true only if every reset succeeds.
                if (m_objects[i].IsChanged)
                    allDeclined &= m_objects[i].DeclineChanges();
            }
            return allDeclined;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public IList<string> GetChangedObjectIds()
        {
            List<string> ids = new List<string>();
            for (int i = 0; i < m_objects.Count; i++)
            {
                // IDs come back in array order; none changed gives an empty list, not null.
                if (m_objects[i].IsChanged)
                    ids.Add(m_objects[i].ID);
            }
            return ids;
        }

        #endregion Implementation of IChangableArray

        /// <summary>
        /// Looking for an item on which domain X is located
        /// </summary>
        /// <param name="domain2D"></param>
        /// <returns></returns>
        protected override int FindIntersectingItemIndex(IDomain2D domain2D)
        {
            // If given domain is valid
            if (domain2D != null)
            {
                // Each element of array
                for (int i = 0; i < Count; i++)
                {
                    // Check intersection using minX
                    double x = this[i].FixUpX;
                    // Both bounds are exclusive, so a manhole lying exactly on MinX or MaxX is not
                    // matched; the first match in array order wins.
                    if (x > domain2D.MinX && x < domain2D.MaxX)
                        return i;
                }
            }

            // Not found
            return -1;
        }
    }
}
