using System.Collections;
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual
{
    /// <inheritdoc cref="IFogManualAssignmentNames" />
    /// <summary>
    /// Implements a <see cref="T:FOG.Interfaces.IFogManualAssignmentNames" />.
    /// </summary>
    /// <seealso cref="T:FOG.Interfaces.IFogManualAssignmentNames" />
    public class FogManualAssignmentNames : IFogManualAssignmentNames
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:FOG.Project.Catchment.Assignment.Manual.FogManualAssignmentNames" />
        /// class.
        /// </summary>
        public FogManualAssignmentNames()
        {
            // The list starts empty and is never replaced, so Count, the indexer and enumeration
            // never see null here.
            ContentList = new List<ISimplifiedRowName>();
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            // Clearing does not reset WereEmptyNamesFoundAndIgnored; that flag is set and reset
            // only by its callers.
            ContentList.Clear();
        }

        /// <summary>
        /// Adds the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        public void Add(ISimplifiedRowName name)
        {
            // Null and duplicate names are stored as given; no check is made here.
            ContentList.Add(name);
        }

        /// <summary>
        /// Gets the number of names.
        /// </summary>
        public int Count
        {
            get { return ContentList.Count; }
        }

        /// <summary>
        /// Gets the name at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The name.</returns>
        public ISimplifiedRowName this[int index]
        {
            // Out-of-range indexes throw ArgumentOutOfRangeException from the underlying list.
            get { return ContentList[index]; }
        }

        /// <summary>
        /// Removes the name at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        public void RemoveAt(int index)
        {
            ContentList.RemoveAt(index);
        }

        /// <summary>
        /// Gets the content of this instance.
        /// </summary>
        private IList<ISimplifiedRowName> ContentList { get; set; }

        /// <summary>
        /// Gets the names.
        /// </summary>
        /// <value>The names.</value>
        public IEnumerable<ISimplifiedRowName> Content
        {
            // Returns the live list, not a copy, so enumerating it while Add or RemoveAt runs will
            // throw on the next MoveNext.
            get { return ContentList; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether were empty names found and ignored.
        /// </summary>
        /// <value><c>true</c> if were empty names found and ignored; otherwise, <c>false</c>.</value>
        public bool WereEmptyNamesFoundAndIgnored { get; set; }

        #region IEnumerable<ISimplifiedRowName> Members

        /// <inheritdoc cref="IEnumerable{T}"/>
        public IEnumerator<ISimplifiedRowName> GetEnumerator()
        {
            return Content.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <inheritdoc cref="IEnumerable"/>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
