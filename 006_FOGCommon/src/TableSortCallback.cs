using System;
using System.Collections;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Common
{
    /// <summary>
    /// Table sort callback that compares values by using an IComparer.
    /// Values that are not IComparable are passed to the IComparer as null.
    /// </summary>
    public class TableSortCallback : ITableSortCallBack
    {
        /// <summary>
        /// Creates new instance of TableSortCallback class that uses the default comparer. 
        /// </summary>
        public TableSortCallback()
            : this(System.Collections.Comparer.Default)
        {

        }
        /// <summary>
        /// Creates new instance of TableSortCallback class.
        /// </summary>
        /// <param name="comparer">IComparer implementation to execute comparison. Cannot be null.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public TableSortCallback(IComparer comparer)
        {
            /* Check parameters */
            if (comparer == null) { throw new ArgumentNullException("comparer"); }
            /* Remember IComparer */
            this.Comparer = comparer;
        }
        /// <summary>
        /// Gets IComparer instance that performs comparison. Cannot be null.
        /// </summary>
        public IComparer Comparer { get; private set; }
        /// <summary>
        /// Compares two values. Both values are cast to IComparable; a value that cannot be cast is passed as null.
        /// This callback is used by GeoDatabase.
        /// </summary>
        /// <param name="value1">First value.</param>
        /// <param name="value2">Second value.</param>
        /// <param name="fieldIndex">Field index (not used).</param>
        /// <param name="fieldSortIndex">Sort field index (not used).</param>
        /// <returns>Result of the IComparer comparison.</returns>
        int ITableSortCallBack.Compare(object value1, object value2, int fieldIndex, int fieldSortIndex)
        {
            /* Cast to IComparable */
            object value1Comparable = value1 as IComparable;
            // A value that is not IComparable, such as DBNull or a geometry, is passed as null, so
            // the comparer decides where such values sort.
            object value2Comparable = value2 as IComparable;
            // The result sign follows IComparer: negative puts value1 first, zero keeps them
            // equal, positive puts value2 first.
            return Comparer.Compare(value1Comparable, value2Comparable);
        }
    }
}
