namespace FOG.GraphControls.ConstructPrimitive
{
    #region Using Directives
    using FOG.Interfaces;
    #endregion Using Directives

    /// <summary>
    /// Implementation of an array of structures crosing calculated level
    /// </summary>
    internal class CrossingPipeArray : ConstructPrimitiveArray<ICrossingPipeObject>, ICrossingPipeArray
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CrossingPipeArray():
            base()
        {
            // Positions are assigned by the caller, so this collection never recalculates them
            // itself.
            NeedRecalculateParameters = false;
        }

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
                    // Both bounds are strict, so an item sitting exactly on MinX or MaxX is not
                    // matched. The first item in array order wins.
                    if (x > domain2D.MinX && x < domain2D.MaxX)
                        return i;
                }
            }

            // Not found
            return -1;
        }
    }
}
