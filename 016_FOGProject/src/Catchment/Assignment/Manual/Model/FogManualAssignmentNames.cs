/*
 * Provides a mutable list of simplified row names, the result type that GetFeatureData returns. It
 * allows adding, clearing and indexed access or removal, and it exposes the contents for
 * enumeration through Content and GetEnumerator. WereEmptyNamesFoundAndIgnored is only stored
 * here; whoever fills the list is the one who sets it.
 */
using System.Collections;
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual.Model
{
    public class FogManualAssignmentNames : IFogManualAssignmentNames
    {
        public FogManualAssignmentNames()
        {
            ContentList = new List<ISimplifiedRowName>();
        }

        public void Clear()
        {
            ContentList.Clear();
        }

        public void Add(ISimplifiedRowName name)
        {
            ContentList.Add(name);
        }

        public int Count { get { return ContentList.Count; } }

        public ISimplifiedRowName this[int index]
        {
            get { return ContentList[index]; }
        }

        public void RemoveAt(int index)
        {
            ContentList.RemoveAt(index);
        }

        /// <summary>
        /// Private, and assigned in the constructor, so the public members always have a list to
        /// work on.
        /// </summary>
        IList<ISimplifiedRowName> ContentList { get; set; }

        public IEnumerable<ISimplifiedRowName> Content
        {
            get { return ContentList; }
        }

        /// <summary>
        /// Stays false unless the code that fills the list sets it.
        /// </summary>
        public bool WereEmptyNamesFoundAndIgnored { get; set; }

        public IEnumerator<ISimplifiedRowName> GetEnumerator()
        {
            return Content.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
