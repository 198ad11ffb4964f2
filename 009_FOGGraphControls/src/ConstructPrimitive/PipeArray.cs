/*
 * Lays pipes end to end along X: recalculation gives each pipe a FixUpX equal to the summed
 * lengths of the pipes before it. The domain search uses those offsets to find the pipe holding
 * the domain's left edge. The change-tracking members pass accept and decline requests to each
 * pipe with a pending edit and collect the results or the IDs.
 */
namespace FOG.GraphControls.ConstructPrimitive
{
    #region Using Directives
    using System.Collections.Generic;

    using ESRI.ArcGIS.Geometry;

    using FOG.Interfaces;
    #endregion Using Directives
    /// <summary>
    /// 
    /// </summary>
    internal sealed class PipeArray : ConstructPrimitiveArray<IPipeObject>, IPipeArray
    {        
        /// <summary>
        /// Recalculating collection parameters
        /// </summary>
        protected override void RecalculateCollectionParameters()
        {
            double fixUpX = 0.0;
            if (Count > 0)
            {
                // Lengths 10, 25 and 5 give FixUpX 0, 10 and 35, the run ending at 40; the order
                // of m_objects therefore sets each pipe's position.
                for (int i = 0; i < Count; i++)
                {
                    m_objects[i].FixUpX = fixUpX;
                    fixUpX += m_objects[i].Length; 
                }
                // Cleared only when offsets were actually assigned; an empty array leaves the
                // parameters marked as needing recalculation.
                NeedRecalculateParameters = false;
            }
            else
                NeedRecalculateParameters = true;
        }

        /// <summary>
        /// Looking for an item on which domain X is located
        /// </summary>
        /// <param name="domain2D"></param>
        /// <returns></returns>
        protected override int FindIntersectingItemIndex(IDomain2D domain2D)
        {
            for (int i = 0; i < m_objects.Count; i++)
            {
                // Only MinX is tested, both ends inclusive, and the first match wins; a MinX equal
                // to one pipe's FixUpNextX and the next pipe's FixUpX selects the earlier pipe.
                if (domain2D.MinX >= m_objects[i].FixUpX && domain2D.MinX <= m_objects[i].FixUpNextX)
                    return i;
            }
            return -1;
        }

        #region Implementation of IChangableArray

        /// <summary>
        /// 
        /// </summary>
        public bool ContainsChangedElements
        {
            get
            {
                // Stops at the first changed pipe; an empty array reports false.
                for (int i = 0; i < Count; i++)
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
                // Only changed pipes are asked to commit; &= keeps going after a failure, so each
                // changed pipe is attempted and an array with none changed returns true.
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
                // Same pattern for discarding: each changed pipe is reset, and one failure makes
                // the result false.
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
            for (int i = 0; i < Count; i++)
            {
                // IDs come back in array order; none changed gives an empty list.
                if (m_objects[i].IsChanged)
                    ids.Add(m_objects[i].ID);
            }
            return ids;
        }

        #endregion Implementation of IChangableArray
    }
}
